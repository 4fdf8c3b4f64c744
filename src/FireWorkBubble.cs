using UnityEngine;
using Lean;

/// <summary>
/// Holds a bubble reference but adds no behaviour yet.
/// </summary>
public class FireWorkBubble : MonoBehaviour {

	private GameBubble thisBubble;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
