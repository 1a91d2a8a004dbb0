/*
 * Turns touch drags into camera rotation, clamped to yaw and pitch limits set around the parent's
 * starting orientation, and adds a random sway while no drag is held. During Gameplay, Update
 * processes touches. A touch that begins inside the middle 90% of the width sets isDown and
 * derives rotationSpeed from the FOV; Moved touches then rotate the camera, and an Ended touch
 * clears isDown and picks a new sway. LateUpdate applies sway that shrinks as the zoom slider
 * rises, then clamps through FixRotation. Update also plays a low-health voice clip once when HP
 * is below 20.
 */
using UnityEngine;
using System.Collections;

public class TouchInput : MonoBehaviour {

	public Transform parentObj;
	Vector3 firstpoint, secondpoint;
	float xAngTemp, yAngTemp;
	public float minX, maxX, minY, maxY, smoothnessX = 0.5f, smoothness = 2.0f;
	float rotationSpeed = 20;
	float timer, t;
	Quaternion targetRotation;
	public float s = 1;
	int sign = 1;

	public bool isWindEffect = true;
	float temp;

	public Camera FPSCamera;
	public bool isDown;
	public static TouchInput instance;
	Vector3 rotationVector, cloneVector;
	public IEnumerator routine;
	/// <summary>
	/// Screen-size scale set in Start: 1920×1080 gives 1920/700 ≈ 2.74 and 1080/400 = 2.7.
	/// </summary>
	float senX = 1, senY = 1;
	float tempWidth = 1920;
	/// <summary>
	/// Drag speed is mapped linearly from FOV: 10 gives 7 and 60 gives 20.
	/// </summary>
	float minFOV = 10, maxFOV = 60, minSpeed = 7, maxSpeed = 20;

	void Awake() {
		instance = this;
	}

	void Start() {
		FixRotation();
		isWindEffect = true;

		Input.multiTouchEnabled = true;
		FPSCamera = GetComponent<Camera>();

		s = DataManager.instance.sensitivityObjectiveMode;

		senX = (Screen.width * senX) / 700;
		senY = (Screen.height * senY) / 400;

		// Inspector limits are offsets. They become absolute angles around the parent's starting
		// rotation, read in -180..180 as ClampAngle compares, and their sign is ignored.
		minX = Mathf.DeltaAngle(0, parentObj.localEulerAngles.y) - Mathf.Abs(minX);
		// Example: a parent yaw of 350 gives DeltaAngle -10, so inspector values of 30 and 30
		// become -40 and 20.
		maxX = Mathf.DeltaAngle(0, parentObj.localEulerAngles.y) + Mathf.Abs(maxX);
		minY = Mathf.DeltaAngle(0, parentObj.localEulerAngles.x) - Mathf.Abs(minY);
		maxY = Mathf.DeltaAngle(0, parentObj.localEulerAngles.x) + Mathf.Abs(maxY);
	}

	Vector3 touchPoint;
	Vector3 rotTemp;
	Vector3 targetVector;
	int swayDirection;
	void LateUpdate() {
		// Skips both sway and clamping while a punch is playing or a finger is held down.
		if (GUIManager.instance.isItweenPunch) {
			return;
		}

		if(isDown) {
			return;
		}

		// Holding L pauses the sway.
		if (Input.GetKeyDown (KeyCode.L)) {
			isWindEffect = false;
		}

		if (Input.GetKeyUp (KeyCode.L)) {
			isWindEffect = true;
		}


		if (isWindEffect) {
			// t counts seconds, so a new sway direction is chosen about once per second.
			if (t > 1f) {
				Find_Sway_Direction();
				t = 0;
			}
			float h = 1f;
			// Sway scale: a slider of 0 gives 0.05 and a slider of 2 gives 0.025. A smaller h
			// shrinks the offset but speeds up the slerp; 0.5/h at h 0.05 gives a factor of 10 ×
			// deltaTime.
			if (GUIManager.instance.mainSlider.value == 0) {
				h = 0.05f;
			}
			else {
				h = 0.05f / (GUIManager.instance.mainSlider.value);
			}

			// The offset is relative to the current local rotation, so the view keeps drifting
			// until FixRotation clamps it.
			targetRotation = transform.localRotation * Quaternion.Euler (targetVector * h);
			transform.localRotation = Quaternion.Slerp (transform.localRotation, targetRotation, Time.deltaTime * 0.5f / h);
		}
		
		FixRotation();
		t += Time.deltaTime;

	}


	void Update() {
		if(GameManager.instance.gameState == GameManager.GameState.Gameplay) {
			ProcessTouchInput();
		}

		// oneTime makes the clip play only once for this component's lifetime.
		if(DataManager.instance.listObjective[DataManager.instance.objective-1].HP< 20 && oneTime) {
			oneTime = false;
			SoundManager.Instance.Play_VoiceClip(SoundManager.Instance.voiceClips.healthLow);
		}
	}

