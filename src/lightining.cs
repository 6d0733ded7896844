/*
 * Flickers a light at random: at most once per minTime seconds it is switched on or off by chance,
 * while a looping coroutine alternates 3 seconds of flicker with 5 seconds in which the light is
 * held off.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class lightining : MonoBehaviour
{
    public float minTime = 0.5f;
    private float lastTime;
    /// <summary>
    /// Random.value lies in 0 to 1, so the default 0.5 gives the light even odds of being on at
    /// each check; raising it keeps it dark more often.
    /// </summary>
    public float thresh = 0.5f;

    private object myLight;
    public Light light1;
    public int lightnum;
    public bool delayOn = false;

    public virtual void Start()
    {

        StartCoroutine(waitFunc());

    }

    public virtual void Update()
    {
        {
            if (light1 != null)
                if (!delayOn)
                {
                    // lastTime starts at 0, so the first random switch happens once minTime
                    // seconds of game time have passed.
                    if (Time.time - lastTime > minTime)
                    {
                        if (Random.value > thresh)
                        {
                            light1.enabled = true;

                        }
                        else
                        {
                            light1.enabled = false;
                        }
                        lastTime = Time.time;
                    }
                }
                else
                {
                    light1.enabled = false;
                }
        }
    }

    public IEnumerator waitFunc()
    {
        while (true)
        {
            {
                yield return new WaitForSeconds(3);
                delayOn = true;
                yield return new WaitForSeconds(5);
                delayOn = false;
            }
        }
    }
}
