using UnityEngine;
using UnityEngine.InputSystem;

public class SwitchScene : MonoBehaviour
{
    public bool dream = true;
    public GameObject Dream;
    public GameObject Nightmare;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called by the Input System's Switch action. Exactly one of the two worlds stays active.
    /// </summary>
    void OnSwitch(InputValue input)
    {
        dream = !dream;
        Dream.SetActive(dream);
        Nightmare.SetActive(!dream);
    }
}
