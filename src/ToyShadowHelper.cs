using UnityEngine;

/// <summary>
/// Holds a reference to a shadow object for a toy; it has no behaviour of its own.
/// </summary>
public class ToyShadowHelper : MonoBehaviour {

	public GameObject Shadow;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
