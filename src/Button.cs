using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets pressed on every linked ButtonMaster while the player or a box stands on it.
/// </summary>
public class Button : MonoBehaviour
{
    public List<ButtonMaster> controls;
    bool player = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The flag records who pressed it last, so only that same kind of object leaving
            // releases it.
            player = true;
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = true;
            }
        }
        else if (collision.gameObject.tag == "Box")
        {
            // A box landing after the player takes over ownership, so the player stepping off no
            // longer releases the button.
            player = false;
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && player == true)
        {
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = false;
            }
        }
        else if (collision.gameObject.tag == "Box" && player == false)
        {
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = false;
            }
        }
    }
}
