/*
 * Gathers the Pot component of each object tagged Pot at Start and hides Tomb. Every frame it
 * checks whether all pots are potted. Once they are, it sets Tomb's LoadCredits complete before
 * activating Tomb, so OnEnable sees the flag, and then deactivates itself to stop checking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinCheck : MonoBehaviour
{
    public List<Pot> pots;
    public GameObject Tomb;
    public bool complete = false;

    // Start is called before the first frame update
    void Start()
    {
        GameObject[] potObjects = GameObject.FindGameObjectsWithTag("Pot");
        foreach (GameObject potObject in potObjects)
        {
            pots.Add(potObject.GetComponent<Pot>());
        }
        Tomb.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // If no pots were found, the loop is empty and the win fires on the first frame.
        complete = true;
        foreach (Pot pot in pots)
        {
            if (!pot.potted)
                complete = false;
        }
        
        if (complete)
        {
            Tomb.GetComponent<LoadCredits>().complete = true;
            Tomb.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
