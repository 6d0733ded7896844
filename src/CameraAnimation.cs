using UnityEngine;

/// <summary>
/// Both methods are empty, so adding this component changes nothing.
/// </summary>
[System.Serializable]
public class CameraAnimation : MonoBehaviour {
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void Main () {
	}
}
