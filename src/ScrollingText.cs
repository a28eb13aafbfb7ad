/*
 * Moves this object upward every frame at moveSpeed world units per second.
 */
using UnityEngine;
using TMPro;

public class ScrollingText : MonoBehaviour
{
    public float moveSpeed = 1f;

    void Update()
    {
        transform.position += new Vector3(0, 1, 0) * moveSpeed * Time.deltaTime;
    }
}
