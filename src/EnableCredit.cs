/*
 * Once 1.2 seconds have passed since the level loaded, moves this object and zeroes its x
 * rotation, then shows CreditPanel four seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnableCredit : MonoBehaviour
{
	public GameObject CreditPanel;
	public bool camSwitch;

	public EnableCredit()
	{
	}

	public virtual void Update()
	{
		if ((Time.timeSinceLevelLoad > 1.2f) && !camSwitch)
		{
			// Setting this first makes the move and the coroutine start on only one frame.
			camSwitch = true;
			transform.position = new Vector3(0, 1f, 0.1f);
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.x = 0;
			transform.eulerAngles = eulerAngles;
			StartCoroutine(OnEnableCredit());
		}
	}

	public virtual IEnumerator OnEnableCredit()
	{
		yield return new WaitForSeconds(4f);
		CreditPanel.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
