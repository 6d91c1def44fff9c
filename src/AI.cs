/*
 * Moves an object along its own forward axis once a shared start delay has passed, while it steps
 * through a chain of WayPoints objects. Start takes the first waypoint from WayPoints.start and
 * starts a three-second timer that sets the static moveable flag. Each FixedUpdate asks the active
 * waypoint for a target position. Entering that waypoint's collider moves on to its next link.
 */
using System;
using UnityEngine;

[Serializable]
public class AI : MonoBehaviour
{
    /// <summary>
    /// Static, so a single timer enables movement for every AI instance at once.
    /// </summary>
    [NonSerialized] public static bool moveable;

    public bool hasPup;
    public object onGround;
    public bool rotating;
    public float angle;
    public float backwardSpeed;
    public float forwardSpeed;
    public float horizSpeed;
    public float jumpRate;
    public float m_GroundCastLength;
    public float rotateSpeed;

    public float temp;
    public float wallSpeed;
    public int num_of_fruits;
    public Transform lowestGroundObject;
    public Transform respawnPosition;
    public Vector3 jumpVelocity;
    private WayPoints activeWayPoint;
    private Vector3 relativeTarget;
    private Vector3 targetPosition;

    public AI()
    {
        forwardSpeed = 5;
        wallSpeed = 10;
        horizSpeed = 5;
        jumpRate = 10;
        backwardSpeed = -2;
        m_GroundCastLength = 2;
        angle = 90;
        rotateSpeed = 15;
    }

    // Use this for initialization

    public void Start()
    {
        activeWayPoint = WayPoints.start;
        StartCoroutine(timerStart(3));
    }

    public System.Collections.IEnumerator timerStart(float wait)
    {
        yield return new WaitForSeconds(wait);
        moveable = true;
    }

    // Update is called once per frame
    public void Update()
    {
        // Integer division: with forwardSpeed 5 and num_of_fruits 3, 3/2 gives 1, so the speed is
        // 6 units per second.
        if (moveable)
            transform.position = transform.position + transform.forward*(forwardSpeed + num_of_fruits/2)*Time.deltaTime;
    }

    public void UpdateWithTargetPosition(Vector3 target)
    {
        relativeTarget = transform.InverseTransformPoint(target);
    }

    public void FixedUpdate()
    {
        targetPosition = activeWayPoint.CalculateTargetPosition(transform.position);
    }

    /// <summary>
    /// Only the active waypoint's collider advances the chain, so other triggers, including later
    /// waypoints, are ignored.
    /// </summary>
    public void OnTriggerEnter(Collider triggerWaypoint)
    {
        if (activeWayPoint.collider == triggerWaypoint)
        {
            activeWayPoint = activeWayPoint.next;
        }
    }
}
