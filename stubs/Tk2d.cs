// Stand-in for the 2D Toolkit sprite, text, camera and UI components: plain data, no drawing.
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	/// <summary>
	/// Empty here, so the shown sprite never changes; in 2D Toolkit it switches the sprite by name.
	/// </summary>
	public void SetSprite(string name) { }
	public int SortingOrder
	{
		get { var r = GetComponent<Renderer>(); return r != null ? r.sortingOrder : 0; }
		set { var r = GetComponent<Renderer>(); if (r != null) r.sortingOrder = value; }
	}
}
public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play() { }
}

[Serializable]
public class tk2dCameraSettings { public float orthographicPixelsPerMeter = 100; }
public class tk2dCamera : MonoBehaviour { public tk2dCameraSettings CameraSettings = new tk2dCameraSettings(); }
public class tk2dCameraAnchor : MonoBehaviour { public Vector2 AnchorOffsetPixels; }
public class tk2dUIToggleControl : MonoBehaviour { public bool IsOn; }

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp;
	static void Fire(Action e) { if (e != null) foreach (Action a in e.GetInvocationList()) Host.Run(a); }
	public void SimulateDown() => Fire(OnDown);
	public void SimulateUp() => Fire(OnUp);
}
