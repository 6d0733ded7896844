/*
 * Scrolls this renderer's material texture along xDir and yDir at scrollSpeed. It also flashes the
 * emission colour on a 0.5-second cycle using the Custom/simply_lit shader.
 */
using UnityEngine;

[System.Serializable]
public class texture_move : MonoBehaviour
{
	public float scrollSpeed;
	public float xDir;
	public float yDir;
	public float time_stamp;

	public texture_move()
	{
		scrollSpeed = 0.25f;
		xDir = 1;
		yDir = 1;
	}

	public virtual void Start()
	{
		time_stamp = Time.time;
	}

	public virtual void Update()
	{
		colorChange();
		float offset = Time.time * scrollSpeed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset * xDir, offset * yDir);
	}

	public virtual void colorChange()
	{
		// time_stamp restarts every 0.5 s. Within a cycle, up to 0.125 s sets white and from 0.25
		// s sets grey, while the span between keeps white, so the colour is white for the first
		// half and grey for the second.
		if (!((Time.time - time_stamp) < 0.5f))
		{
			time_stamp = Time.time;
		}
		if (!((Time.time - time_stamp) < 0.25f))
		{
			GetComponent<Renderer>().material.shader = Shader.Find("Custom/simply_lit");
			GetComponent<Renderer>().material.SetColor("_Emission", Color.grey);
		}
		if (!((Time.time - time_stamp) > 0.125f))
		{
			GetComponent<Renderer>().material.shader = Shader.Find("Custom/simply_lit");
			GetComponent<Renderer>().material.SetColor("_Emission", Color.white);
		}
	}

	public virtual void Main()
	{
	}
}
