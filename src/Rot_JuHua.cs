using UnityEngine;

/// <summary>
/// Spins the loading indicator 6 degrees per fixed step, so its speed follows the physics timestep,
/// not the frame rate.
/// </summary>
[System.Serializable]
public class Rot_JuHua : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
	
		transform.Rotate(0,0,-6);
		
	}
}
