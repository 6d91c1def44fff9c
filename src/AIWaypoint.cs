/*
 * Drives an object through an inspector-filled array of waypoint objects. It sets the rigidbody
 * velocity toward the current waypoint, moves to the next one within 50 units, and wraps to index
 * 0 when loop is set. Movement waits for a three-second coroutine that sets the static moveable
 * flag. Each frame also pushes the object forward at a speed that grows with fruits, and shifts it
 * sideways in a random direction. When the current waypoint's WayPoints component marks a turn,
 * turnTimer waits one second, records the index and runs Rotate. Contact with the Bounds layer
 * swaps in wallSpeed and steers the object relative to the waypoint's z.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class AIWaypoint : MonoBehaviour
{
    [NonSerialized] public static bool moveable;

    public GameObject[] waypoint;
    public bool hasPup;
    public bool onGround;
    public bool rotating;
    public float angle;
    public float backwardSpeed;
    public float forwardSpeed;
    public float horizSpeed;
    public float jumpRate;
    public float m_GroundCastLength;
    public float rotateSpeed;
    public float speed;

    private int currentWaypoint;
    public bool loop;
    public float targetY;
    public WayPoints wpScript;
    public bool isLeftTurn;
    public bool isRightTurn;
    public int LTurnWP;
    public int RTurnWP;
    public bool movingLeft;
    public bool movingRight;
    public float targetZ;

    public float temp;
    public float wallSpeed;
    private int wallsTouched;
    public int num_of_fruits;
    public Transform lowestGroundObject;
    public Transform respawnPosition;
    public Vector3 jumpVelocity;

    public AIWaypoint()
    {
        forwardSpeed = 5;
        wallSpeed = 10;
        horizSpeed = 5;
        jumpRate = 10;
        backwardSpeed = -2;
        m_GroundCastLength = 2;
        angle = 90;
        rotateSpeed = 15;
        speed = 60;
        loop = true;
    }

    // Use this for initialization

    public void Awake()
    {
        // Slot 0 is replaced with this object itself, so the array needs at least one element. On
        // the first moving frame the distance to slot 0 is zero, so the index moves straight to 1.
        waypoint[0] = gameObject;
    }

    public void Start()
    {
        StartCoroutine(timerStart(3));
        Debug.Log(waypoint.Length);
    }

    public System.Collections.IEnumerator timerStart(float wait)
    {
        yield return new WaitForSeconds(wait);
        moveable = true;
    }

    public System.Collections.IEnumerator turnTimer(float turntime)
    {
        yield return new WaitForSeconds(turntime);
        // Both fields get the current index, so the turn checks in Update skip while
        // currentWaypoint still equals it. This keeps the same waypoint from starting the turn
        // again.
        RTurnWP = currentWaypoint;
        LTurnWP = currentWaypoint;
        StartCoroutine(Rotate());
    }

    // Update is called once per frame
    public void Update()
    {
        // wpScript is refreshed only while the index is in range. Past the last waypoint it keeps
        // the previous component.
        if (currentWaypoint < waypoint.Length)
            wpScript = (WayPoints) waypoint[currentWaypoint].GetComponent(typeof(WayPoints));

        if (moveable)
        {
            transform.position = transform.position + transform.forward*(forwardSpeed + num_of_fruits/2)*Time.deltaTime;
            // Random.value lies in 0..1, so each frame chooses left or right with equal odds. The
            // result is a jitter rather than a steady drift.
            if (Random.value < .5f)
                transform.position = transform.position + transform.right*horizSpeed*Time.deltaTime;
            else
                transform.position = transform.position + transform.right*-horizSpeed*Time.deltaTime;
            targetY = collider.transform.position.y;

            Vector3 direction = Vector3.zero;

            if (currentWaypoint < waypoint.Length)
            {
                Vector3 target = waypoint[currentWaypoint].transform.position;
                targetZ = waypoint[currentWaypoint].transform.position.z;
                direction = target - transform.position;
                Vector3 velocity = rigidbody.velocity;
                // Within 50 units the index advances and the velocity is written back unchanged,
                // so the rigidbody keeps its current velocity for that frame.
                if (direction.magnitude < 50)
                    currentWaypoint++;
                else
                {
                    // Example: with speed 60, a target at offset (0,0,100) gives direction
                    // (0,0,100) and a velocity of (0,0,60).
                    velocity = direction.normalized*speed;
                }
                rigidbody.velocity = velocity;
            }
            else
            {
                if (loop)
                    currentWaypoint = 0;
                else
                {
                    rigidbody.velocity = Vector3.zero;
                }
            }

            Debug.Log(currentWaypoint + ", " + direction.magnitude);

            // A right turn sets angle to 90 and a left turn sets it to -90. The rotation itself
            // starts one second later, from turnTimer.
            if (currentWaypoint != LTurnWP && wpScript.isRightTurn)
                if (direction.magnitude < 50)
                {
                    angle = 90f;
                    StartCoroutine(turnTimer(1));
                }
            if (currentWaypoint != RTurnWP && wpScript.isLeftTurn)
                if (direction.magnitude < 50)
                {
                    angle = -90f;
                    StartCoroutine(turnTimer(1));
                }
        }
    }

    //----TURNING COROUTINE----

    public System.Collections.IEnumerator Rotate()
    {
        rotating = true;
        float rotAngle = 0;
        float totalRot = 0;

        Quaternion startRot = transform.rotation;

        while (totalRot < 1.0f)
        {
            // SmoothStep clamps its third argument to 0..1. With rotateSpeed 15 and deltaTime
            // 0.02, t is 0.3 and the step is 0.216, about 19.4 degrees when angle is 90. The loop
            // repeats until the steps sum to at least 1.
            rotAngle = Mathf.SmoothStep(0, 1, rotateSpeed*Time.deltaTime);
            totalRot += rotAngle;
            transform.Rotate(Vector3.up, rotAngle*angle);
            yield return null;
        }
        // The summed steps usually overshoot 1 a little, so the final yaw is set exactly to the
        // starting yaw plus angle.
        transform.rotation = Quaternion.Euler(new Vector3(startRot.eulerAngles.x, startRot.eulerAngles.y + angle,
                                              startRot.eulerAngles.z));
        rotating = false;
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bounds"))
        {
            // Saves the speed at the first wall; OnCollisionExit restores it when the last is left.
            if (wallsTouched++ == 0)
                temp = forwardSpeed;
            forwardSpeed = wallSpeed;

            if (moveable)
            {
                // At or beyond the waypoint's z the object moves along -right. Otherwise it moves
                // along +right.
                if (transform.position.z >= targetZ)
                    transform.position = transform.position + transform.right*-horizSpeed*Time.deltaTime;
                else
                    transform.position = transform.position + transform.right*horizSpeed*Time.deltaTime;
            }
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bounds"))
        {
            if (--wallsTouched == 0)
                forwardSpeed = temp;
        }
    }
}
