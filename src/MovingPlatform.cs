/*
 * Shuttles the platform between leftPoint and rightPoint, starting at leftPoint. Each frame it
 * marks the x and y axes as done once the position is at or beyond either point on that axis. When
 * both axes are done it swaps the target and clears the flags. It then steps toward the target on
 * each axis separately at MoveSpeed, so a diagonal path runs about 1.41 times faster than a
 * straight one.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float MoveSpeed = 1f;
    public bool moveToLeftPoint = false;
    public bool LeftPointHigherInY = false;
    public GameObject leftPoint;
    public GameObject rightPoint;

    bool xMoveComplete = false;
    bool yMoveComplete = false;

    // Start is called before the first frame update
    void Start()
    {
        // Records which point is higher, so that the y checks in Update compare in the right
        // direction.
        if (leftPoint.transform.position.y >= rightPoint.transform.position.y)
            LeftPointHigherInY = true;
        else
            LeftPointHigherInY = false;

        // Starting on leftPoint marks both axes done in the first Update. With moveToLeftPoint
        // false, that first frame flips the target to leftPoint and no move is made. The next
        // frame flips it to rightPoint, and the platform sets off.
        transform.position = leftPoint.transform.position;
    }


    // Update is called once per frame
    void Update()
    {
        if (transform.position.x <= leftPoint.transform.position.x)
            xMoveComplete = true;
        else if (transform.position.x >= rightPoint.transform.position.x)
            xMoveComplete = true;


        if (LeftPointHigherInY)
        {
            if (transform.position.y >= leftPoint.transform.position.y)
                yMoveComplete = true;
            else if (transform.position.y <= rightPoint.transform.position.y)
                yMoveComplete = true;
        }
        else
        {
            if (transform.position.y <= leftPoint.transform.position.y)
                yMoveComplete = true;
            else if (transform.position.y >= rightPoint.transform.position.y)
                yMoveComplete = true;
        }


        // Example: with left at (0,0) and right at (4,2) and the platform heading right, y reaches
        // 2 first and waits. The target flips only once x also reaches 4.
        if (xMoveComplete && yMoveComplete)
        {
            moveToLeftPoint = !moveToLeftPoint;
            xMoveComplete = false;
            yMoveComplete = false;
        }


        GameObject targetPoint = null;
        if (moveToLeftPoint)
            targetPoint = leftPoint;
        else
            targetPoint = rightPoint;

        float diffrenceX = targetPoint.transform.position.x - transform.position.x;
        float diffrenceY = targetPoint.transform.position.y - transform.position.y;

        // Steps have a fixed length, so the platform can end up to one step past a point; the >=
        // and <= tests above still count that as arrived.
        if (diffrenceX < 0)
        {
            gameObject.transform.position += new Vector3(-1, 0, 0) * MoveSpeed * Time.deltaTime;
        }
        else if (diffrenceX > 0)
        {
            gameObject.transform.position += new Vector3(1, 0, 0) * MoveSpeed * Time.deltaTime;
        }

        if (diffrenceY < 0)
        {
            gameObject.transform.position += new Vector3(0, -1, 0) * MoveSpeed * Time.deltaTime;
        }
        else if (diffrenceY > 0)
        {
            gameObject.transform.position += new Vector3(0, 1, 0) * MoveSpeed * Time.deltaTime;
        }
    }
}
