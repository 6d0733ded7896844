/*
 * Activates the child at index id and deactivates the others among children 0 to 3. An id outside
 * 0 to 3 hides all four.
 */
using UnityEngine;

[System.Serializable]
public class EnableBuyBullets : MonoBehaviour
{
	public EnableBuyBullets()
	{
	}

	public virtual void WeaponSelectId(int id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (i != id)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				transform.GetChild(id).gameObject.SetActive(true);
			}
		}
	}

	public virtual void Main()
	{
	}
}
