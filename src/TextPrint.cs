/*
 * Shows a message in textBox and clears it DisplayTime seconds after the last DisplayText call,
 * because each call restarts the timer.
 */
using UnityEngine;
using TMPro;

public class TextPrint : MonoBehaviour
{
    public TextMeshProUGUI textBox;
    public float DisplayTime = 5;
    float startTime;

    private bool displayingText = false;

    private void Start()
    {
        EmptyTexTBox();
    }
    private void Update()
    {
        // After the time runs out, this clears the text again on every frame.
        if (Time.time >= startTime + DisplayTime)
            EmptyTexTBox();
    }

    public void DisplayText(string textToDisplay)
    {
        textBox.text = textToDisplay;

        startTime = Time.time;
    }

    public void EmptyTexTBox()
    {
        textBox.text = "";
        displayingText = false;
    }
}
