using UnityEngine;

/// <summary>
/// Walks the player forward or back along its facing as the joystick is pushed up or down, and
/// sets the Animator's "Move": 0 idle, 1 forward, 2 back.
/// </summary>
[System.Serializable]
public class PlayerMovement : MonoBehaviour
{
	public float speed = 2f;
	CharacterController controller;
	Animator animator;

	public virtual void Start()
	{
		controller = GetComponent<CharacterController>();
		animator = GetComponent<Animator>();
	}

	public virtual void Update()
	{
		float push = Joystick.position.y;
		if (push > 0.1f)
			animator.SetInteger("Move", 1);
		else if (push < -0.1f)
			animator.SetInteger("Move", 2);
		else
		{
			animator.SetInteger("Move", 0);
			return;
		}
		controller.Move(transform.forward * push * speed * Time.deltaTime);
	}
}
