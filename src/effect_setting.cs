using UnityEngine;

/// <summary>
/// The enemy's effects. Each call spawns that event's effect at the enemy and removes it after
/// effectTime; the copy is named after the enemy and the event.
/// </summary>
[System.Serializable]
public class effect_setting : MonoBehaviour
{
	public GameObject dieEffect;
	public GameObject hitEffect;
	public GameObject venomEffect;
	public GameObject screechEffect;
	public float effectTime = 2f;

	public virtual void die_effect(string enemyName)
	{
		spawn(dieEffect, enemyName + " die");
	}

	public virtual void hit_effect(string enemyName)
	{
		spawn(hitEffect, enemyName + " hit");
	}

	public virtual void spider_venom_enable()
	{
		spawn(venomEffect, "spider venom");
	}

	public virtual void enable_warewolf_screatch()
	{
		spawn(screechEffect, "warewolf screech");
	}

	void spawn(GameObject effect, string effectName)
	{
		GameObject clone = (GameObject)Instantiate(effect, transform.position, Quaternion.identity);
		clone.name = effectName;
		Destroy(clone, effectTime);
	}
}
