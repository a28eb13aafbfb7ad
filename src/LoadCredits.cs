/*
 * While enabled, waits delay seconds and then loads the next scene in build order. If complete is
 * already true when it is enabled, it first parents the camera to itself and centres the camera on
 * it, keeping the camera's own z.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCredits : MonoBehaviour
{
    public float delay = 5f;
    public float startTime;
    public bool complete = false;
    public GameObject player;
    public Camera mainCamera;

    private void OnEnable()
    {
        if (complete)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            mainCamera = (Camera)FindObjectOfType(typeof(Camera));
            mainCamera.transform.parent = transform;
            mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, mainCamera.transform.position.z);
        } 
        // The timer restarts on every enable.
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= startTime + delay)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
