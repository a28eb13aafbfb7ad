/*
 * The first time an object tagged Player enters this trigger, shows TextToDisplay through the
 * TextPrint on the object tagged uiCanvas.
 */
using UnityEngine;

public class TextDisplay : MonoBehaviour
{
    public string TextToDisplay;
    public TextPrint textBox;
    public bool printed = false;
    private void Start()
    {
        GameObject canvas = GameObject.FindGameObjectWithTag("uiCanvas");

        if(canvas != null)
            textBox = canvas.GetComponent<TextPrint>();
        if (textBox == null)
            Debug.Log("Text Box Not Found by " + this.gameObject.name);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && !printed)
        {
            // The flag is set first, so when the player enters again nothing more is printed.
            printed = true;
            textBox.DisplayText(TextToDisplay);
        }
    }
}
