/*
 * On each grab input, marks the first pot the player overlaps as potted, searching the pot list of
 * the WinCheck on the object tagged Boss. Only one pot is potted per press.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerButton : MonoBehaviour
{
    public WinCheck boss;

    // Start is called before the first frame update
    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("Boss").GetComponent<WinCheck>();
    }

    void OnGrab(InputValue input)
    {
        foreach (Pot pot in boss.pots)
        {
            if (pot.overlapped)
            {
                pot.potted = true;
                break;
            }
        }
    }
}
