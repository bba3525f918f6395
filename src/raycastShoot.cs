/*
 * Aims and fires an arrow from this camera using screen touches or mouse presses. While the game
 * is not over, Update polls input each frame. Holding the press outside the UI drains a time bar.
 * Letting go, or running the bar out, casts a ray through the screen centre and spawns one arrow.
 * throwBool allows only one arrow until something else sets it true again. UI buttons call
 * StopThrow, ResetRot and CancelFun to set flags that the release step reads. When isCamMove is
 * set, the camera also creeps toward targetMidlePointObj.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class raycastShoot : MonoBehaviour {
	public GameObject crosshAir;
	public GameObject theArrow;
	public GameObject scopeObj;
	public archeryCont theCont;
	public Transform releasePos;
	public Vector3 hitPosition;
	public bool throwBool;
	public GameObject[] numberObj;
	public Image timeBar;
	public Image cancelBTN;
	public Image cancelEffect;

	public float MaxHangtime;

	public bool isRigidbody;
	public bool isCamMove;
	public bool IsGameOver;
	public GameObject targetMidlePointObj;
	private RaycastHit hit;
	private admobAds theAdmob;
	private Camera camera;
	Animator theAnimator;
	Vector3 mousePosition;
	Vector3 objPosition;
	Ray ray;
	int rk,i;
	GameObject cloneArrow;
	Touch iniTouch;
	private float currentHangTime;
	private bool IsTimeOut;
	private bool isStop;
	private bool isResetRot;
	private float Distance=10;
	private float smoothTime = 0.3F;
	private bool isExitBtn;
	private float exitTime;
	/// <summary>
	/// Delay in seconds between CancelFun and the moment isStop is cleared.
	/// </summary>
	private float exitTimeRat=1f;
	private Vector3 velocity = Vector3.zero;
	void Start () {
		isResetRot = false;
		camera = GetComponent<Camera>();
		theAnimator = GetComponentInParent<Animator>();
		throwBool = true;
		timeBar.gameObject.SetActive (false);
		currentHangTime = MaxHangtime;
		theAdmob = GameObject.Find ("adsManager").GetComponent<admobAds> ();
		theAdmob.LoadBannerAd();
	}

	void Update () {
		// CancelFun(true) at Time.time 10 sets exitTime to 11. From the first frame after 11,
		// while isExitBtn stays true, isStop is forced back to false.
		if(exitTime < Time.time && isExitBtn){
			isStop = false;
		}
		Debug.DrawRay(ray.origin, ray.direction * 100, Color.yellow);
		if (!IsGameOver) {
			TouchControlMobile ();
		}

		if (throwBool) {
			crosshAir.SetActive (true);
		} else {
			crosshAir.SetActive (false);
			scopeObj.SetActive (false);
		}

		if(isCamMove){
			// Moves 0.02 units along z per frame, so the speed depends on frame rate. Movement
			// stops once the camera is within 5 units in front of the target's z. Rotation turns
			// at most 100 degrees per second toward the target.
			if(transform.position.z < targetMidlePointObj.transform.position.z-5){
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.02f);
				Quaternion targetRotation = Quaternion.LookRotation(targetMidlePointObj.transform.position-this.transform.position);
				this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation,targetRotation, Time.deltaTime*100);
			}
		}



	}

	/// <summary>
	/// Mouse variant of the input handling. It checks release, then hold, then press. Unlike the
	/// touch variant, it also hides the scope while the button is held. On a release away from the
	/// UI, it does not apply the pending aim reset.
	/// </summary>
	void TouchControl(){
		if (Input.GetMouseButtonUp (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {
				if (isStop) {
					if (isResetRot) {
						// Integer Random.Range excludes the maximum, so the offsets fall in -3..2
						// and -2..1.
						theCont.setRotation (UnityEngine.Random.Range (-3, 3), UnityEngine.Random.Range (-2, 2));
						isResetRot = false;
					}
					isStop = false;
					cancelEffect.gameObject.SetActive (false);
					TimeBarIncrease ();
				}
				cancelBTN.gameObject.SetActive (false);
			} else {
				TimeBarIncrease ();
				if (!IsTimeOut && !isStop) {
					releaseArrow ();		
				} else {
					isStop = false;
					cancelEffect.gameObject.SetActive (false);
				}
				cancelBTN.gameObject.SetActive (false);
			}
		} else {
			theAnimator.SetBool ("throw", false);
		}

		if (Input.GetMouseButton (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {
				Debug.Log ("Clicked on the UI");
			} else {
				scopeObj.SetActive (false);
				if (throwBool) {
					cancelBTN.gameObject.SetActive (true);
					theAnimator.SetBool ("turn", true);
				}
				TimeBarDecrease ();
				if (IsTimeOut) {
					releaseArrow ();
				}
			}
		}
		if (Input.GetMouseButtonDown (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {
			} else {
				scopeObj.SetActive (false);
				if (throwBool) {
					GameObject.Find ("AudioManager").SendMessage ("Play", "arrowPul");
				}
			}
		}

	}

	/// <summary>
	/// Press, hold and release are checked in that order within a single frame. Each UI check uses
	/// the first touch's fingerId, so a touch must be present whenever the mouse-button state
	/// reports a press.
	/// </summary>
	void TouchControlMobile(){
		if (Input.GetMouseButtonDown (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch(0).fingerId)) {
			} else {
				scopeObj.SetActive (false);
				if (throwBool) {
					GameObject.Find ("AudioManager").SendMessage ("Play", "arrowPul");
				}
			}
		}


		if (Input.GetMouseButton (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch(0).fingerId)) {
				Debug.Log ("Clicked on the UI");
			} else {
				if (throwBool) {
					cancelBTN.gameObject.SetActive (true);
					theAnimator.SetBool ("turn", true);
				}
				TimeBarDecrease ();
				if (IsTimeOut) {
					releaseArrow ();
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch(0).fingerId)) {
				// isStop is set by StopThrow from a UI button. Releasing over the UI while it is
				// set cancels the shot, refills the bar, and may nudge the aim randomly if
				// ResetRot requested it.
				if (isStop) {
					if (isResetRot) {
						theCont.setRotation (UnityEngine.Random.Range (-3, 3), UnityEngine.Random.Range (-2, 2));
						isResetRot = false;
					}
					isStop = false;
					cancelEffect.gameObject.SetActive (false);
					TimeBarIncrease ();
				}
				cancelBTN.gameObject.SetActive (false);
			} else {
				TimeBarIncrease ();
				// A release fires only if the bar has not already fired the shot by timing out and
				// the throw was not stopped. Otherwise the cancel state is cleared without firing.
				if (!IsTimeOut && !isStop) {
					releaseArrow ();		
				} else {
					if (isResetRot) {
						theCont.setRotation (UnityEngine.Random.Range (-3, 3), UnityEngine.Random.Range (-2, 2));
						isResetRot = false;
					}
					isStop = false;
					cancelEffect.gameObject.SetActive (false);
				}
				cancelBTN.gameObject.SetActive (false);
			}
		} else {
			// The "throw" animator flag stays true only on the frame of release.
			theAnimator.SetBool ("throw", false);
		}
	}

	void releaseArrow(){
		// The ray passes through the exact screen centre, where the crosshair sits, and is limited
		// to 500 units. An arrow is spawned only if the ray hits a collider.
		ray = camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f,Screen.height * 0.5f, 0));
		if(Physics.Raycast (ray, out hit, 500)) {
			hitPosition = hit.point;
			if (throwBool) {
				// Spawned at releasePos with the prefab's own rotation. Clearing throwBool
				// prevents a second arrow until it is set true again.
				cloneArrow = Instantiate (theArrow, releasePos.position, theArrow.transform.rotation);
				throwBool = false;
				theAnimator.SetBool ("throw", true);
				theAnimator.SetBool ("turn", false);


				GameObject.Find ("AudioManager").SendMessage ("Play", "arrowReleas");
			}
				
		}
		// Records whether the collider that was hit carries a Rigidbody.
		if (hit.rigidbody) {
			isRigidbody = true;

		} else {
			isRigidbody = false;
		}
	}

	public void showPoint(int point){

		foreach (GameObject theNumber in numberObj) {
			theNumber.SetActive (false);
		}
		// point must be a valid index into numberObj. Every other entry is hidden first, so only
		// one number is shown.
		numberObj [point].SetActive (true);
	}
	void HidePoint(){
		foreach (GameObject theNumber in numberObj) {
			theNumber.SetActive (false);
		}
	}


	void TimeBarDecrease(){
		if (currentHangTime > 0) {
			timeBar.gameObject.SetActive (true);
			// The bar drains at 2 units per second. With MaxHangtime 3, it empties after 1.5
			// seconds of holding.
			currentHangTime -= (2*Time.deltaTime);
			timeBar.fillAmount = currentHangTime / MaxHangtime;
			IsTimeOut = false;
		} else {
			// Refilling here starts a fresh cycle on the next held frame. That frame sets
			// IsTimeOut back to false, so the flag stays true for one frame only.
			IsTimeOut = true;
			currentHangTime = MaxHangtime;
		}
	}
	/// <summary>
	/// Refills the bar and hides it. IsTimeOut is left unchanged.
	/// </summary>
	void TimeBarIncrease(){
		currentHangTime = MaxHangtime;
		timeBar.gameObject.SetActive (false);
	}
	public void StopThrow(bool thebool){
		isStop = thebool;
	}

	public void ResetRot(bool boolReset){
		isResetRot = boolReset;
	}
	public void CancelFun(bool boolExit){
		isExitBtn = boolExit;
		exitTime = exitTimeRat + Time.time;
	}
	/// <summary>
	/// Returns the object from the most recent raycast hit stored in hit.
	/// </summary>
	public GameObject hitGameobject(){
		return hit.transform.gameObject;
	}
}
