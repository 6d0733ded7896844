using UnityEngine;

/// <summary>
/// Turns the player about Y as the joystick is pushed left or right, turnSpeed degrees a second at
/// full tilt.
/// </summary>
[System.Serializable]
public class mouseRotation : MonoBehaviour
{
	public float turnSpeed = 120f;

	public virtual void Update()
	{
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + Joystick.position.x * turnSpeed * Time.deltaTime, transform.localEulerAngles.z);
	}
}
