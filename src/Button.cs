using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets pressed on every linked ButtonMaster while the player or a box stands on it.
/// </summary>
public class Button : MonoBehaviour
{
    public List<ButtonMaster> controls;
    bool player = false;
    bool box = false;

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
            // The flags record who stands on it, so it is released only when neither does.
            player = true;
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = true;
            }
        }
        else if (collision.gameObject.tag == "Box")
        {
            box = true;
            foreach (ButtonMaster controlled in controls)
            {
                controlled.pressed = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
            player = false;
        else if (collision.gameObject.tag == "Box")
            box = false;

        if (collision.gameObject.tag == "Player" && box == false)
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
