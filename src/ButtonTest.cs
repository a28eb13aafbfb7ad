using UnityEngine;

/// <summary>
/// Logs every frame while pressed, useful for checking a button's wiring.
/// </summary>
public class ButtonTest : ButtonMaster
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (pressed == true)
        {
            Debug.Log("button test");
        }
    }
}
