using UnityEngine;

public class HelpButton : MonoBehaviour
{
    /// <summary>
    /// Public so a UI Button's OnClick can call it.
    /// </summary>
    public void OnPressed()
    {

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
