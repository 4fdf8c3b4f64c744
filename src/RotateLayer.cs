using UnityEngine;

/// <summary>
/// Spins a layer slowly at parallaxFactor degrees per second.
/// </summary>
public class RotateLayer : MonoBehaviour {
	
	public float parallaxFactor 	= 0.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward, Time.smoothDeltaTime * parallaxFactor);
	}
}
