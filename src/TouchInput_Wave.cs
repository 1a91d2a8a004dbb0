/*
 * Turns the attached object in response to touch drags. Start reads a sensitivity from
 * DataManager, scales per-axis factors by screen size, starts a coroutine that yaws the object
 * from minX at 20 degrees per second, and schedules a screenshot three seconds later. During
 * gameplay, Update passes touches to ProcessTouchInputXX, which stops that auto-rotation on a new
 * touch and, while isDown is set, turns the object by the drag. After each turn, FixRotation keeps
 * pitch within minY..maxY and yaw within minX..maxX, so the X limits govern the y Euler angle and
 * the Y limits govern x.
 */
using UnityEngine;
using System.Collections;

public class TouchInput_Wave : MonoBehaviour
{
	public float s = 1f;
	
	private float senX = 1f;
	private float senY = 1f;
	public int sensitivity = 400;

	float speedDrift = 1f;
	private int driftDirX = 1;
	private int driftDirY = 1;

	Vector3 firstpoint;
	Vector3 secondpoint;
	float xAngle = 0.0f;
	float yAngle = 0.0f;
	float xAngTemp = 0.0f;
	float yAngTemp = 0.0f;	
	public float minX;
	public float maxX;

	public float minY;
	public float maxY;
	public Camera FPSCamera;
	public bool isDown = false;

	float temp = 0.0f;
	int sign = 0;

	Coroutine ratationInst;
	private Vector3 rotationVector;
	private Vector3 touchPoint;
	void Start ()
	{
		Input.multiTouchEnabled = true;

		xAngle = transform.localEulerAngles.x;
		yAngle = transform.localEulerAngles.y;
		s = DataManager.instance.sensitivityWaveMode;
		// senX and senY start at 1, so this scales them against a 700x400 screen; on a screen 1400
		// pixels wide, senX becomes 2.
		senX = Screen.width * senX / 700;
		senY = Screen.height * senY / 400;

		StartRotation();
		Invoke("TakeScreenshot", 3);
	}

	void TakeScreenshot()
	{
		GUIManager.instance.TakeScreenshot();
	}
	void StartRotation()
	{
		// Stopping the earlier coroutine keeps repeated calls from stacking rotations.
		if(ratationInst != null)
			StopCoroutine(ratationInst);

		ratationInst = StartCoroutine (StartRotation_Coroutine());
	}

	IEnumerator StartRotation_Coroutine()
	{
		Vector3 tempRotation = transform.rotation.eulerAngles;
		// Yaw is reset to minX, so the sweep starts at the lower yaw limit.
		transform.rotation = Quaternion.Euler(tempRotation.x, minX, tempRotation.z);

		while (true) 
		{
			// Turns at 20 degrees per second about y, and FixRotation clamps each step, so the yaw
			// comes to rest at maxX.
			transform.Rotate (0f, Time.deltaTime * 20f, 0f);
			FixRotation ();
			yield return 0;
		}
	}
		
	void StopRotation()
	{
		if (ratationInst != null)
			StopCoroutine (ratationInst);
	}

	void ProcessTouchInput()
	{
		if (Input.touchCount > 0) 
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);

				if (touch.phase == TouchPhase.Began)
				{
					Vector3 point = FPSCamera.ScreenToViewportPoint (Input.mousePosition);
					if (point.x > 0.05f && point.x < 0.95f) 
					{
						firstpoint = Input.GetTouch (0).position;
						xAngTemp = xAngle;
						yAngTemp = yAngle;
						isDown = true;
					}
				} 

