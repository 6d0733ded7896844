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
		// Fires once, 1.2 s after the level loads; camSwitch keeps it from restarting the
		// coroutine every frame.
		if ((Time.timeSinceLevelLoad > 1.2f) && !camSwitch)
		{
			camSwitch = true;
			transform.position = new Vector3(0, 1f, 0.1f);
			int temp_byte;
			temp_byte = 0;
			Vector3 temp_Vector3 = transform.eulerAngles;
			float x;
			temp_Vector3.x = x = temp_byte;
			Vector3 value;
			transform.eulerAngles = value = temp_Vector3;
			StartCoroutine(OnEnableCredit());
		}
	}

	public virtual IEnumerator OnEnableCredit()
	{
		// The credit panel appears four seconds after the camera is moved.
		yield return new WaitForSeconds(4f);
		CreditPanel.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
