using UnityEngine;

/// <summary>
/// Marks an object as grabbable; grabbing only changes its transform parent.
/// </summary>
public class Grabbable : MonoBehaviour
{
    Rigidbody2D rigidbody;

    public float gravityMultiplier = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        
    }

    public void Grabbed(GameObject grabber)
    {
        // Parenting makes the box follow the grabber's transform.
        transform.SetParent(grabber.transform);
    }

    public void UnGrabbed()
    {
        transform.SetParent(null);
    }
}
