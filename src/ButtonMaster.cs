/*
 * Holds the pressed flag that Button sets and clears.
 */
using UnityEngine;

public class ButtonMaster : MonoBehaviour
{ 
    public bool pressed=false;
}