	/// <summary>
	/// Mouse drag from the press point: the full screen width maps to 180° of yaw and the full
	/// height to 90° of pitch, times s. With s = 1, half a width gives 90°. Space calls
	/// ButtonShoot_Obj.
	/// </summary>
	void ProcessTouchInputX() {
		if (Input.GetMouseButtonDown(0)) {
			firstpoint = Input.mousePosition;
			xAngTemp = xAngle;
			yAngTemp = yAngle;
		}
		if (Input.GetMouseButton(0)) {
			secondpoint = Input.mousePosition;

			xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f * s / Screen.width;
			yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90.0f * s / Screen.height;
			transform.rotation = Quaternion.Euler (yAngle, xAngle, 0.0f);
		}

		if(Input.GetKeyUp(KeyCode.Space)) {
			GUIManager.instance.ButtonShoot_Obj();
		}
	}

	void ProcessTouchInput() { 

		if (Input.touchCount > 0) {

			for (int i = 0; i < Input.touchCount; i++) {
				if(Input.GetTouch(i).phase == TouchPhase.Began) {
					touchPoint = FPSCamera.ScreenToViewportPoint(Input.GetTouch(i).position);

					// Touches that begin in the outer 5% at either side do not start a drag.
					if(touchPoint.x > 0.05f && touchPoint.x < 0.95f) {
						CalculateRotationSpeed();
						isDown = true;
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Moved) {

					if (isDown) {
						
						// The delta is normalised by screen size and divided by the touch's
						// deltaTime, which turns it into a rate.
						float x = Input.GetTouch (i).deltaPosition.x / Screen.width;
						float y = Input.GetTouch (i).deltaPosition.y / Screen.height;
						// A vertical drag pitches around x with its sign inverted, and a
						// horizontal drag yaws around y.
						rotationVector = new Vector3 (-y, x, 0);
						
						rotationVector.x = rotationVector.x * senX * s / Input.GetTouch(i).deltaTime;
						rotationVector.y = rotationVector.y * senY * s / Input.GetTouch(i).deltaTime;
						// A zero touch deltaTime produces NaN or infinity, so those components are
						// zeroed.
						if (float.IsNaN (rotationVector.x) || float.IsInfinity (rotationVector.x)) {
							rotationVector.x = 0;
						}
						if (float.IsNaN (rotationVector.y) || float.IsInfinity (rotationVector.y)) {
							rotationVector.y = 0;
						}
						if (float.IsNaN (rotationVector.z) || float.IsInfinity (rotationVector.z)) {
							rotationVector.z = 0;
						}

						
						transform.Rotate (rotationVector * Time.deltaTime * rotationSpeed);
						FixRotation ();
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Ended) {
					// Releasing any finger ends the drag for all touches.
					isDown = false;
					Find_Sway_Direction();
				}
			}
		}
	}


	void Find_Sway_Direction() {

		// The integer Random.Range excludes the upper bound, so this gives 0 to 3.
		swayDirection = Random.Range(0, 4);

		float a = 1;
		float b = 2;

		if (swayDirection == 0) {
			// Each axis gets a magnitude between 1 and 2; the four cases pick the sign pair.
			targetVector = new Vector3 (Random.Range (a, b), Random.Range (a, b), 0);
		}

		else if(swayDirection == 1) {
			targetVector = new Vector3 (Random.Range (-a, -b), Random.Range (a, b), 0);
		}

		else if(swayDirection == 2) {
			targetVector = new Vector3 (Random.Range (a, b), Random.Range (-a, -b), 0);
		}

		else if(swayDirection == 3) {
			targetVector = new Vector3 (Random.Range (-a, -b), Random.Range (-a, -b), 0);
		}

	}


	/// <summary>
	/// Clamps pitch to minY..maxY and yaw to minX..maxX, and forces roll to zero.
	/// </summary>
	void FixRotation() {
		Vector3 tmp = transform.localEulerAngles;
		tmp.x = ClampAngle (tmp.x, minY, maxY);
		tmp.y = ClampAngle (tmp.y, minX, maxX);
		tmp.z = 0;
		transform.localEulerAngles = tmp;
	}

	float xAngle = 0.0f, yAngle = 0.0f;

	/// <summary>
	/// Reads the angle as -180..180 around clampAroundAngle, clamps it, then adds 360 back. For
	/// example, 300 with limits -40..20 gives 120, then -60, clamped to -40, returned as 320.
	/// </summary>
	public static float ClampAngle(float currentValue, float minAngle, float maxAngle, float clampAroundAngle = 0.0f) {

		float offsetAngle = currentValue - (clampAroundAngle + 180.0f);

		while (offsetAngle < 0.0f)
			offsetAngle += 360.0f;

		offsetAngle = Mathf.Repeat(offsetAngle, 360.0f);

		return Mathf.Clamp(offsetAngle - 180.0f, minAngle, maxAngle) + 360.0f + clampAroundAngle;
	}

	bool oneTime = true;
		
	/// <summary>
	/// Linear map from FOV to speed: an FOV of 35 gives 25 × 13 / 50 + 7 = 13.5.
	/// </summary>
	public void CalculateRotationSpeed() {
		float fieldOfView = GetComponent<Camera>().fieldOfView;
		rotationSpeed = (((fieldOfView - minFOV) * (maxSpeed - minSpeed)) / (maxFOV - minFOV)) + minSpeed;
	}

	/// <summary>
	/// Stops the reload sound whenever this component is disabled.
	/// </summary>
	void OnDisable() {
		SoundManager.Instance.Stop_Reload();
	}
}
