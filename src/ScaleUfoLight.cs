/*
 * Grows this object's y scale by 2 units a second. From 6 upward, enables the player's SpawnerAI
 * and destroys the parent after 5 seconds.
 */
using UnityEngine;

[System.Serializable]
public class ScaleUfoLight : MonoBehaviour
{
	public GameObject player;

	public ScaleUfoLight()
	{
	}

	public virtual void Update()
	{
		if (transform.localScale.y >= 6)
		{
			player.gameObject.GetComponent<SpawnerAI>().enabled = true;
			Destroy(transform.parent.gameObject, 5f);
		}
		else
		{
			var localScale = transform.localScale;
			localScale.y = transform.localScale.y + 2 * Time.deltaTime;
			transform.localScale = localScale;
		}
	}

	public virtual void Main()
	{
	}
}
