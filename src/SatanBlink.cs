/*
 * When enabled, turns off the satan AI and flickers satan every 0.05 seconds for 0.8 seconds. It
 * then hides satan for 5 seconds, shows it at a random spawn point with the AI back on, and
 * disables itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SatanBlink : MonoBehaviour
{
	public GameObject satan;
	public SkinnedMeshRenderer satanREnder;
	public satanAI satanAIScript;
	public GameObject[] satanSpawnPos;

	public SatanBlink()
	{
	}

	public virtual void OnEnable()
	{
		satanAIScript.enabled = false;
		StartCoroutine(Blink(0.8f));
	}

	public virtual IEnumerator Blink(float waitTime)
	{
		float endTime = Time.time + waitTime;
		while (Time.time < endTime)
		{
			satan.SetActive(false);
			yield return new WaitForSeconds(0.05f);
			satan.SetActive(true);
			yield return new WaitForSeconds(0.05f);
		}
		satan.SetActive(false);
		yield return new WaitForSeconds(5f);
		satan.SetActive(true);
		satanAIScript.enabled = true;
		// Integer Random.Range excludes its upper bound, so the index is 0 to 4 and satanSpawnPos
		// needs at least five entries.
		satan.transform.position = satanSpawnPos[Random.Range(0, 5)].transform.position;
		this.enabled = false;
	}

	public virtual void Main()
	{
	}
}
