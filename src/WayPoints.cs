/// <summary>
/// Markers form a singly linked path through next, and the one flagged isStart is exposed through
/// the static start when it wakes; callers steer toward whatever CalculateTargetPosition returns,
/// and the turn flags are read through getRight and getLeft.
/// </summary>
[System.Serializable]
public class WayPoints : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static WayPoints start;

	public WayPoints next;

	public bool isStart;

	public bool isRightTurn;

	public bool isLeftTurn;

	public WayPoints()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual bool getRight()
	{
		return isRightTurn;
	}

	public virtual bool getLeft()
	{
		return isLeftTurn;
	}

	public virtual UnityEngine.Vector3 CalculateTargetPosition(UnityEngine.Vector3 position)
	{
		// The target advances once the position is within 6 units: a position 4 units away returns
		// next's position, and one 10 units away returns this marker's own.
		return UnityEngine.Vector3.Distance(transform.position, position) < 6 ? next.transform.position : transform.position;
	}

	public virtual void Awake()
	{
		// Any start-flagged marker is registered; if several qualify, the last one to wake wins.
		if (isStart)
		{
			start = this;
		}
	}

	public virtual void OnDrawGizmos()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.red;
		UnityEngine.Gizmos.DrawCube(transform.position, new UnityEngine.Vector3(10, 10, 10));
	}

	public virtual void OnDrawGizmosSelected()
	{
		// The link line is drawn only when a next marker is assigned.
		if (next)
		{
			UnityEngine.Gizmos.color = UnityEngine.Color.red;
			UnityEngine.Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}

	public virtual void Main()
	{
	}
}
