/*
 * Logs a fixed marker line whenever Reposition is called and changes no state.
 */
using UnityEngine;

[System.Serializable]
public class EventScript : MonoBehaviour
{
	public EventScript()
	{
	}

	public virtual void Reposition()
	{
		print("**********Reposition called*********");
	}

	public virtual void Main()
	{
	}
}
