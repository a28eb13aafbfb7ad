/*
 * Tracks whether the player overlaps this pot's trigger, and shows the pot's flower once potted is
 * set. Start hides the flower, and Update activates it on the first frame that potted is true
 * while the flower is inactive.
 */
using UnityEngine;

public class Pot : MonoBehaviour
{
    public bool potted = false;
    public bool overlapped = false;
    public GameObject flower;

    // Start is called before the first frame update
    void Start()
    {
        flower.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (potted && !flower.activeInHierarchy)
        {
            flower.SetActive(true);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            overlapped = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            overlapped = false;
        }
    }
}
