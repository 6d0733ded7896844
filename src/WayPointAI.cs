using UnityEngine;

/// <summary>
/// Flies the bat through its waypoints in order, facing where it goes. At the last one the bat
/// counts itself in StaticVariables.ActivateWilly, which SelfDestroy waits on, and is removed.
/// </summary>
[System.Serializable]
public class WayPointAI : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 4f;
	public int waypointNo;

	public virtual void Update()
	{
		if (waypointNo >= waypoints.Length)
			return;
		Transform target = waypoints[waypointNo];
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if (transform.position == target.position)
		{
			waypointNo++;
			if (waypointNo == waypoints.Length)
			{
				StaticVariables.ActivateWilly++;
				Destroy(gameObject);
			}
		}
	}
}
