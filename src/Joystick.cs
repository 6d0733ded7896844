using UnityEngine;

/// <summary>
/// The on-screen stick. A held touch moves position by its pull from where it began, a stick width
/// (an eighth of the screen) giving full tilt; a touch released within tapTime is a tap and sets
/// actionOn, which PlayerDetection reads as the action button.
/// </summary>
[System.Serializable]
public class Joystick : MonoBehaviour
{
	public static Vector2 position;
	public static bool actionOn;
	public float tapTime = 0.2f;
	Vector2 touchStart;
	float touchTime;
	// The finger that holds the stick, -1 while none does; other fingers are left alone.
	int stickFinger = -1;

	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && stickFinger < 0)
			{
				stickFinger = touch.fingerId;
				touchStart = touch.position;
				touchTime = Time.realtimeSinceStartup;
			}
			else if (touch.fingerId != stickFinger)
				continue;
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (Time.realtimeSinceStartup - touchTime < tapTime)
					actionOn = true;
				position = Vector2.zero;
				stickFinger = -1;
			}
			else
			{
				position = (touch.position - touchStart) / (Screen.width / 8);
				if (position.magnitude > 1)
					position = position / position.magnitude;
			}
		}
	}
}