				else if (touch.phase == TouchPhase.Moved && isDown) 
				{
					xAngle = xAngle + Input.GetTouch(0).deltaPosition.x *2;
					yAngle = yAngle - Input.GetTouch(0).deltaPosition.y *2;

					xAngle = Mathf.Clamp (xAngle, minX, maxX);
					yAngle = Mathf.Clamp (yAngle, minY, maxY);
					FixZ ();
					Quaternion toRotation = Quaternion.Euler (yAngle, xAngle, 0);
					transform.localRotation = Quaternion.Slerp (transform.rotation, toRotation, Time.deltaTime * 5f);
				}
				else if (touch.phase == TouchPhase.Ended) 
				{
					isDown = false;
				}
			}
		}
	}

	void ProcessTouchInputXX()
	{
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);

				if (touch.phase == TouchPhase.Began) {
					// A drag counts only if it begins in the middle 60% of the viewport width, but
					// StopRotation runs for every new touch.
					touchPoint = FPSCamera.ScreenToViewportPoint (touch.position);
					if (touchPoint.x > 0.2f && touchPoint.x < 0.8f)
						isDown = true;

					StopRotation ();

				} else if (touch.phase == TouchPhase.Moved && isDown) {
					// The drag becomes a fraction of the screen, and dividing by the touch's
					// deltaTime below turns it into a speed; a zero deltaTime gives infinity or
					// NaN, which the checks reset to 0.
					float tmpX = touch.deltaPosition.x / Screen.width;
					float tmpY = touch.deltaPosition.y / Screen.height;
					// A vertical drag tilts about x (negated) and a horizontal drag yaws about y.
					rotationVector = new Vector3(-tmpY, tmpX, 0);
					rotationVector.x *= senX * s / Input.GetTouch (i).deltaTime;
					rotationVector.y *= senY * s / Input.GetTouch (i).deltaTime;

					if (float.IsNaN (rotationVector.x) || float.IsInfinity (rotationVector.x))
						rotationVector.x = 0;

					if (float.IsNaN (rotationVector.y) || float.IsInfinity (rotationVector.y))
						rotationVector.y = 0;

					if (float.IsNaN (rotationVector.z) || float.IsInfinity (rotationVector.z))
						rotationVector.z = 0;
					
					transform.Rotate (rotationVector * Time.deltaTime * 50);

					FixRotation ();
				}
				else if (touch.phase == TouchPhase.Ended) 
				{
					isDown = false;
				}
			}
		}
	}

	void FixRotation()
	{
		Vector3 curRotation = transform.localEulerAngles;

		// Pitch is held in minY..maxY and yaw in minX..maxX, and roll is zeroed.
		curRotation.x = ClampAngle (curRotation.x, minY, maxY);
		curRotation.y = ClampAngle (curRotation.y, minX, maxX);

		curRotation.z = 0f;

		transform.localEulerAngles = curRotation;
	}
		
	/// <summary>
	/// Maps the angle to -180..180 around clampAroundAngle, clamps it, then adds 360 back. With
	/// 350, limits -30..30 and centre 0: 350-180=170, 170-180=-10, and the clamp keeps -10, so 350
	/// is returned.
	/// </summary>
	public static float ClampAngle( float currentValue, float minAngle, float maxAngle, float clampAroundAngle = 0f)
	{
		float workingAngle = currentValue - (clampAroundAngle + 180f);
		// The loop makes the angle non-negative, and Repeat then folds values of 360 or more.
		while( workingAngle < 0f)
			workingAngle += 360;
		
		workingAngle = Mathf.Repeat(workingAngle ,360f);
		
		return( Mathf.Clamp(workingAngle - 180f, minAngle, maxAngle) + 360f + clampAroundAngle);
	}

	public void FixZ()
	{
		Vector3 tempRotation = transform.localEulerAngles;
		tempRotation.z = 0;
		transform.localEulerAngles = tempRotation;
	}

	void Update()
	{
		if(GameManager.instance.gameState == GameManager.GameState.Gameplay)
		{
			Debug.Log("iOS");
			ProcessTouchInputXX();
		}
	}

	

	public void ProcessTouchInputX()
	{
		if (Input.GetMouseButtonDown(0))
        {
        	speedDrift = 1f;
            Vector3 point = FPSCamera.ScreenToViewportPoint (Input.mousePosition);
			if (point.x > 0.3f && point.x < 0.7f) 
			{
				firstpoint = Input.mousePosition;
				xAngTemp = xAngle;
				yAngTemp = yAngle;
				isDown = true;
			}
			StopRotation();

        }
		else if (Input.GetMouseButton(0) && isDown) 
		{
        	secondpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        	// The angles are the press-time angles plus the total drag since the press times s,
        	// not per-frame deltas.
        	xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * s;
			yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * s;

	        xAngle = Mathf.Clamp (xAngle, minX, maxX);
	        yAngle = Mathf.Clamp (yAngle, minY, maxY);
	        FixZ();

	        Quaternion toRotation = Quaternion.Euler(yAngle, xAngle, 0);
	        // A Slerp with factor deltaTime*5 eases toward the target instead of jumping to it.
	        transform.localRotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime*5f);
        }
		else if (Input.GetMouseButtonUp(0)) 
		{
            isDown = false;
        }

	}

	IEnumerator Drifting()
	{
		if(xAngle > 0)
			driftDirX = 1;
		else 
			driftDirX = -1;

		if(yAngle > 0)
			driftDirY = 1;
		else 
			driftDirY = -1;

		// The target lies 10 degrees further in the direction of each angle's sign.
		Quaternion targetRotation = Quaternion.Euler (yAngle + 10 * driftDirY, xAngle + 10 * driftDirX, 0);

		float t = 1f;
		// Runs for about one second, and speedDrift falls by deltaTime each frame, so the easing
		// slows as it goes.
		while (t >= 0) 
		{
			FixZ ();
			speedDrift -= Time.deltaTime;
			transform.localRotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * speedDrift);
			yield return 0;
			t -= Time.deltaTime;
		}
	}
}
