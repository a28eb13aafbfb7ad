/*
 * Moves the object back and forth along x between leftPoint and rightPoint at MoveSpeed units per
 * second, leaving y and z unchanged.
 */
using UnityEngine;

public class MoveBetweenPointsX : MonoBehaviour
{
    public float MoveSpeed = 1f;
    private bool moveLeft = false;
    public GameObject leftPoint;
    public GameObject rightPoint;

    // Update is called once per frame
    void Update()
    {
        // The direction flips only when the object is at or past an end point. Between the points
        // it keeps its last direction, and it starts out heading right.
        if (transform.position.x <= leftPoint.transform.position.x)
            moveLeft = false;
        else if (transform.position.x >= rightPoint.transform.position.x)
            moveLeft = true;

        if (moveLeft)
        {
            // Steps toward the target's x. Example: at x=3 with leftPoint at x=0, the difference
            // is -3, so the object moves left by MoveSpeed * deltaTime. It can pass the point by
            // up to one step, which the checks above catch on the next frame.
            float diffrence = leftPoint.transform.position.x - transform.position.x;

            if (diffrence < 0)
            {
                gameObject.transform.position += new Vector3(-1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
            else if (diffrence > 0)
            {
                gameObject.transform.position += new Vector3(1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
        }
        else
        {
            float diffrence = rightPoint.transform.position.x - transform.position.x;

            if (diffrence < 0)
            {
                gameObject.transform.position += new Vector3(-1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
            else if (diffrence > 0)
            {
                gameObject.transform.position += new Vector3(1, 0, 0) * MoveSpeed * Time.deltaTime;
            }
        }
    }
}
