/// <summary>
/// Turns touch input into driving controls, camera moves and gear changes for the HUD, and animates
/// the HUD widgets to match. The EasyTouch handlers raycast through the UI camera, act on the name
/// of the transform they hit, and mostly set flags; Update reads those flags each frame and then
/// clears the gas, brake and steering flags, so those hold only while On_TouchDown keeps reporting
/// them. Most handlers do nothing while the "PopOpen" PlayerPrefs key is not 0, which the pause
/// paths set to 1. A camera preset is chosen by setting a Goto flag: Update then eases the camera's
/// local Euler angles toward the matching Pos vector until all three axes are within 1.5 degrees,
/// and then re-enables the TouchCameraOrbit script on the camera's parent. Start must run first,
/// because it finds the named UI objects and records their original sprite sizes.
/// </summary>
public class HUD_CameraScript : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Shared game state: the Pause flag, the car velocity stored on pause, the Tutorial flag and
	/// the more-games action.
	/// </summary>
	public Save_score saves;
	public UnityEngine.GameObject Cam;
	/// <summary>
	/// Camera preset requests. While a flag is set, Update eases Cam toward the matching Pos vector
	/// and clears the flag on arrival. Handlers set one of GotoTop, GotoLeft, GotoRight, GotoBack
	/// and GotoFront and clear the other four.
	/// </summary>
	public bool GotoTop;
	/// <summary>
	/// Set only when a GotoTop move finishes while the car's CarController reports GoReverse, so
	/// the top view continues on to PosTop2.
	/// </summary>
	public bool GotoTopSide;
	public bool GotoLeft;
	public bool GotoRight;
	public bool GotoBack;
	public bool GotoFront;
	private UnityEngine.GameObject TempCar;
	public UnityEngine.GameObject PauseMenu;
	public UnityEngine.GameObject GearBoxO;
	public UnityEngine.Texture2D GearBoxParking;
	public UnityEngine.Texture2D GearBoxGo;
	public UnityEngine.Texture2D GearBoxBack;
	/// <summary>
	/// Fraction of the remaining angle covered in each frame. It is not scaled by deltaTime, so how
	/// long a move takes depends on frame rate.
	/// </summary>
	private float CamSpeed = 0.15f;
	/// <summary>
	/// Records whether the current touch began on CamTop, so On_SwipeEnd knows to treat the swipe
	/// as a camera move.
	/// </summary>
	private bool CamTouch;
	/// <summary>
	/// Records whether the current touch began on GearBox, so On_SwipeEnd treats the swipe as a
	/// gear change.
	/// </summary>
	private bool GearTouch;
	/// <summary>
	/// Holds 1 while gas is held, -1 while brake is held and 0 otherwise. Update rewrites it every
	/// frame and On_TouchUp sets it to 0.
	/// </summary>
	public int CarThrottle = 0;
	/// <summary>
	/// Target local Euler angles in degrees, in x, y, z order, for Cam.
	/// </summary>
	private UnityEngine.Vector3 PosTop = new UnityEngine.Vector3 (54.5f, 0f, 0f);
	/// <summary>
	/// Same tilt as PosTop, but rolled 180 degrees about z. It is used for the top view while the
	/// car is reversing.
	/// </summary>
	private UnityEngine.Vector3 PosTop2 = new UnityEngine.Vector3 (54.5f, 0f, 180f);
	private UnityEngine.Vector3 PosLeft = new UnityEngine.Vector3 (30f, 65f, 320f);
	private UnityEngine.Vector3 PosRight = new UnityEngine.Vector3 (30f, 290f, 40f);
	private UnityEngine.Vector3 PosBack = new UnityEngine.Vector3 (0f, 0f, 0f);
	private UnityEngine.Vector3 PosFront = new UnityEngine.Vector3 (60f, 180f, 0f);
	/// <summary>
	/// Screen position of the last touch in the lower-left region (left third, lower half).
	/// Steering angles are measured from it.
	/// </summary>
	public UnityEngine.Vector3 Tend;
	public UnityEngine.GameObject NGUIwheel;
	public UnityEngine.Camera UIcam;
	public float wheelAngleScaledToOne;
	/// <summary>
	/// Clamp for the wheel rotation in degrees. At 500, the wheel can turn more than a full circle
	/// each way.
	/// </summary>
	public float wheelAngleMax = 500f;
	/// <summary>
	/// Degrees per second at which a released wheel turns back toward zero.
	/// </summary>
	public float speedRotateBack = 1000f;
	private UnityEngine.GameObject GasButton;
	/// <summary>
	/// Original paddle height from Start. A pressed paddle shrinks to three quarters of it, so 120
	/// becomes 90.
	/// </summary>
	private int GasPaddleHeight;
	private UnityEngine.GameObject BrakeButton;
	private int BrakePaddleHeight;
	private UnityEngine.GameObject CamObject;
	/// <summary>
	/// Original size of the camera button. A press shrinks it to four fifths using integer
	/// division, so 100 becomes 80.
	/// </summary>
	private int CamHeight;
	private int CamWidth;
	/// <summary>
	/// True while the camera button plays its press animation. Once it is false, Update grows the
	/// button back to full size.
	/// </summary>
	private bool CamMovingCenter;
	/// <summary>
	/// Screen position of the wheel widget's center. It is computed once in Start, so later moves
	/// of the widget are not tracked.
	/// </summary>
	private UnityEngine.Vector3 wheelCenter = new UnityEngine.Vector3 (0f, 0f, 0f);
	/// <summary>
	/// Accumulated wheel rotation in degrees, used as the widget's Euler z angle and clamped to
	/// plus or minus wheelAngleMax.
	/// </summary>
	private float wheelAngle = 0f;
	/// <summary>
	/// Finger angle from the previous steering frame, so each frame adds only the change in angle.
	/// </summary>
	private float wheelOldAngle = 0f;
	private bool isReset;
	/// <summary>
	/// True when no finger held the wheel in the last frame. The next grip then seeds wheelOldAngle
	/// from the finger's current position.
	/// </summary>
	private bool NotOnWheel = true;
	/// <summary>
	/// IsBraking, IsGas and IsSteering are set by On_TouchDown and cleared at the end of each
	/// Update.
	/// </summary>
	private bool IsBraking = false;
	private bool IsGas = false;
	private bool IsSteering = false;
	public UnityEngine.AudioClip StarSound;
	public UnityEngine.AudioClip POPSound;
	public UnityEngine.AudioClip ClickSound;
	public UnityEngine.AudioClip SwitchGear;
	public UnityEngine.AudioClip SwitchGearCrack;
	public UnityEngine.AudioClip CarCrash;
	public UnityEngine.AudioClip BuySound;
	public UnityEngine.AudioClip TransitionSound;
	public UnityEngine.AudioClip FinishSound1;
	public UnityEngine.AudioClip FinishSound2;
	public UnityEngine.AudioClip FinishSound3;
	public UnityEngine.AudioSource TransitionSoundSource;
	public UnityEngine.AudioSource StarSoundSource;
	public UnityEngine.AudioSource POPSoundSource;
	public UnityEngine.AudioSource ClickSoundSource;
	public UnityEngine.AudioSource CarCrashSource;
	public UnityEngine.AudioSource BuySoundSource;
	public UnityEngine.AudioSource FinishSoundSource1;
	public UnityEngine.AudioSource FinishSoundSource2;
	public UnityEngine.AudioSource FinishSoundSource3;
	private UnityEngine.AudioSource SwitchGearSource;
	private UnityEngine.AudioSource SwitchGearCrackSource;

	/// <summary>
	/// Adds a new AudioSource to the main camera's object on each call and sets it up as a
	/// non-looping, one-shot player. Doppler is turned off so camera motion does not bend the
	/// pitch.
	/// </summary>
	private UnityEngine.AudioSource SetUpEngineAudioSource (UnityEngine.AudioClip clip, float vol = 0.5f)
	{
		
		UnityEngine.AudioSource source = UnityEngine.Camera.main.gameObject.AddComponent <UnityEngine.AudioSource> ();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.minDistance = 5f;
		source.dopplerLevel = 0f;
		return source;
	}

	/// <summary>
	/// Looks up the HUD objects by their scene names and creates one audio source per clip. It
	/// caches wheelCenter and the original sprite sizes that the Update animations clamp against.
	/// If any named object is missing, later member access on it fails.
	/// </summary>
	private void Start ()
	{    
		NGUIwheel = UnityEngine.GameObject.Find ("SteeringWheel");
		GearBoxO = UnityEngine.GameObject.Find ("GearSwitcher");
		
		
		TransitionSoundSource = SetUpEngineAudioSource (TransitionSound, 0.5f);
		BuySoundSource = SetUpEngineAudioSource (BuySound, 0.5f);
		ClickSoundSource = SetUpEngineAudioSource (ClickSound, 0.5f);
		POPSoundSource = SetUpEngineAudioSource (POPSound, 0.5f);
		StarSoundSource = SetUpEngineAudioSource (StarSound, 0.5f);
		SwitchGearSource = SetUpEngineAudioSource (SwitchGear, 0.5f);
		// The gear-crack sound is quieter than the others, at volume 0.1.
		SwitchGearCrackSource = SetUpEngineAudioSource (SwitchGearCrack, 0.1f);
		CarCrashSource = SetUpEngineAudioSource (CarCrash, 0.5f);
		FinishSoundSource1 = SetUpEngineAudioSource (FinishSound1, 0.5f);
		FinishSoundSource2 = SetUpEngineAudioSource (FinishSound2, 0.5f);
		FinishSoundSource3 = SetUpEngineAudioSource (FinishSound3, 0.5f);
		// Converts the wheel widget's world center to screen pixels through UIcam, so it is in the
		// same space as touch positions.
		wheelCenter = this.UIcam.WorldToScreenPoint (NGUIwheel.GetComponent<UIWidget> ().worldCenter);
		
		GasButton = UnityEngine.GameObject.Find ("gasbg");
		GasPaddleHeight = GasButton.GetComponent<UISprite> ().height;
		BrakeButton = UnityEngine.GameObject.Find ("brakebg");
		BrakePaddleHeight = BrakeButton.GetComponent<UISprite> ().height;
		CamObject = UnityEngine.GameObject.Find ("CamTop").transform.Find ("bg").gameObject;
		CamHeight = CamObject.GetComponent<UISprite> ().height;
		CamWidth = CamObject.GetComponent<UISprite> ().width;
		// Starts with no popup open, so the touch handlers act from the first frame.
		UnityEngine.PlayerPrefs.SetInt ("PopOpen", 0);
	}

	/// <summary>
	/// Toggles pause. When pausing, it stores the car's current rigidbody velocity in saves.CarVel
	/// before setting Pause and showing the menu. Update's Escape branch and On_TouchUp's
	/// PauseButton branch repeat this sequence, so keep all three in step.
	/// </summary>
	public void PauseGame ()
	{
		if (this.saves.Pause) {
			this.saves.Pause = false;
			UnityEngine.PlayerPrefs.SetInt ("PopOpen", 0);
			this.GetComponent<PauseMenuScript> ().enabled = false;
			this.PauseMenu.SetActive (false);
		} else {
			// The car to control is the TempCar of the MainCarScript on the object named "Car".
			this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
			this.saves.CarVel = this.TempCar.rigidbody.velocity;
			this.saves.Pause = true;
			UnityEngine.PlayerPrefs.SetInt ("PopOpen", 1);
			this.GetComponent<PauseMenuScript> ().enabled = true;
			this.PauseMenu.SetActive (true);
			
		}
	}

	/// <summary>
	/// Tolerance of 1.5 degrees. The angles are compared around the circle, so 359.5 is roughly
	/// equal to 0.
	/// </summary>
	private bool RoughlyEqual (float a, float b)
	{
		float c = 1.5f;
		return UnityEngine.Mathf.Abs (UnityEngine.Mathf.DeltaAngle (a, b)) < c;
	}

	/// <summary>
	/// Each frame runs in this order: the Escape key toggles pause, any active camera preset is
	/// advanced, the camera button animates, the paddles and throttle follow IsGas or IsBraking,
	/// the wheel follows the finger or springs back, and then the input flags are cleared.
	/// </summary>
	private void Update ()
	{
		if (UnityEngine.Input.GetKeyDown (UnityEngine.KeyCode.Escape)) {
			if (this.saves.Pause) {
				this.saves.Pause = false;
				UnityEngine.PlayerPrefs.SetInt ("PopOpen", 0);
				this.GetComponent<PauseMenuScript> ().enabled = false;
				this.PauseMenu.SetActive (false);
			} else {
				this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
				this.saves.CarVel = this.TempCar.rigidbody.velocity;
				this.saves.Pause = true;
				UnityEngine.PlayerPrefs.SetInt ("PopOpen", 1);
				this.GetComponent<PauseMenuScript> ().enabled = true;
				this.PauseMenu.SetActive (true);
				
			}
			// Escape plays the click sound whichever way the pause toggles.
			ClickSoundSource.PlayOneShot (ClickSound);
		}
		if (this.GotoTop) {
			
			// The car is fetched here because the arrival check below reads its reverse state.
			this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
			
			// LerpAngle takes the short way around the circle on each axis. For example, x at 0
			// heading to 54.5 moves by 8.175 on the first frame.
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosTop.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosTop.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosTop.z, this.CamSpeed));
			// The move finishes only when all three axes are within RoughlyEqual's tolerance.
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)) {
						
						this.GotoTop = false;
						// When reversing, the move continues to PosTop2, and orbit stays off until
						// that move finishes.
						if (this.TempCar.GetComponent<CarController> ().GoReverse) {
							this.GotoTopSide = true;
						} else {
							// The orbit script is found by its type name as a string and cast to
							// MonoBehaviour. Re-enabling it gives free camera control back once
							// the preset is reached.
							UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
							scriptP.enabled = true;
							
						}
					}
				}
			}
			
		}
		
		// Same easing and arrival check as GotoTop, toward PosTop2, followed by re-enabling orbit.
		if (this.GotoTopSide) {
			
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosTop2.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosTop2.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosTop2.z, this.CamSpeed));
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop2.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop2.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop2.z)) {
						
						this.GotoTopSide = false;
						
						UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
						scriptP.enabled = true;
					}
				}
			}
		}
		// The left, right, back and front presets repeat the same pattern, each toward its own Pos
		// vector.
		if (this.GotoLeft) {
			
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosLeft.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosLeft.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosLeft.z, this.CamSpeed));
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosLeft.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosLeft.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosLeft.z)) {
						
						this.GotoLeft = false;
						
						UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
						scriptP.enabled = true;
					}
				}
			}
		}
		if (this.GotoRight) {
			
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosRight.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosRight.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosRight.z, this.CamSpeed));
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosRight.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosRight.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosRight.z)) {
						
						this.GotoRight = false;
						
						UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
						scriptP.enabled = true;
					}
				}
			}
		}
		if (this.GotoBack) {
			
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosBack.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosBack.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosBack.z, this.CamSpeed));
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosBack.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosBack.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosBack.z)) {
						
						this.GotoBack = false;
						
						UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
						scriptP.enabled = true;
					}
				}
			}
		}
		if (this.GotoFront) {
			
			this.Cam.transform.localEulerAngles = new UnityEngine.Vector3 (UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.x, this.PosFront.x, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.y, this.PosFront.y, this.CamSpeed), UnityEngine.Mathf.LerpAngle (this.Cam.transform.localEulerAngles.z, this.PosFront.z, this.CamSpeed));
			if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosFront.x)) {
				if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosFront.y)) {
					if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosFront.z)) {
						
						this.GotoFront = false;
						
						UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
						scriptP.enabled = true;
					}
				}
			}
		}
		// Shrinks the camera button by 6 pixels per frame on each axis, down to four fifths of its
		// size. With a height of 100, the heights run 94, 88, 82 and then are clamped to 80. The
		// first axis to reach its floor ends the shrink.
		if (this.CamMovingCenter) {
			
			this.CamObject.GetComponent<UISprite> ().height -= 6;
			if (CamObject.GetComponent<UISprite> ().height < (CamHeight - CamHeight / 5)) {
				CamObject.GetComponent<UISprite> ().height = (CamHeight - CamHeight / 5);
				CamMovingCenter = false;
			}
			this.CamObject.GetComponent<UISprite> ().width -= 6;
			if (this.CamObject.GetComponent<UISprite> ().width < (CamWidth - CamWidth / 5)) {
				
				this.CamObject.GetComponent<UISprite> ().width = (CamWidth - CamWidth / 5);
				this.CamMovingCenter = false;
			}
		}
		// Once the shrink ends, this block runs in that same frame and then every idle frame. It
		// grows the button by 6 pixels per frame until it is back at its original size.
		if (!this.CamMovingCenter) {
			
			// A center pivot keeps the button centered while its size changes.
			this.CamObject.GetComponent<UISprite> ().pivot = UIWidget.Pivot.Center;
			this.CamObject.GetComponent<UISprite> ().height += 6;
			if (this.CamObject.GetComponent<UISprite> ().height > this.CamHeight) {
				this.CamObject.GetComponent<UISprite> ().height = this.CamHeight;
				
			}
			this.CamObject.GetComponent<UISprite> ().width += 6;
			if (this.CamObject.GetComponent<UISprite> ().width > this.CamWidth) {
				this.CamObject.GetComponent<UISprite> ().width = this.CamWidth;
			}
			
		}
		// Gas has priority: if both flags are set, only gas applies. The gas paddle shrinks to
		// three quarters and the brake paddle recovers.
		if (this.IsGas) {
			
			
			this.GasButton.GetComponent<UISprite> ().height -= 6;
			if (this.GasButton.GetComponent<UISprite> ().height < (this.GasPaddleHeight - this.GasPaddleHeight / 4)) {
				this.GasButton.GetComponent<UISprite> ().height = (this.GasPaddleHeight - this.GasPaddleHeight / 4);
			}
			this.BrakeButton.GetComponent<UISprite> ().height += 6;
			if (this.BrakeButton.GetComponent<UISprite> ().height > this.BrakePaddleHeight) {
				this.BrakeButton.GetComponent<UISprite> ().height = this.BrakePaddleHeight;
			}
			this.CarThrottle = 1;
		} else if (this.IsBraking) {
			
			// Brake mirrors gas: the throttle becomes -1 and the brake paddle is the one that
			// shrinks.
			this.CarThrottle = -1;
			this.GasButton.GetComponent<UISprite> ().height += 6;
			if (this.GasButton.GetComponent<UISprite> ().height > this.GasPaddleHeight) {
				this.GasButton.GetComponent<UISprite> ().height = this.GasPaddleHeight;
			}
			this.BrakeButton.GetComponent<UISprite> ().height -= 6;
			if (this.BrakeButton.GetComponent<UISprite> ().height < (this.BrakePaddleHeight - this.BrakePaddleHeight / 4)) {
				this.BrakeButton.GetComponent<UISprite> ().height = (this.BrakePaddleHeight - this.BrakePaddleHeight / 4);
			}
		} else {
			
			// With neither pressed, the throttle returns to 0 and both paddles grow back by 6
			// pixels per frame.
			this.CarThrottle = 0;
			this.GasButton.GetComponent<UISprite> ().height += 6;
			if (this.GasButton.GetComponent<UISprite> ().height > this.GasPaddleHeight) {
				this.GasButton.GetComponent<UISprite> ().height = this.GasPaddleHeight;
			}
			this.BrakeButton.GetComponent<UISprite> ().height += 6;
			if (this.BrakeButton.GetComponent<UISprite> ().height > this.BrakePaddleHeight) {
				this.BrakeButton.GetComponent<UISprite> ().height = this.BrakePaddleHeight;
			}
			
			
		}
		
		if (IsSteering) {
			
			// A new grip starts from the finger's own angle, so the wheel does not jump to it.
			if (NotOnWheel) {
				this.wheelOldAngle = UnityEngine.Vector2.Angle (UnityEngine.Vector2.up, this.Tend - this.wheelCenter);
			}
			NotOnWheel = false;
			
			// Updates wheelAngle from the finger's motion, then applies it to the widget and the
			// scaled output.
			this.doSteeringCalculations ();
			this.doSteeringWidgetRotation ();
			isReset = false;
			
			this.wheelOldAngle = UnityEngine.Vector2.Angle (UnityEngine.Vector2.up, this.Tend - this.wheelCenter);
		} else {
			
			// With no finger on the wheel, the next grip re-seeds its start angle, and the wheel
			// springs back toward zero meanwhile.
			NotOnWheel = true;
			this.resetWheel ();
		}                    
		
		
		// These flags are cleared so that a finger still on a control must be reported again by
		// On_TouchDown before the next Update.
		IsGas = false;
		IsBraking = false;
		IsSteering = false;
	}
	
	/// <summary>
	/// Subscribes the four touch handlers to EasyTouch's static events while the component is
	/// enabled.
	/// </summary>
	private void OnEnable ()
	{
		EasyTouch.On_SwipeEnd += this.On_SwipeEnd;
		EasyTouch.On_TouchStart += this.On_TouchStart;
		EasyTouch.On_TouchDown += this.On_TouchDown;
		EasyTouch.On_TouchUp += this.On_TouchUp;
	}
	
	/// <summary>
	/// Detaches the handlers added in OnEnable. OnDestroy repeats this as well.
	/// </summary>
	private void OnDisable ()
	{
		EasyTouch.On_SwipeEnd -= this.On_SwipeEnd;
		EasyTouch.On_TouchStart -= this.On_TouchStart;
		EasyTouch.On_TouchDown -= this.On_TouchDown;
		EasyTouch.On_TouchUp -= this.On_TouchUp;
	}
	
	/// <summary>
	/// Removing a handler that is no longer subscribed has no effect on a C# event, so repeating
	/// the removal after OnDisable changes nothing.
	/// </summary>
	private void OnDestroy ()
	{
		EasyTouch.On_SwipeEnd -= this.On_SwipeEnd;
		EasyTouch.On_TouchStart -= this.On_TouchStart;
		EasyTouch.On_TouchDown -= this.On_TouchDown;
		EasyTouch.On_TouchUp -= this.On_TouchUp;
	}
	
	
	/// <summary>
	/// Runs only while PopOpen is 0. It raycasts through the UI camera with Physics.Raycast, so the
	/// buttons need colliders, and identifies them by transform name. It records whether the touch
	/// began on the camera button or the gearbox for On_SwipeEnd.
	/// </summary>
	public void On_TouchStart (Gesture gesture)
	{
		
		if ((UnityEngine.PlayerPrefs.GetInt ("PopOpen") == 0)) {
			UnityEngine.Debug.Log ("Touch in " + gesture.position);
			UnityEngine.Camera uiCamera = UnityEngine.GameObject.Find ("UICamera").camera;
			UnityEngine.RaycastHit hit;
			UnityEngine.Ray ray = uiCamera.ScreenPointToRay (gesture.position);
			if (UnityEngine.Physics.Raycast (ray, out hit)) {
				if (hit.transform.name == "more_btn") {
					ClickSoundSource.PlayOneShot (ClickSound);
					this.saves.more_games_fun ();
				}
				if (hit.transform.name == "CamTop") {
					CamTouch = true;
				} else if (hit.transform.name == "GearBox") {
					GearTouch = true;
				}
			}
		}
	}
	
	/// <summary>
	/// On release over a UI collider, this handles the pause button and gearbox or camera-button
	/// taps. Whatever was hit and whatever the PopOpen state, it always finishes by clearing the
	/// touch-origin flags, the throttle and isSwiping.
	/// </summary>
	public void On_TouchUp (Gesture gesture)
	{
		if ((UnityEngine.PlayerPrefs.GetInt ("PopOpen") == 0)) {
			UnityEngine.Camera uiCamera = UnityEngine.GameObject.Find ("UICamera").camera;
			UnityEngine.RaycastHit hit;
			UnityEngine.Ray ray = uiCamera.ScreenPointToRay (gesture.position);
			if (UnityEngine.Physics.Raycast (ray, out hit)) {
				// A release away from the control the touch began on cancels that control's swipe
				// context.
				if (hit.transform.name != "CamTop") {
					CamTouch = false;
				}
				if (hit.transform.name != "GearBox") {
					GearTouch = false;
				}
				if (hit.transform.name == "PauseButton") {
					if (this.saves.Pause) {
						this.saves.Pause = false;
						UnityEngine.PlayerPrefs.SetInt ("PopOpen", 0);
						this.GetComponent<PauseMenuScript> ().enabled = false;
						this.PauseMenu.SetActive (false);
					} else {
						this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
						this.saves.CarVel = this.TempCar.rigidbody.velocity;
						this.saves.Pause = true;
						UnityEngine.PlayerPrefs.SetInt ("PopOpen", 1);
						this.GetComponent<PauseMenuScript> ().enabled = true;
						this.PauseMenu.SetActive (true);
						
					}
					ClickSoundSource.PlayOneShot (ClickSound);
				}
				// A tap counts only when isSwiping is not already set, for example by On_SwipeEnd
				// during the same touch.
				if (!isSwiping) {
					// A gearbox tap toggles GearMode. Going from 1 to 2 needs a speed strictly
					// between -0.9 and 0.9, and going to 1 needs a speed between -0.3 and 0.3. At
					// a speed of 0.5, the first shift succeeds and the second plays the crack
					// sound.
					if (hit.transform.name == "GearBox") {
						
						this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
						if (this.TempCar.GetComponent<CarController> ().GearMode == 1) {
							if (this.TempCar.GetComponent<CarController> ().CurrentSpeed < 0.9f && this.TempCar.GetComponent<CarController> ().CurrentSpeed > -0.9f) {
								isSwiping = true;
								this.TempCar.GetComponent<CarController> ().GearMode = 2;
								this.GearBoxO.GetComponent<UISprite> ().spriteName = "gearboxBack";
								// If the camera already sits at the top preset it stays there.
								// Otherwise it turns to the front view for GearMode 2, or to the
								// back view for GearMode 1 below.
								if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)))) {
									
								} else {
									this.GotoTop = false;
									this.GotoLeft = false;
									this.GotoRight = false;
									this.GotoBack = false;
									this.GotoFront = true;
								}

								SwitchGearSource.PlayOneShot (SwitchGear);
							} else {
								
								SwitchGearCrackSource.PlayOneShot (SwitchGearCrack);
							}
						} else {
							if (this.TempCar.GetComponent<CarController> ().CurrentSpeed < 0.3f && this.TempCar.GetComponent<CarController> ().CurrentSpeed > -0.3f) {
								isSwiping = true;
								this.TempCar.GetComponent<CarController> ().GearMode = 1;
								this.GearBoxO.GetComponent<UISprite> ().spriteName = "gearboxGo";
								if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)))) {
									
								} else {
									this.GotoTop = false;
									this.GotoLeft = false;
									this.GotoRight = false;
									this.GotoBack = true;
									this.GotoFront = false;
								}
								SwitchGearSource.PlayOneShot (SwitchGear);
							} else {
								
								SwitchGearCrackSource.PlayOneShot (SwitchGearCrack);
							}
						}
					}
					// A tap on the camera button while at the top preset goes to the back view and
					// disables orbit. From any other view it goes to the top view, which
					// re-enables orbit on arrival. Either way, the button plays its press
					// animation.
					if (hit.transform.name == "CamTop") {
											
						if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x)) {
							if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y)) {
								if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)) {
									this.GotoTop = false;
									this.GotoLeft = false;
									this.GotoRight = false;
									this.GotoBack = true;
									this.GotoFront = false;
									this.CamMovingCenter = true;
									UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
									scriptP.enabled = false;
								} else {
									this.GotoTop = true;
									this.GotoLeft = false;
									this.GotoRight = false;
									this.GotoBack = false;
									this.GotoFront = false;
									this.CamMovingCenter = true;
								}
							} else {
								this.GotoTop = true;
								this.GotoLeft = false;
								this.GotoRight = false;
								this.GotoBack = false;
								this.GotoFront = false;
								this.CamMovingCenter = true;
							}
						} else {
							this.GotoTop = true;
							this.GotoLeft = false;
							this.GotoRight = false;
							this.GotoBack = false;
							this.GotoFront = false;
							this.CamMovingCenter = true;
						}
						ClickSoundSource.PlayOneShot (ClickSound);
					}
				}
			}
		}
		// These resets run after every touch release, including while a popup is open.
		CamTouch = false;
		GearTouch = false;
		CarThrottle = 0;
		isSwiping = false;
	}
	/// <summary>
	/// Not gated by PopOpen. It is called for each held touch, and its flags are combined until
	/// Update clears them. Gas and brake exclude each other within a single call, while steering is
	/// set independently.
	/// </summary>
	public void On_TouchDown (Gesture gesture)
	{
		
		
		print ("ON TOUCH DOWN");
		
		// Only touches in the left third and lower half of the screen move the steering point.
		// Screen y grows upward, so this is the lower-left corner.
		if (gesture.position.x < UnityEngine.Screen.width / 3 && gesture.position.y < UnityEngine.Screen.height / 2) {
			Tend = gesture.position;
		}
		UnityEngine.Camera uiCamera = UnityEngine.GameObject.Find ("UICamera").camera;
		UnityEngine.RaycastHit hit;
		UnityEngine.Ray ray = uiCamera.ScreenPointToRay (gesture.position);
		
		if (UnityEngine.Physics.Raycast (ray, out hit)) {
			
			print ("RAY");
			if (hit.transform.name == "GasButton") {
				
				print ("IS GAS");
				
				IsGas = true;
				
			} else if (hit.transform.name == "BrakeButton") {
				
				IsBraking = true;
				
			}
			if (hit.transform.name == "SteeringWheel") {
				
				IsSteering = true;
			}
		}
	}
	/// <summary>
	/// Marks that the current touch has already caused a gear or camera action, which suppresses
	/// tap handling in On_TouchUp.
	/// </summary>
	bool isSwiping;
	/// <summary>
	/// Runs only while PopOpen is 0. A swipe that began on the camera button picks a preset by
	/// direction: up selects front, down back, left left and right right. Each of these plays the
	/// press animation, disables orbit, and advances the tutorial when step Tut_3 is showing. A
	/// swipe that began on the gearbox shifts gear with the same speed limits as a tap.
	/// </summary>
	public void On_SwipeEnd (Gesture gesture)
	{
		UnityEngine.Debug.Log ("Gesture: " + gesture.swipe);
		
		if ((UnityEngine.PlayerPrefs.GetInt ("PopOpen") == 0)) {
			if (CamTouch) {
				if (gesture.swipe == EasyTouch.SwipeType.Up) {
					isSwiping = true;
					this.GotoTop = false;
					this.GotoLeft = false;
					this.GotoRight = false;
					this.GotoBack = false;
					this.GotoFront = true;
					this.CamMovingCenter = true;
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
					ClickSoundSource.PlayOneShot (ClickSound);
					// The tutorial advances only while its third step is visible, so repeated
					// swipes do not skip steps.
					if (saves.Tutorial) {
						UnityEngine.GameObject TC = UnityEngine.GameObject.Find ("NGUI_Tutorial");
						if (TC.GetComponent<TutorialScript> ().Tut_3.activeSelf) {
							TC.GetComponent<TutorialScript> ().NextTutorial ();
						}
					}
				}
				if (gesture.swipe == EasyTouch.SwipeType.Down) {
					isSwiping = true;
					this.GotoTop = false;
					this.GotoLeft = false;
					this.GotoRight = false;
					this.GotoBack = true;
					this.GotoFront = false;
					this.CamMovingCenter = true;
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
					ClickSoundSource.PlayOneShot (ClickSound);
					if (saves.Tutorial) {
						UnityEngine.GameObject TC = UnityEngine.GameObject.Find ("NGUI_Tutorial");
						if (TC.GetComponent<TutorialScript> ().Tut_3.activeSelf) {
							TC.GetComponent<TutorialScript> ().NextTutorial ();
						}
					}
				}
				if (gesture.swipe == EasyTouch.SwipeType.Left) {
					isSwiping = true;
					this.GotoTop = false;
					this.GotoLeft = true;
					this.GotoRight = false;
					this.GotoBack = false;
					this.GotoFront = false;
					this.CamMovingCenter = true;
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
					ClickSoundSource.PlayOneShot (ClickSound);
					if (saves.Tutorial) {
						UnityEngine.GameObject TC = UnityEngine.GameObject.Find ("NGUI_Tutorial");
						if (TC.GetComponent<TutorialScript> ().Tut_3.activeSelf) {
							TC.GetComponent<TutorialScript> ().NextTutorial ();
						}
					}
				}
				if (gesture.swipe == EasyTouch.SwipeType.Right) {
					isSwiping = true;
					this.GotoTop = false;
					this.GotoLeft = false;
					this.GotoRight = true;
					this.GotoBack = false;
					this.GotoFront = false;
					this.CamMovingCenter = true;
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
					ClickSoundSource.PlayOneShot (ClickSound);
					if (saves.Tutorial) {
						UnityEngine.GameObject TC = UnityEngine.GameObject.Find ("NGUI_Tutorial");
						if (TC.GetComponent<TutorialScript> ().Tut_3.activeSelf) {
							TC.GetComponent<TutorialScript> ().NextTutorial ();
						}
					}
				}
			} else if (GearTouch) {
				// Up selects GearMode 2 when the speed is strictly between -0.9 and 0.9. Otherwise
				// the crack sound plays.
				if (gesture.swipe == EasyTouch.SwipeType.Up) {
					this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
					if (this.TempCar.GetComponent<CarController> ().CurrentSpeed < 0.9f && this.TempCar.GetComponent<CarController> ().CurrentSpeed > -0.9f) {
						isSwiping = true;
						this.TempCar.GetComponent<CarController> ().GearMode = 2;
						this.GearBoxO.GetComponent<UISprite> ().spriteName = "gearboxBack";
						if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)))) {
							
						} else {
							this.GotoTop = false;
							this.GotoLeft = false;
							this.GotoRight = false;
							this.GotoBack = false;
							this.GotoFront = true;
						}
						SwitchGearSource.PlayOneShot (SwitchGear);
					} else {
						SwitchGearCrackSource.PlayOneShot (SwitchGearCrack);
					}
					// Orbit is disabled whether or not the shift succeeded. If no Goto flag is
					// set, for example at the top preset, orbit stays off until a later preset
					// move finishes.
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
				}
				if (gesture.swipe == EasyTouch.SwipeType.Down) {
					this.TempCar = UnityEngine.GameObject.Find ("Car").GetComponent<MainCarScript> ().TempCar; 
					// Down selects GearMode 1 under the tighter limit of 0.3 either way.
					if (this.TempCar.GetComponent<CarController> ().CurrentSpeed < 0.3f && this.TempCar.GetComponent<CarController> ().CurrentSpeed > -0.3f) {
						isSwiping = true;
						this.TempCar.GetComponent<CarController> ().GearMode = 1;
						this.GearBoxO.GetComponent<UISprite> ().spriteName = "gearboxGo";
						if (this.RoughlyEqual (this.Cam.transform.localEulerAngles.x, this.PosTop.x) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.y, this.PosTop.y) && (this.RoughlyEqual (this.Cam.transform.localEulerAngles.z, this.PosTop.z)))) {
							
						} else {
							this.GotoTop = false;
							this.GotoLeft = false;
							this.GotoRight = false;
							this.GotoBack = true;
							this.GotoFront = false;
						}
						SwitchGearSource.PlayOneShot (SwitchGear);
						// A successful downshift advances the tutorial when its first step is
						// showing.
						if (saves.Tutorial) {
							UnityEngine.GameObject TC = UnityEngine.GameObject.Find ("NGUI_Tutorial");
							if (TC.GetComponent<TutorialScript> ().Tut_1.activeSelf) {
								TC.GetComponent<TutorialScript> ().NextTutorial ();
							}
						}
					} else {
						SwitchGearCrackSource.PlayOneShot (SwitchGearCrack);
					}
					UnityEngine.MonoBehaviour scriptP = UnityEngine.Camera.main.transform.parent.GetComponent ("TouchCameraOrbit") as UnityEngine.MonoBehaviour;
					scriptP.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Vector2.Angle returns an unsigned angle from 0 to 180 degrees from screen up. The side of
	/// the wheel center decides the sign instead. For a finger right of center moving from 30 to 40
	/// degrees (clockwise on screen), wheelAngle drops by 10, and left of center the change is
	/// added. Within 10 pixels of the center the angle is unstable, so no change is applied there,
	/// but the old angle is still updated.
	/// </summary>
	private void doSteeringCalculations ()
	{
		float currentFrameAngle = UnityEngine.Vector2.Angle (UnityEngine.Vector2.up, this.Tend - this.wheelCenter);
		
		if (UnityEngine.Vector2.Distance (new UnityEngine.Vector2 (this.Tend.x, this.Tend.y), new UnityEngine.Vector2 (this.wheelCenter.x, this.wheelCenter.y)) > 10) {          
			if (this.Tend.x > this.wheelCenter.x) {
				this.wheelAngle -= (currentFrameAngle - this.wheelOldAngle);
			} else {
				
				this.wheelAngle += (currentFrameAngle - this.wheelOldAngle);
			}
		}
		// Clamping keeps wheelAngle within plus or minus wheelAngleMax, so the scaled output stays
		// in the range -1 to 1.
		if (this.wheelAngle > this.wheelAngleMax) {
			this.wheelAngle = this.wheelAngleMax;
		} else if (this.wheelAngle < -this.wheelAngleMax) {
			this.wheelAngle = -this.wheelAngleMax;
		}
		
		this.wheelOldAngle = currentFrameAngle;
	}

	/// <summary>
	/// Rotates the widget about its z axis by wheelAngle and exposes the inverse scaled value. A
	/// wheelAngle of -250 with a maximum of 500 gives 0.5, so turning clockwise yields a positive
	/// output.
	/// </summary>
	private void doSteeringWidgetRotation ()
	{
		this.NGUIwheel.transform.rotation = UnityEngine.Quaternion.Euler (0, 0, this.wheelAngle);
		if (this.wheelAngle != 0) {
			this.wheelAngleScaledToOne = -this.wheelAngle / this.wheelAngleMax;
		} else {
			this.wheelAngleScaledToOne = 0;
		}
	}
	
	/// <summary>
	/// Moves wheelAngle toward zero by speedRotateBack times deltaTime, snapping to zero once a
	/// step would overshoot. At 1000 degrees per second and 60 frames per second, each step is
	/// about 16.7, so 100 degrees takes five steps and then a snap. The widget is refreshed before
	/// the step, so it shows the previous frame's angle.
	/// </summary>
	private void resetWheel ()
	{
		if (!UnityEngine.Mathf.Approximately (0, this.wheelAngle)) {
			this.doSteeringWidgetRotation ();
			float deltaAngle = this.speedRotateBack * UnityEngine.Time.deltaTime;
			if (UnityEngine.Mathf.Abs (deltaAngle) > (UnityEngine.Mathf.Abs (this.wheelAngle))) {
				this.wheelAngle = 0;
				return;
			}
			if (this.wheelAngle > 0) {
				this.wheelAngle -= deltaAngle;
			} else {
				
				this.wheelAngle += deltaAngle;
			}
		} else {
			this.wheelAngle = 0;
			this.wheelAngleScaledToOne = 0;            
			this.doSteeringWidgetRotation ();
			this.isReset = true;
			
		}
	}
	
	/// <summary>
	/// Zeroes the steering state without rotating the widget. The widget catches up the next time
	/// Update calls resetWheel or steers.
	/// </summary>
	public void reset ()
	{
		this.wheelAngleScaledToOne = 0;
		this.wheelAngle = 0;
		this.wheelOldAngle = 0;
		this.isReset = false;
		
	}
}
