/*
 * Scales a plane to the camera's full view height, converted to world units with the tk2d
 * pixels-per-meter setting. Width comes from the camera aspect when stretch is set, and from the
 * main texture's aspect otherwise.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScalePlaneToCamera : MonoBehaviour {

	float height;
	float width;
	float textureWidth;
	float textureHeight;
	float textureAspect;

	public tk2dCamera c;


	public bool stretch;
	
	// Use this for initialization
	void Start () {
		textureWidth = GetComponent<Renderer>().sharedMaterial.mainTexture.width;
		textureHeight = GetComponent<Renderer>().sharedMaterial.mainTexture.height;
		textureAspect = textureWidth / textureHeight;

		height = 2f * Camera.main.orthographicSize;

		if(stretch)
		{
			width = height * Camera.main.aspect;
		}
		else
		{
			width = height * textureAspect;
		}

		// An orthographic size of 5, a 1024 by 512 texture and 100 pixels per meter give height
		// 10, width 20 and scale (0.2, 0.1, 1).
		transform.localScale = new Vector3(width/c.CameraSettings.orthographicPixelsPerMeter, height/c.CameraSettings.orthographicPixelsPerMeter, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		// The scale is recomputed each frame only outside play mode, so editor changes show at
		// once.
		if(!Application.isPlaying)
		{
			textureWidth = GetComponent<Renderer>().sharedMaterial.mainTexture.width;
			textureHeight = GetComponent<Renderer>().sharedMaterial.mainTexture.height;
			textureAspect = textureWidth / textureHeight;

			height = 2f * Camera.main.orthographicSize;
			
			if(stretch)
			{
				width = height * Camera.main.aspect;
			}
			else
			{
				width = height * textureAspect;
			}
	
			transform.localScale = new Vector3(width/c.CameraSettings.orthographicPixelsPerMeter, height/c.CameraSettings.orthographicPixelsPerMeter, 1f);
		}
	}
}
