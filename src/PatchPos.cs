/*
 * Records the object's starting position. Whenever the object falls more than 0.2 below that
 * height, lifts it to 0.5 above the start and reselects the current weapon through
 * PlayerDetection. The same reselection runs on entering a trigger whose name contains
 * EnemyCollider or is BaseBall_Box.
 */
using UnityEngine;

[System.Serializable]
public class PatchPos : MonoBehaviour
{
	public Vector3 position;
	public Animator WillysAnimator;
	public CharacterController cc;

	public PatchPos()
	{
	}

	public virtual void Start()
	{
		position = transform.position;
	}

	public virtual void Update()
	{
		// For example, with a start y of 1.0, any y under 0.8 triggers a lift to 1.5.
		if (transform.position.y < (position.y - 0.2f))
		{
			Debug.Log("888888888888Drop8888888888888888");
			var newPosition = transform.position;
			newPosition.y = position.y + 0.5f;
			transform.position = newPosition;
			PatchOn();
		}
	}

	public virtual void PatchOn()
	{
		// Maps WhichWeapon 0 to 6 onto the matching select call on PlayerDetection; any other
		// value does nothing.
		int whichWeapon = gameObject.GetComponent<PlayerDetection>().WhichWeapon;
		{
			if (whichWeapon == 0)
			{
				gameObject.GetComponent<PlayerDetection>().BaseBallBatSelect();
			}
			else
			{
				if (whichWeapon == 1)
				{
					gameObject.GetComponent<PlayerDetection>().PistolSelect();
				}
				else
				{
					if (whichWeapon == 2)
					{
						gameObject.GetComponent<PlayerDetection>().ShotGunSelect();
					}
					else
					{
						if (whichWeapon == 3)
						{
							gameObject.GetComponent<PlayerDetection>().RifleSelect();
						}
						else
						{
							if (whichWeapon == 4)
							{
								gameObject.GetComponent<PlayerDetection>().MachineGunSelect();
							}
							else
							{
								if (whichWeapon == 5)
								{
									gameObject.GetComponent<PlayerDetection>().BallSelect();
								}
								else
								{
									if (whichWeapon == 6)
									{
										gameObject.GetComponent<PlayerDetection>().HandSelect();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Contains matches any collider whose name includes the text, while the ball box needs an
		// exact name.
		if (other.name.Contains("EnemyCollider") || (other.name == "BaseBall_Box"))
		{
			PatchOn();
		}
	}

	public virtual void Main()
	{
	}
}
