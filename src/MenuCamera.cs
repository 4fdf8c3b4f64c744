/*
 * Vertical drag scrolling for the level menu camera. Touch handlers turn a finger drag into a
 * target y in shouldPosition; LateUpdate applies that target, carries on with a release velocity
 * that decays each frame, freezes while a popup is open, and clamps the view between the minY and
 * maxY markers. isScrolling is public so buttons can ignore taps that are really drags.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{
	public static MenuCamera _instance;

	
	public Transform minY;
	public Transform maxY;
	

	bool mouseDown = false;
	float frustumWidth = 3;
	float frustumHeight;
	
	Finger startFinger;
	
	Vector3 velocity;
	Vector3 shouldPosition;

	/// <summary>
	/// Becomes true only once a drag has moved more than 0.1 world units.
	/// </summary>
	public bool isScrolling = false;

	bool fingerDown = false;

	Camera thisCamera;
	
	Vector3 startPos;
	Vector3 lastPos;
	
	public static MenuCamera Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;

		velocity = Vector3.zero;
		
		startFinger = new Finger();
		startFinger.x = 0;
		startFinger.y = 0;
		
		if (Application.isPlaying)
		{



			thisCamera = GetComponent<Camera>();
			UpdateCamera();
			CheckBounds();
			
			shouldPosition = transform.position;
			lastPos = transform.position;
		}
	}

	// Use this for initialization
	void Start () {
	
	}

    public void SetY(float y)
    {
        shouldPosition.y = y;
        transform.position = shouldPosition;
    }

	void CheckBounds()
	{
		
		// World points of the top and bottom screen edges at depth 10; if the bottom is below minY
		// the camera moves up by the gap, and if the top is above maxY it moves down, stopping any
		// glide either way.
		Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height, 10));
		Vector3 min = Camera.main.ScreenToWorldPoint(new Vector3(0,0, 10));
		
		
		
		
		frustumHeight = frustumWidth / Camera.main.aspect;
		
		float dY =  min.y - minY.position.y;
		Vector3 position = transform.position;
		if (dY < 0) 
		{
			position.y -= dY;
			transform.position = position;
			velocity = Vector3.zero;
			shouldPosition = transform.position;
		}
		
		dY = max.y - maxY.position.y;
		if (dY > 0) 
		{
			position.y -= dY;
			transform.position = position;
			velocity = Vector3.zero;
			shouldPosition = transform.position;
		}
	}

    void UpdateCamera()
    {
        frustumHeight = frustumWidth / Camera.main.aspect;
        // Vertical field of view that fits frustumHeight at 9.7 units from the camera, keeping the
        // visible width at 3 units; e.g. aspect 0.5625 gives frustumHeight 5.33 and about 30.7
        // degrees.
        Camera.main.fieldOfView = 2 * Mathf.Atan(frustumHeight * 0.5f / 9.7f) * Mathf.Rad2Deg;
    }

	void LateUpdate()
	{

        // Outside play mode only the field of view and the bounds are refreshed.
        if (!Application.isPlaying)
        {
            UpdateCamera();
            CheckBounds();
            return;
        }


        if (PopUpManager.Instance().currentPopUpState == PopUpState.NONE)
        {
            transform.position = shouldPosition;
            shouldPosition.y -= velocity.y;


            // Exponential decay: at 60 fps each frame keeps about 75 percent of the velocity.
            velocity = Vector3.Lerp(velocity, Vector3.zero, Time.deltaTime * 15);
        }
        else
        {
            velocity = Vector3.zero;
            startPos = transform.position;
            shouldPosition = transform.position;
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
			Finger f = new Finger();
            f.x = touch.position.x;
            f.y = touch.position.y;
            // Handle finger movements based on touch phase.  
            switch (touch.phase)
            {
                // Record initial touch position.  
                case TouchPhase.Began:
                    HandleTouchBegan(f);
                    break;

                case TouchPhase.Moved:
                    HandleTouchMoved(f);
                    break;


                case TouchPhase.Ended:
                    HandleTouchEnded(f);
                    break;

                case TouchPhase.Canceled:
                    HandleTouchCanceled(f);
                    break;
            }
        }

        CheckBounds();
	}


    public void HandleTouchBegan(Finger f)
    {
        startFinger = f;
        startPos = transform.position;
        fingerDown = true;
        isScrolling = false;
    }

    public void HandleTouchMoved(Finger f)
    {


        lastPos = shouldPosition;
        Vector3 p1 = new Vector3(f.x, f.y, 10);
        Vector3 p2 = new Vector3(startFinger.x, startFinger.y, 10);


        // Drag distance in world units from where the touch began, so the target is absolute
        // rather than accumulated.
        Vector3 dPos = Camera.main.ScreenToWorldPoint(p1) - Camera.main.ScreenToWorldPoint(p2);
		
        if (Mathf.Abs(dPos.y) > 0.1f)
        {
            isScrolling = true;
            shouldPosition.y = startPos.y - dPos.y;
        }


        fingerDown = true;
        velocity = Vector3.zero;
    }

    public void HandleTouchCanceled(Finger f)
    {
        fingerDown = false;
        isScrolling = false;
    }

    public void HandleTouchEnded(Finger f)
    {
        if (isScrolling)
        {
            // lastPos is the target before the last move, so velocity is that move reversed;
            // LateUpdate subtracts it, e.g. a last step from y 5 to 4 gives velocity 1 and the
            // glide continues downward.
            velocity = lastPos - shouldPosition;
        }


        fingerDown = false;
        isScrolling = false;
    }
}
