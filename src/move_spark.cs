using UnityEngine;

/// <summary>
/// The graveyard's spark: it flies to its target, the enemy that SpawnerAI is raising, and goes out
/// when it gets there.
/// </summary>
[System.Serializable]
public class move_spark : MonoBehaviour
{
	public Transform target;
	public float speed = 5f;

	public virtual void Update()
	{
		if (target == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if (transform.position == target.position)
			gameObject.SetActive(false);
	}
}
