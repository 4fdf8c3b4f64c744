/*
 * Switches the main camera to orthographic transparency sorting on Awake.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour 
{
	void Awake ()
	{
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
	}
	
	void Start ()
	{
		
	}

	void Update ()
	{	
		
	}
}
