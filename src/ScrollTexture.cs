/*
 * Scrolls the main texture vertically at scrollSpeed units per second of game time. The shared
 * material is changed, so every renderer using it scrolls together.
 */
using UnityEngine;

[System.Serializable]
public class ScrollTexture : MonoBehaviour
{
	public float scrollSpeed;
	public float xDir;
	public float yDir;

	public ScrollTexture()
	{
		scrollSpeed = 0.25f;
		xDir = 1;
		yDir = 1;
	}

	public virtual void Update()
	{
		float offset = Time.time * scrollSpeed;
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0f, offset));
	}

	public virtual void Main()
	{
	}
}
