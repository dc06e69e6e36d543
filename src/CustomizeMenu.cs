/*
 * Runs the car customization screen: it spawns the selected car from Resources, lets the player
 * step through cars, wheels, wheel colors, paint, decals, glass and the license plate, and charges
 * money to unlock items the player does not own. Update turns left clicks (by raycast on named UI
 * objects) and Escape into calls to StartChangingCar, the Change* methods, ChangeMenu, SetIcons
 * and the Unlock* methods, then eases the camera toward the view of the current section. After
 * each change, CheckCorrect sets CarCorrect only when every selected part is bought, and that flag
 * gates leaving the screen and opening the other sections. Icon slots, costs and bought flags are
 * matched by building field names from numbers and reading them by reflection, so those field
 * names and the digits at the end of texture names must stay in step.
 */
using UnityEngine;
using System.Collections;

public class CustomizeMenu : MonoBehaviour {
	/// <summary>
	/// Save object that holds money, the selected car, the license plate text and the Bought_Car_N
	/// flags read through reflection.
	/// </summary>
	public Save_score saves;
	/// <summary>
	/// One-based car index kept in 1–14 by StartChangingCar, and used to build "Cars/Car_N",
	/// "Bought_Car_N" and "Car_Cost_N".
	/// </summary>
	public int SelectedCar = 1;
	/// <summary>
	/// OriginalSelectedCar holds the last car CheckCorrect found bought; the back handlers restore
	/// it when the player backs out while looking at a locked car.
	/// </summary>
	[HideInInspector]
	public int OriginalSelectedCar = 1;
	public int SelectedWheels = 1;
	public int SelectedPaint = 1;
	public int SelectedDecals = 1;
	public int SelectedGlass = 1;
	public int SelectedWheelColor = 1;
	public int SelectedBody = 1;
	/// <summary>
	/// True only when the car and each selected part are bought; CheckCorrect is the only method
	/// here that sets it.
	/// </summary>
	public bool CarCorrect = false;
	//Cost
	public int Car_Cost_1 = 100;
	public int Car_Cost_2 = 100;
	public int Car_Cost_3 = 100;
	public int Car_Cost_4 = 100;
	public int Car_Cost_5 = 100;
	public int Car_Cost_6 = 100;
	public int Car_Cost_7 = 100;
	public int Car_Cost_8 = 100;
	public int Car_Cost_9 = 100;
	public int Car_Cost_10 = 100;
	public int Car_Cost_11 = 100;
	public int Car_Cost_12 = 100;
	public int Car_Cost_13 = 100;
	public int Car_Cost_14 = 100;
	/// <summary>
	/// Flat prices for one item of each part kind; each Unlock* method compares one of them against
	/// saves.Money before charging.
	/// </summary>
	public int PaintCost = 100;
	public int WheelCost = 100;
	public int GlassCost = 100;
	public int WheelColorCost = 100;
	public int DecalsCost = 100;
	public int LicensePlateCost = 100;
	public GameObject Lock;
	public GameObject Unlock;
	public GameObject DoneB;
	public GameObject NMM;  // not enough money
	public GameObject RGO;  // rate game offer
	public GameObject SpecialOffer;
	public GameObject LimitedOffer;
	/// <summary>
	/// Camera target flags; Update eases the camera toward the matching Pos* view while a flag is
	/// set and clears the flag once the camera is within one unit on every axis.
	/// </summary>
	public bool EditCar = true;
	public bool EditWheels = false;
	public bool EditPaint = false;
	public bool EditGlass = false;
	public bool EditLicensePlate = false;
	public GameObject PaintMenu;
	public GameObject DecalMenu;
	public GameObject WheelMenu;
	public GameObject WheelColorMenu;
	public GameObject CarMenu;
	public GameObject LicensePlateMenu;
	public GameObject GlassMenu;
	public GameObject SelectMenu;
	public GameObject IconHolder;
	/// <summary>
	/// These flags tell apart the two modes that share a panel: PaintMenu serves both paint and
	/// decals, and WheelMenu serves both wheels and wheel colors.
	/// </summary>
	public bool PaintMenuActive = false;
	public bool DecalMenuActive = false;
	public bool WheelMenuActive = false;
	public bool WheelColorMenuActive = false;

	public GameObject CustomCam;
	/// <summary>
	/// Fraction of the remaining gap covered each frame by Lerp and LerpAngle, so each frame
	/// removes 15% of what is left.
	/// </summary>
	private float CamSpeed = 0.15f;
	/// <summary>
	/// In each view, x, y and z are the local Euler angles of CustomCam and w is the local z of its
	/// "Main Camera" child.
	/// </summary>
	private Vector4 PosEditWheels = new Vector4(56,192,7,-4);
	private Vector4 PosEditPaint = new Vector4(68,169,352,-6);
	private Vector4 PosEditLicensePlate = new Vector4(34,245,31,-4.5f);
	private Vector4 PosEditGlass = new Vector4(66,221,26,-4);
	private Vector4 PosEditCar = new Vector4(61,219,25,-6);
	/// <summary>
	/// TempCar is the car spawned for preview; SearchCarParts destroys and replaces it each time
	/// the car changes.
	/// </summary>
	GameObject Cars;
	GameObject TempCar;
	GameObject LicensePlateFront;
	GameObject LicensePlateBack;
	public Texture2D APzero;
	public GameObject LicensePlateInput;
	public GameObject Icon_Unlock;
	public GameObject PlateUnlock;
	public GameObject PlateLock;
	public GameObject SelectedBody_1;
	public GameObject Icon_Left;
	public GameObject Icon_Right;
	/// <summary>
	/// Slots 1–6 show items of the current section and slots 7–12 show colors; the code finds them
	/// by the name "Icon_"+i, so these names must not change.
	/// </summary>
	public GameObject Icon_1;
	public GameObject Icon_2;
	public GameObject Icon_3;
	public GameObject Icon_4;
	public GameObject Icon_5;
	public GameObject Icon_6;
	public GameObject Icon_7;
	public GameObject Icon_8;
	public GameObject Icon_9;
	public GameObject Icon_10;
	public GameObject Icon_11;
	public GameObject Icon_12;
	/// <summary>
	/// Set when one of the color slots 7–12 was clicked last and cleared when one of the item slots
	/// 1–6 was; the Icon_Unlock handler uses it to choose what to buy.
	/// </summary>
	private bool PaintSelected;
    /// <summary>
    /// Icon textures are read by the names prefix+number, such as "btnwheel12", and each asset name
    /// has to end in that same number, because the code reads the number back from the texture
    /// name.
    /// </summary>
    public Texture2D btncar1;
	public Texture2D btncar2;
	public Texture2D btncar3;
	public Texture2D btncar4;
	public Texture2D btncar5;
	public Texture2D btncar6;
	public Texture2D btncar7;
	public Texture2D btncar8;
	public Texture2D btncar9;
	public Texture2D btncar10;
	public Texture2D btncar11;
	public Texture2D btncar12;
	public Texture2D btncar13;
	public Texture2D btncar14;
	public Texture2D btndecail1;
	public Texture2D btndecail2;
	public Texture2D btndecail3;
	public Texture2D btndecail4;
	public Texture2D btndecail5;
	public Texture2D btndecail6;
	public Texture2D btndecail7;
	public Texture2D btnglass1;
	public Texture2D btnglass2;
	public Texture2D btnglass3;
	public Texture2D btnglass4;
	public Texture2D btnglass5;
	public Texture2D btnglass6;
	public Texture2D btnglass7;
	public Texture2D btnglass8;
	public Texture2D btnglass9;
	public Texture2D btnglass10;
	public Texture2D btnpaint1;
	public Texture2D btnpaint2;
	public Texture2D btnpaint3;
	public Texture2D btnpaint4;
	public Texture2D btnpaint5;
	public Texture2D btnpaint6;
	public Texture2D btnpaint7;
	public Texture2D btnpaint8;
	public Texture2D btnpaint9;
	public Texture2D btnpaint10;
	public Texture2D btnwheel1;
	public Texture2D btnwheel2;
	public Texture2D btnwheel3;
	public Texture2D btnwheel4;
	public Texture2D btnwheel5;
	public Texture2D btnwheel6;
	public Texture2D btnwheel7;
	public Texture2D btnwheel8;
	public Texture2D btnwheel9;
	public Texture2D btnwheel10;
	public Texture2D btnwheel11;
	public Texture2D btnwheel12;
	public Texture2D btnwheel13;
	public Texture2D btnwheel14;
	GameObject CamChild;
	
	
	//Sounds
	public AudioClip ClickSound;
	public AudioClip BuySound;
	public AudioClip EditSound;
	public AudioClip PaintSound;
	public AudioClip TransitionSound;
	public AudioSource ClickSoundSource;
	public AudioSource EditSoundSource;
	public AudioSource PaintSoundSource;
	public AudioSource BuySoundSource;
	public AudioSource TransitionSoundSource;
	
	/// <summary>
	/// Adds a new AudioSource to the main camera for each call, so Start leaves five sources there;
	/// doppler is off and looping is off because the sounds are played with PlayOneShot.
	/// </summary>
	private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol=0.5f) {
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
		
	}
	
	/// <summary>
	/// Hides the buy button; ChangeCar calls it after spawning a new car so a price left from the
	/// last car is not shown.
	/// </summary>
	public void ResetVars(){Icon_Unlock.SetActive(false);}
	/// <summary>
	/// Runs once on load. The order matters: sound sources first because later code plays them,
	/// then the car must be spawned before ChangeMenu, since SetIcons and CheckIcons read TempCar's
	/// bought flags.
	/// </summary>
	void Start () {
		ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
		EditSoundSource = SetUpEngineAudioSource(EditSound, 0.5f);
		PaintSoundSource = SetUpEngineAudioSource(PaintSound, 0.5f);
		BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
		TransitionSoundSource = SetUpEngineAudioSource(TransitionSound, 0.5f);
		
		// The screen opens on the car the save object has selected.
		SelectedCar = saves.SelectedCar;
		
		//Make sure that the original values are correct
		saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
		
		// The screen opens on the saved car, and OriginalSelectedCar records it as the car to
		// fall back to.
		OriginalSelectedCar = SelectedCar;
		
		// Both prefs are reset to 0 each time this screen opens.
		PlayerPrefs.SetInt("PopOpen",0);
		PlayerPrefs.SetInt("ActivateFlashBack",0);
		// Writes back the same text that was just copied into saves, so the input field and saves
		// agree.
		LicensePlateInput.GetComponent<UIInput>().value = saves.LicensePlate;
		
		// SetCar spawns TempCar and runs CheckCorrect, which fills in CarCorrect and the Original*
		// values before any menu is drawn.
		SetCar();
		
		SetupMenus();
		
		ChangeMenu("SelectMenu");
		
		// The limited offer shows only while the stored "saletime" is later than the current Unix
		// time; buying it sets "saletime" to 0, so it stays hidden after that.
		LimitedOffer.SetActive(PlayerPrefs.GetInt("saletime") > sale.GetUnixTime());
		// AskForRating 2 is written by Rate_Yes and Rate_Never, so after either answer the rating
		// prompt is not shown again.
		RGO.SetActive(PlayerPrefs.GetInt("AskForRating") != 2);
		
		// The money label is looked up by name and refreshed the same way after every purchase.
		GameObject MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
	
	}
	/// <summary>
	/// Loads the "menu" scene through LoadScreen.
	/// </summary>
	public void BackToMain(){
		LoadScreen.LoadLevel("menu");
	}
	
	/// <summary>
	/// Each frame: handle Escape, handle one left click, mirror the plate text, then step the
	/// camera toward the current view.
	/// </summary>
	void Update () {
		// Escape works like BackButton, except that it sets no LoadSceneNumber. CheckCorrect runs
		// first so that CarCorrect matches the current selection before the branch picks an
		// action.
		if(Input.GetKeyDown(KeyCode.Escape)){
			ClickSoundSource.PlayOneShot(ClickSound);
			CheckCorrect();
			// Open popups are dismissed first, one per press, before the menu is changed; "Later"
			// is recorded as 0 so the rating prompt returns next time.
			if(RGO.activeSelf){
				RGO.SetActive(false);
				PlayerPrefs.SetInt("AskForRating",0);
			} else if(NMM.activeSelf){
				NMM.SetActive(false);
			} else if(CarCorrect){
				if(SelectMenu.activeSelf){
					TransitionSoundSource.PlayOneShot(TransitionSound);
					LoadScreen.LoadLevel("menu");
				} else {
					DecalMenuActive = false;
					WheelColorMenuActive = false;
					ChangeMenu("SelectMenu");
				}
			} else {
				//FInd out if the car is bought, wheels, paint, etc
				//Else return to original car!
				if((bool)(saves.GetType().GetField("Bought_Car_"+SelectedCar).GetValue(saves))){
					//Car is bought, so this could mean wheels, paint, etc.
					TempCar.GetComponent<CarUserControl>().BackToOriginal();
					// CheckCorrect and CheckIcons run again so the buy button and lock overlays
					// match the restored parts.
					CheckCorrect();
					CheckIcons();
				}
				else
				{
					//Might as well call our original back
					SelectedCar = OriginalSelectedCar;
					// The restored car is written to saves before ChangeCar respawns it.
					saves.SelectedCar = SelectedCar;
					saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
					ChangeCar();
					CheckCorrect();
					CheckIcons();
				}
			}
		}
		
		// create a raycast structure 
		Camera cam = GameObject.Find("UICamera").camera; 
		// The UI camera is found by name each frame, and the ray goes from it through the mouse
		// position; only the first collider hit is compared against the button names below.
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
 
		//On mouse click
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit)) { 
			Debug.Log(hit.transform.name);
			// Both branches open the Shop with LoadSceneNumber 6; with an unowned part selected,
			// the car's parts are first reset with BackToOriginal.
			if(hit.transform.name == "Shop_btn") {
				ClickSoundSource.PlayOneShot(ClickSound);
				CheckCorrect();
				if(CarCorrect){
					TransitionSoundSource.PlayOneShot(TransitionSound);	
					PlayerPrefs.SetInt("LoadSceneNumber",6);
					LoadScreen.LoadLevel("Shop");
				}else{
					TempCar.GetComponent<CarUserControl>().BackToOriginal();
					TransitionSoundSource.PlayOneShot(TransitionSound);	
					PlayerPrefs.SetInt("LoadSceneNumber",6);
					LoadScreen.LoadLevel("Shop");
				}
				
			}
			if(hit.transform.name == "more_btn") {
				ClickSoundSource.PlayOneShot(ClickSound);
				saves.more_games_fun();
			}
			// StartChangingCar wraps the index, so Previous on car 1 goes to car 14 and Next on
			// car 14 goes to car 1.
			if(hit.transform.name == "PreviousCar") {
				ClickSoundSource.PlayOneShot(ClickSound);
				StartChangingCar(SelectedCar - 1);
			}
			if(hit.transform.name == "NextCar") {
				ClickSoundSource.PlayOneShot(ClickSound);
				StartChangingCar(SelectedCar + 1);
			}
			// The arrow buttons for each part step from the value the car currently holds; each
			// Change* method wraps it into its own range.
			if(hit.transform.name == "PreviousWheel") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeWheel(TempCar.GetComponent<CarUserControl>().SelectedWheels - 1);
			}
			if(hit.transform.name == "NextWheel") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeWheel(TempCar.GetComponent<CarUserControl>().SelectedWheels + 1);
			}
			if(hit.transform.name == "NextPaint") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangePaint(TempCar.GetComponent<CarUserControl>().SelectedPaint + 1);
			}
			if(hit.transform.name == "PreviousPaint") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangePaint(TempCar.GetComponent<CarUserControl>().SelectedPaint - 1);
			}
			if(hit.transform.name == "NextDecal") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeDecal(TempCar.GetComponent<CarUserControl>().SelectedDecals + 1);
			}
			if(hit.transform.name == "PreviousDecal") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeDecal(TempCar.GetComponent<CarUserControl>().SelectedDecals - 1);
			}
			if(hit.transform.name == "NextWheelColor") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeWheelColor(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor + 1);
			}
			if(hit.transform.name == "PreviousWheelColor") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeWheelColor(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor - 1);
			}
			if(hit.transform.name == "PreviousGlass") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeGlass(TempCar.GetComponent<CarUserControl>().SelectedGlass - 1);
			}
			if(hit.transform.name == "NextGlass") {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeGlass(TempCar.GetComponent<CarUserControl>().SelectedGlass + 1);
			}
			
			// Going to level selection needs an owned car and parts and the select panel to be
			// open; otherwise the click only plays a sound.
			if(hit.transform.name == "SelectPlay") {
				ClickSoundSource.PlayOneShot(ClickSound);
				CheckCorrect();
				if(CarCorrect && SelectMenu.activeSelf){
					
					TransitionSoundSource.PlayOneShot(TransitionSound);	
					PlayerPrefs.SetInt("LoadSceneNumber",2);
					LoadScreen.LoadLevel("level_selection");
					
				}
			}
			// Same decision chain as the Escape key, but it also stores LoadSceneNumber 5 before
			// loading the menu.
			if(hit.transform.name == "BackButton") {
				ClickSoundSource.PlayOneShot(ClickSound);
				CheckCorrect();
				if(RGO.activeSelf){
					RGO.SetActive(false);
					PlayerPrefs.SetInt("AskForRating",0);
				} else if(NMM.activeSelf){
					NMM.SetActive(false);
				} else if(CarCorrect){
					if(SelectMenu.activeSelf){
						
						TransitionSoundSource.PlayOneShot(TransitionSound);	
						PlayerPrefs.SetInt("LoadSceneNumber",5);
						LoadScreen.LoadLevel("menu");
					} else {
						DecalMenuActive = false;
						WheelColorMenuActive = false;
						ChangeMenu("SelectMenu");
					}
				} else {
					//FInd out if the car is bought, wheels, paint, etc
					//Else return to original car!
					if((bool)(saves.GetType().GetField("Bought_Car_"+SelectedCar).GetValue(saves))){
						//Car is bought, so this could mean wheels, paint, etc.
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
						CheckCorrect();
						CheckIcons();
					}
					else
					{
						//Might as well call our original back
						SelectedCar = OriginalSelectedCar;
						saves.SelectedCar = SelectedCar;
						saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
						ChangeCar();
						CheckCorrect();
						CheckIcons();
					}
				}
			}
			
			// Done returns to the select panel only when everything selected is owned; with a
			// locked item selected, nothing changes.
			if(hit.transform.name == "DoneButton") {
				ClickSoundSource.PlayOneShot(ClickSound);
				CheckCorrect();
				if(CarCorrect){
					
					DecalMenuActive = false;
					WheelColorMenuActive = false;
					ChangeMenu("SelectMenu");
						
				}
			}
			// Chooses what to buy from the open panel and its mode flags. In the decal mode,
			// PaintSelected picks paint when a color slot was clicked last and a decal otherwise;
			// in the wheel mode, it picks the wheel color or the wheel in the same way.
			if(hit.transform.name == "Icon_Unlock") {
				if(PaintMenu.activeSelf && PaintMenuActive)
					UnlockPaint();
				if(PaintMenu.activeSelf && DecalMenuActive && !PaintSelected)
					UnlockDecal();
				if(PaintMenu.activeSelf && DecalMenuActive && PaintSelected)
					UnlockPaint();
				
				if(CarMenu.activeSelf)
					UnlockCar();
				
				if(WheelMenu.activeSelf && WheelMenuActive && !PaintSelected)
					UnlockWheel();
				if(WheelMenu.activeSelf && WheelMenuActive && PaintSelected)
					UnlockWheelColor();
				
				if(WheelMenu.activeSelf && WheelColorMenuActive)
					UnlockWheelColor();
				
					
				if(GlassMenu.activeSelf)
					UnlockGlass();
			}
			
			// The plate can only be bought while the rest of the selection is owned.
			if(hit.transform.name == "LicensePlateUnlock"  && CarCorrect){
				UnlockLicensePlate();
			}
			
			// Each section can only be opened while CarCorrect is true, so the player cannot move
			// on with a locked item still selected.
			if(hit.transform.name == "SelectCarMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("CarMenu");
			}
			if(hit.transform.name == "SelectGlassMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("GlassMenu");
			}
			if(hit.transform.name == "SelectLicensePlateMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("LicensePlateMenu");
			}
			if(hit.transform.name == "SelectPaintMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("PaintMenu");
			}
			if(hit.transform.name == "SelectWheelMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("WheelMenu");
			}
			if(hit.transform.name == "SelectDecalsMenu"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("DecalMenu");
			}
			
			// Sets body 1, the value UnlockPaint requires before it charges for paint.
			if(hit.transform.name == "SelectedBody_1"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				SelectedBody = 1;
				ChangeMenu("PaintMenu");
			}
			
			// The flags are set after ChangeMenu, which overwrites them inside its own WheelMenu
			// and WheelColorMenu branches.
			if(hit.transform.name == "SelectWheelB"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("WheelMenu");
				WheelMenuActive = true;
				WheelColorMenuActive = false;
			}
			
			if(hit.transform.name == "SelectWheelColorB"  && CarCorrect) {
				ClickSoundSource.PlayOneShot(ClickSound);
				ChangeMenu("WheelColorMenu");
				WheelColorMenuActive = true;
				WheelMenuActive = false;
			}
			
			// Icon_Left and Icon_Right scroll a different texture family depending on the open
			// panel and mode; each block below checks its own state before calling SetIcons.
			if(DecalMenuActive){
				if(hit.transform.name == "Icon_Left") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btndecail",-1,"btndecail");
				}
				if(hit.transform.name == "Icon_Right") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btndecail",1,"btndecail");
				}
			}
			
			// The color family is scrolled in the paint mode of PaintMenu and whenever the
			// wheel-color mode is on.
			if((!DecalMenuActive && PaintMenu.activeSelf) || WheelColorMenuActive) {
				if(hit.transform.name == "Icon_Left") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnpaint",-1,"btnpaint");
				}
				if(hit.transform.name == "Icon_Right") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnpaint",1,"btnpaint");
				}
			}
			
			if(WheelMenu.activeSelf && !WheelColorMenuActive) {
				if(hit.transform.name == "Icon_Left") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnwheel",-1,"btnwheel");
				}
				if(hit.transform.name == "Icon_Right") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnwheel",1,"btnwheel");
				}
			}
			if(GlassMenu.activeSelf) {
				if(hit.transform.name == "Icon_Left") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnglass",-1,"btnglass");
				}
				if(hit.transform.name == "Icon_Right") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btnglass",1,"btnglass");
				}
			}
			
			if(CarMenu.activeSelf) {
				if(hit.transform.name == "Icon_Left") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btncar",-1,"btncar");
				}
				if(hit.transform.name == "Icon_Right") {
					ClickSoundSource.PlayOneShot(ClickSound);
					SetIcons("btncar",1,"btncar");
				}
			}
			//Pain/Decal/WheelColor colors, only colors
			if(hit.transform.name == "Icon_7" || hit.transform.name == "Icon_8" || hit.transform.name == "Icon_9"
				 || hit.transform.name == "Icon_10" || hit.transform.name == "Icon_11" || hit.transform.name == "Icon_12") {
				// A color slot was clicked; the number at the end of its texture name is the paint
				// or wheel color index.
				PaintSelected = true;
				//And change the paint!
				int Temp;
				// Reads the last two characters as a number and falls back to the last one;
				// "btnpaint10" gives 10, while "btnpaint7" fails on "t7" and gives 7. A name that
				// does not end in a digit makes int.Parse throw.
				if(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
					&& int.TryParse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
					Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
				}else {
					Temp = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
						Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
				}
				
				// If the current selection is not fully owned, BackToOriginal runs on the car
				// before the new color is applied.
				if(PaintMenu.activeSelf && DecalMenuActive){
					
					CheckCorrect();
					if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					PaintSoundSource.PlayOneShot(PaintSound);
					
					ChangePaint(Temp);
				}else if(WheelMenu.activeSelf && WheelMenuActive){
					
					CheckCorrect();
					if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					PaintSoundSource.PlayOneShot(PaintSound);
					
					ChangeWheelColor(Temp);
				}
			}
			
			
			
			
			//Icons
			if(hit.transform.name == "Icon_1" || hit.transform.name == "Icon_2" || hit.transform.name == "Icon_3"
				 || hit.transform.name == "Icon_4" || hit.transform.name == "Icon_5" || hit.transform.name == "Icon_6") {
				// An item slot was clicked; its number is read from the texture name in the same
				// way as for the color slots, then sent to the method for the open panel.
				PaintSelected = false;
				//And change the paint!
				int Temp;
				if(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
					&& int.TryParse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
					Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
				}else {
					Temp = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
						Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
				}
				
				// The first matching branch wins, so in PaintMenu the paint mode comes before the
				// decal mode, and the car panel comes before the wheel and glass panels.
				if(PaintMenu.activeSelf && PaintMenuActive){
					
					CheckCorrect();
					if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					PaintSoundSource.PlayOneShot(PaintSound);
					
					ChangePaint(Temp);
				}else if(PaintMenu.activeSelf && DecalMenuActive){
					
					CheckCorrect();
					if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					PaintSoundSource.PlayOneShot(PaintSound);
					
					ChangeDecal(Temp);
				} else if(CarMenu.activeSelf){
					EditSoundSource.PlayOneShot(EditSound);
					StartChangingCar(Temp);
				} else if(WheelMenu.activeSelf && WheelMenuActive){
					
					CheckCorrect();
						if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					EditSoundSource.PlayOneShot(EditSound);
					ChangeWheel(Temp);
				}else if(WheelMenu.activeSelf && WheelColorMenuActive){
					
					CheckCorrect();
						if(!CarCorrect){
						TempCar.GetComponent<CarUserControl>().BackToOriginal();
					}
					
					PaintSoundSource.PlayOneShot(PaintSound);
					
					ChangeWheelColor(Temp);
				} else if(GlassMenu.activeSelf){
					EditSoundSource.PlayOneShot(EditSound);
					ChangeGlass(Temp);
				}
			}
			
			
			// Buying the offer stores 100000 in "salecoins" and starts the in-app purchase of
			// pack_9; the money label is refreshed right away and the popup is closed.
			if(SpecialOffer.activeSelf){
				if(hit.transform.name == "OfferBG"){
                    BuySoundSource.PlayOneShot(BuySound);
                    PlayerPrefs.SetInt("salecoins", 100000);
                    Unibiller.initiatePurchase("pack_9", string.Empty);
					GameObject MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
					SpecialOffer.SetActive(false);
				}
				if(hit.transform.name == "OfferQuit"){
					SpecialOffer.SetActive(false);
				}

			}
            // Works like the special offer but buys pack_10, and also sets "saletime" to 0 so
            // Start no longer shows this offer.
            if(LimitedOffer.activeSelf){
                if(hit.transform.name == "LimitedBG"){
                    BuySoundSource.PlayOneShot(BuySound);
                    PlayerPrefs.SetInt("salecoins", 100000);
                    Unibiller.initiatePurchase("pack_10", string.Empty);
                    PlayerPrefs.SetInt("saletime", 0);
                    GameObject MoneyLabel = GameObject.Find("MoneyLabel");
                    MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
                    LimitedOffer.SetActive(false);
                }
                if(hit.transform.name == "LimitedQuit"){
                    LimitedOffer.SetActive(false);
                }

            }
			
			//Wowwie question time
			if(RGO.activeSelf){
				// Answers to the rating prompt: 2 stops the prompt for good, and 0 lets Start show
				// it again on the next visit.
				if(hit.transform.name == "Rate_Yes"){
					ClickSoundSource.PlayOneShot(ClickSound);
					PlayerPrefs.SetInt("AskForRating",2);
                    Application.OpenURL("market://details?id=com.example.app");
					RGO.SetActive(false);
				}
				if(hit.transform.name == "Rate_Later"){
					ClickSoundSource.PlayOneShot(ClickSound);
					PlayerPrefs.SetInt("AskForRating",0);
					RGO.SetActive(false);
				}
				if(hit.transform.name == "Rate_Never"){
					ClickSoundSource.PlayOneShot(ClickSound);
					PlayerPrefs.SetInt("AskForRating",2);
					RGO.SetActive(false);
				}

			}
			// In the not-enough-money popup, Yes resets the car's parts and goes to the Shop; No
			// only closes the popup.
			if(NMM.activeSelf){
				if(hit.transform.name == "Money_No"){
					ClickSoundSource.PlayOneShot(ClickSound);
					NMM.SetActive(false);
				}
				if(hit.transform.name == "Money_Yes"){
					ClickSoundSource.PlayOneShot(ClickSound);
					TempCar.GetComponent<CarUserControl>().BackToOriginal();
					TransitionSoundSource.PlayOneShot(TransitionSound);
					LoadScreen.LoadLevel("Shop");
				}
			}
		}
		
		// While the plate panel is open, both plate meshes copy the input text each frame, so
		// typing shows on the car at once.
		if(LicensePlateMenu.activeSelf){
			LicensePlateFront.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
			LicensePlateBack.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
		}
		
		// Only the first flag in the order Car, Paint, Wheels, Glass, LicensePlate keeps running,
		// because each block clears the flags below it; a later block in the same frame then finds
		// its flag already false.
		if(EditCar) {
		CamChild = CustomCam.transform.Find("Main Camera").gameObject;
		EditWheels = false;
		EditPaint = false;
		EditLicensePlate = false;
		EditGlass = false;
			// LerpAngle takes the short way around, so moving z from the car view (25) to the
			// paint view (352) turns through 0 by 33 degrees, not 327; with 15% per frame the gap
			// of 33 drops below 1 after 22 frames.
			CustomCam.transform.localEulerAngles=new Vector3( Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditCar.x, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditCar.y, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditCar.z, CamSpeed)); 
			CamChild.transform.localPosition=new Vector3(0, 0, 
				Mathf.Lerp(CamChild.transform.localPosition.z, PosEditCar.w, CamSpeed));
				
			// The view counts as reached only when all three angles and the zoom are each within
			// one unit; until then the flag stays set and the easing goes on.
			if(RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditCar.x)) {
				if(RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditCar.y)) {
					if(RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditCar.z)) {
						if(RoughlyEqual(CamChild.transform.localPosition.z, PosEditCar.w)) {
							EditCar = false;
						}
					}
				}
			}
		}
		
		
		// Same easing toward the paint view, from 61,219,25 zoom -6 to 68,169,352 zoom -6.
		if(EditPaint) {
		CamChild = CustomCam.transform.Find("Main Camera").gameObject;
		EditWheels = false;
		EditLicensePlate = false;
		EditGlass = false;
		EditCar = false;
			CustomCam.transform.localEulerAngles=new Vector3( Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditPaint.x, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditPaint.y, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditPaint.z, CamSpeed)); 
			CamChild.transform.localPosition=new Vector3(0, 0, 
				Mathf.Lerp(CamChild.transform.localPosition.z, PosEditPaint.w, CamSpeed));
				
			if(RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditPaint.x)) {
				if(RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditPaint.y)) {
					if(RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditPaint.z)) {
						if(RoughlyEqual(CamChild.transform.localPosition.z, PosEditPaint.w)) {
							EditPaint = false;
						}
					}
				}
			}
		}
		// Same easing toward the wheel view, which has the closest zoom of the five at -4.
		if(EditWheels) {
		CamChild = CustomCam.transform.Find("Main Camera").gameObject;
		EditPaint = false;
		EditLicensePlate = false;
		EditGlass = false;
		EditCar = false;
			CustomCam.transform.localEulerAngles=new Vector3( Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditWheels.x, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditWheels.y, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditWheels.z, CamSpeed)); 
			CamChild.transform.localPosition=new Vector3(0, 0, 
				Mathf.Lerp(CamChild.transform.localPosition.z, PosEditWheels.w, CamSpeed));
				
			if(RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditWheels.x)) {
				if(RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditWheels.y)) {
					if(RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditWheels.z)) {
						if(RoughlyEqual(CamChild.transform.localPosition.z, PosEditWheels.w)) {
							EditWheels = false;
						}
					}
				}
			}
		}
		if(EditGlass) {
			CamChild = CustomCam.transform.Find("Main Camera").gameObject;
			EditWheels = false;
			EditPaint = false;
			EditLicensePlate = false;
			EditCar = false;
			CustomCam.transform.localEulerAngles=new Vector3( Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditGlass.x, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditGlass.y, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditGlass.z, CamSpeed)); 
			CamChild.transform.localPosition=new Vector3(0, 0, 
				Mathf.Lerp(CamChild.transform.localPosition.z, PosEditGlass.w, CamSpeed));
				
			if(RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditGlass.x)) {
				if(RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditGlass.y)) {
					if(RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditGlass.z)) {
						if(RoughlyEqual(CamChild.transform.localPosition.z, PosEditGlass.w)) {
							EditGlass = false;
						}
					}
				}
			}
		}
		if(EditLicensePlate) {
			CamChild = CustomCam.transform.Find("Main Camera").gameObject;
			EditWheels = false;
			EditPaint = false;
			EditGlass = false;
			EditCar = false;
			CustomCam.transform.localEulerAngles=new Vector3( Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y, CamSpeed),
				Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z, CamSpeed)); 
			CamChild.transform.localPosition=new Vector3(0, 0, 
				Mathf.Lerp(CamChild.transform.localPosition.z, PosEditLicensePlate.w, CamSpeed));
				
			if(RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x)) {
				if(RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y)) {
					if(RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z)) {
						if(RoughlyEqual(CamChild.transform.localPosition.z, PosEditLicensePlate.w)) {
							EditLicensePlate = false;
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Hides every panel and the icon holder and puts btncar1–btncar6 back on slots 1–6. ChangeMenu
	/// depends on this reset, because SetIcons with direction 0 reads the numbers 1–6 back from
	/// these textures.
	/// </summary>
	public void SetupMenus(){
		IconHolder.SetActive(false);
		PaintMenu.SetActive(false);
		WheelMenu.SetActive(false);
		LicensePlateMenu.SetActive(false);
		GlassMenu.SetActive(false);
		CarMenu.SetActive(false);
		SelectMenu.SetActive(false);
		// With empty strings this call does not pass SetIcons's prefix check; the loop below sets
		// the slot textures.
		SetIcons("",0,"",true);
		for(int i = 1; i <= 6; i++){
			GameObject Icon = (GameObject)GetType().GetField("Icon_"+i).GetValue(this);
			Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar"+i).GetValue(this);
		}
	}
	
	/// <summary>
	/// Opens one section. Because SetupMenus runs first, only the named panel ends up active, and
	/// an unknown name leaves just the icon holder and Done button showing. The two shared panels
	/// are told apart by the Active flags set here.
	/// </summary>
	public void ChangeMenu(string Name){
		SetupMenus();
		IconHolder.SetActive(true);
		DoneB.SetActive(true);
		
		// Color slots 7–12 are hidden by default and shown again only for PaintMenu and WheelMenu.
		Icon_7.SetActive(false);
		Icon_8.SetActive(false);
		Icon_9.SetActive(false);
		Icon_10.SetActive(false);
		Icon_11.SetActive(false);
		Icon_12.SetActive(false);
		
		// Default arrow and holder positions for the layout that uses only slots 1–6; the paint
		// and wheel branches move them to fit the twelve slots.
		Icon_Left.transform.localPosition = new Vector3(0,0.68f,-0.31f);
		Icon_Right.transform.localPosition = new Vector3(0,-0.9f,-0.31f);
		IconHolder.transform.localPosition = new Vector3(-123,IconHolder.transform.position.y,IconHolder.transform.position.z);
		// Opening paint starts in decal mode with the camera on the paint view. SetIcons with
		// direction 0 turns slot textures btncar1–6 into btndecail1–6, since it keeps the number
		// and changes only the prefix.
		if(Name == "PaintMenu")
		{
			PaintMenu.SetActive(true);
			PaintMenuActive = false;
			DecalMenuActive = true;
			EditPaint = true;
			SelectedBody_1.SetActive(true);
			SelectedBody = 1;
			Icon_7.SetActive(true);
			Icon_8.SetActive(true);
			Icon_9.SetActive(true);
			Icon_10.SetActive(true);
			Icon_11.SetActive(true);
			Icon_12.SetActive(true);
			Icon_Left.transform.localPosition = new Vector3(0.3f,0.68f,-0.31f);
			Icon_Right.transform.localPosition = new Vector3(0.3f,-0.9f,-0.31f);
			IconHolder.transform.localPosition = new Vector3(-230,IconHolder.transform.position.y,IconHolder.transform.position.z);
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
			SetIcons("btndecail",0,"btndecail");
		}
		// Uses the same PaintMenu panel in decal mode, but without the paint camera or the color
		// slots.
		if(Name == "DecalMenu")
		{
			PaintMenuActive = false;
			DecalMenuActive = true;
			PaintMenu.SetActive(true);
			
			SetIcons("btndecail",0,"btndecail");
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
		}
		// Wheel mode with the color slots shown; slots 1–6 become btnwheel1–6, and slots 7–12 are
		// reloaded as btnpaint textures by SetIcons.
		if(Name == "WheelMenu")
		{
			WheelMenuActive = true;
			WheelColorMenuActive = false;
			WheelMenu.SetActive(true);
			EditWheels = true;
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
			Icon_7.SetActive(true);
			Icon_8.SetActive(true);
			Icon_9.SetActive(true);
			Icon_10.SetActive(true);
			Icon_11.SetActive(true);
			Icon_12.SetActive(true);
			Icon_Left.transform.localPosition = new Vector3(0.3f,0.68f,-0.31f);
			Icon_Right.transform.localPosition = new Vector3(0.3f,-0.9f,-0.31f);
			IconHolder.transform.localPosition = new Vector3(-230,IconHolder.transform.position.y,IconHolder.transform.position.z);
			SetIcons("btnwheel",0,"btnwheel");
		}
		// Wheel-color mode shares the WheelMenu panel and the wheel camera, and shows the paint
		// textures in slots 1–6.
		if(Name == "WheelColorMenu")
		{
			WheelMenuActive = false;
			WheelColorMenuActive = true;
			WheelMenu.SetActive(true);
			EditWheels = true;
			SetIcons("btnpaint",0,"btnpaint");
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
		}
		// The plate panel has no icon strip; the lock or unlock button and the input field follow
		// saves.CustomLicensePlate.
		if(Name == "LicensePlateMenu")
		{
			LicensePlateMenu.SetActive(true);
			EditLicensePlate = true;
			if(!saves.CustomLicensePlate){
				
				PlateUnlock.SetActive(false);
				PlateLock.SetActive(true);
				LicensePlateInput.GetComponent<UIInput>().enabled = false;
			} else {
				PlateUnlock.SetActive(true);
				PlateLock.SetActive(false);
				LicensePlateInput.GetComponent<UIInput>().enabled = true;
			}
			Icon_Left.SetActive(false);
			Icon_Right.SetActive(false);
			IconHolder.SetActive(false);
		}
		if(Name == "GlassMenu")
		{
			GlassMenu.SetActive(true);
			EditGlass = true;
			SetIcons("btnglass",0,"btnglass");
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
		}
		if(Name == "CarMenu")
		{
			CarMenu.SetActive(true);
			EditCar = true;
			SetIcons("btncar",0,"btncar");
			Icon_Left.SetActive(true);
			Icon_Right.SetActive(true);
		}
		// The select panel hides the Done button and the icons and points the camera back at the
		// whole car.
		if(Name == "SelectMenu")
		{
			DoneB.SetActive(false);
			IconHolder.SetActive(false);
			SelectMenu.SetActive(true);
			EditCar = true;
		}
	}
	
	
	/// <summary>
	/// Scrolls the icon strip. For slots 1–6, the number is read from each texture name, dir (-1, 0
	/// or 1) is added, and the texture from the field adi+number is loaded. All slots move together
	/// because the only stop is on slot 1. For example, car slots showing 3–8 become 2–7 on dir -1.
	/// </summary>
	public void SetIcons(string men,int dir,string adi,bool Reset = false) {
		Debug.Log("Setting icons!");
		int IconSelectedItem = 0;
		int Temp = 0;
		// Work is done only for one of the five known prefixes, or for a reset with a non-empty
		// adi.
		if(men == "btnpaint" || men == "btndecail" || men == "btnwheel" || men == "btnglass" || men == "btncar" ||
			(Reset && adi != string.Empty && adi != " ")) {
			for(int i = 1; i < 7; i++){
				GameObject Icon = (GameObject)GetType().GetField("Icon_"+i).GetValue(this);
				// A reset puts btncar1–btncar6 back, the same as the loop in SetupMenus.
				if(Reset){
					Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar"+i).GetValue(this);
				}else{
					// Same two-digit then one-digit read as for clicked icons: "btncar12" gives 12
					// and "btnglass3" gives 3.
					if(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
						&& int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
						Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
						
						IconSelectedItem = Temp;
					}else {
						IconSelectedItem = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
							Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
					}
					// Scrolling forward stops once slot 1 already shows 9 for cars and wheels, 2
					// for decals and 5 for everything else. With six consecutive slots, the
					// visible range is then at most 9–14, 2–7 or 5–10.
					if(dir == 1){
						if(CarMenu.activeSelf){
							Debug.Log(adi+""+(IconSelectedItem+dir));
							//First check for 1, since this can never increase
									//Else just do it like normal...
							if(i == 1 && IconSelectedItem >= 9){
								break;
							}
							
							Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi+""+(IconSelectedItem+dir)).GetValue(this);
						} else if(WheelMenu.activeSelf && WheelMenuActive) {
							
							if(i == 1 && IconSelectedItem >= 9){
								break;
							}
							
							Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi+""+(IconSelectedItem+dir)).GetValue(this);
						} else {
							
							if(men == "btndecail" && i == 1 && IconSelectedItem >= 2){
								break;
							}
							if(i == 1 && IconSelectedItem >= 5){
								break;
							}
							
							Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi+""+(IconSelectedItem+dir)).GetValue(this);
						}
					}else if(dir == -1){
						// Backward scrolling stops once slot 1 shows item 1, so the strip never
						// asks for a field numbered 0.
						if(i == 1 && IconSelectedItem <= 1){
							break;
						}
						Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi+""+(IconSelectedItem+dir)).GetValue(this);
					}else {
						// Direction 0 keeps the number but uses men as the prefix; ChangeMenu
						// relies on this to turn the reset car textures into the first six of
						// another family.
						Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(men+""+IconSelectedItem).GetValue(this);
					}
				}
				// Runs after each slot is changed, so lock overlays follow the new textures.
				CheckIcons();
			}
			
			//Also change the paint icons that are there
			//These are paints/wheelcolors,
			if(PaintMenu.activeSelf || WheelMenu.activeSelf){
				// Color slots 7–12 always use btnpaint textures, whatever men is, and scroll in
				// step with slots 1–6 on the same click.
				for(int i = 7; i < 13; i++){
					GameObject Icon = (GameObject)GetType().GetField("Icon_"+i).GetValue(this);
				
					if(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
						&& int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
						Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
						
						IconSelectedItem = Temp;
					}else {
						IconSelectedItem = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
							Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
					}
					// The forward stop at 5 on slot 7 keeps the six colors within 5–10, matching
					// btnpaint1–btnpaint10.
					if(dir == 1){
						//First check for 1, since this can never increase
						if(i == 7 && IconSelectedItem >= 5){
							break;
						}
						//Else just do it like normal...
						Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btnpaint"+(IconSelectedItem+dir)).GetValue(this);
					}else if(dir == -1){
						//First check for 1, since this can never decrease
						if(i == 7 && IconSelectedItem <= 1){
							break;
						}
						//Else just do it like normal...
						Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btnpaint"+(IconSelectedItem+dir)).GetValue(this);
					}else {
						Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btnpaint"+IconSelectedItem).GetValue(this);
					}
					CheckIcons();
				}
			}
		}
	}
	
	/// <summary>
	/// Charges LicensePlateCost and marks the plate unlocked in saves for the current car, then
	/// saves, refreshes the money label and runs the achievement check. When money is short, the
	/// not-enough-money popup is shown instead.
	/// </summary>
	public void UnlockLicensePlate() {
		if(saves.Money >= LicensePlateCost){
			
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			// The item number is 1, and the selected car is passed as the last argument.
			saves.UnlockItem("LicensePlate",1,SelectedCar);
			saves.DecreaseMoney(LicensePlateCost);
			saves.save_on_android();
			PlateUnlock.SetActive(false);
			LicensePlateInput.GetComponent<UIInput>().enabled = true;
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			
			PlateUnlock.SetActive(false);
			// Opening the plate panel again re-reads saves.CustomLicensePlate to choose between
			// PlateLock and PlateUnlock and to enable the input field.
			ChangeMenu("LicensePlateMenu");
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
        } else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	/// <summary>
	/// Reads the price from the field "Car_Cost_"+SelectedCar, so car 7 costs Car_Cost_7. The same
	/// field is read again when charging. A successful buy also shows the special offer popup.
	/// </summary>
	public void UnlockCar() {
		if(saves.Money >= (int)GetType().GetField("Car_Cost_"+SelectedCar).GetValue(this)){
            SpecialOffer.SetActive(true);
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			saves.UnlockItem("Car", SelectedCar,SelectedCar);
			// The money is taken only after UnlockItem, and save_on_android runs after both so the
			// saved state includes both changes.
			saves.DecreaseMoney((int)GetType().GetField("Car_Cost_"+SelectedCar).GetValue(this));
			saves.save_on_android();
			Icon_Unlock.SetActive(false);
			CheckIcons();
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			// The analytics event sends the name of the spawned car's Body object.
			Analytics.gua.sendEventHit("Boughtcar", TempCar.GetComponent<CarUserControl>().Body.name);
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	/// <summary>
	/// Buys the car's current SelectedPaint. The sound plays and FirstSpend is set whenever money
	/// is enough, but the charge and unlock happen only when body 1 is selected.
	/// </summary>
	public void UnlockPaint() {
		if(saves.Money >= PaintCost){
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			if(SelectedBody == 1){
				TempCar.GetComponent<CarUserControl>().UnlockItem("Paint", TempCar.GetComponent<CarUserControl>().SelectedPaint);
				saves.DecreaseMoney(PaintCost);
				saves.save_on_android();
				Icon_Unlock.SetActive(false);
				CheckIcons();
				CheckCorrect();
				GameObject MoneyLabel = GameObject.Find("MoneyLabel");
				MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			}
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	
	/// <summary>
	/// Buys the current SelectedGlass on the spawned car, following the same steps as the other
	/// Unlock* methods: check price, unlock, charge, save, refresh icons and label, then the
	/// achievement check.
	/// </summary>
	public void UnlockGlass() {
		if(saves.Money >= GlassCost){
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			TempCar.GetComponent<CarUserControl>().UnlockItem("Glass", TempCar.GetComponent<CarUserControl>().SelectedGlass);
			saves.DecreaseMoney(GlassCost);
			saves.save_on_android();
			Icon_Unlock.SetActive(false);
			CheckIcons();
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	/// <summary>
	/// Buys the current SelectedDecals at DecalsCost, following the same steps as UnlockGlass.
	/// </summary>
	public void UnlockDecal() {
		if(saves.Money >= DecalsCost){
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			TempCar.GetComponent<CarUserControl>().UnlockItem("Decal", TempCar.GetComponent<CarUserControl>().SelectedDecals);
			saves.DecreaseMoney(DecalsCost);
			saves.save_on_android();
			Icon_Unlock.SetActive(false);
			CheckIcons();
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	
	/// <summary>
	/// Buys the current SelectedWheels at WheelCost, following the same steps as UnlockGlass.
	/// </summary>
	public void UnlockWheel() {
		if(saves.Money >= WheelCost){
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			TempCar.GetComponent<CarUserControl>().UnlockItem("Wheel", TempCar.GetComponent<CarUserControl>().SelectedWheels);
			saves.DecreaseMoney(WheelCost);
			saves.save_on_android();
			Icon_Unlock.SetActive(false);
			CheckIcons();
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	
	/// <summary>
	/// Buys the current SelectedWheelsColor at WheelColorCost; the item kind passed is
	/// "WheelsColor".
	/// </summary>
	public void UnlockWheelColor() {
		if(saves.Money >= WheelColorCost){
			if(!saves.FirstSpend){
				saves.FirstSpend = true;
			}
			BuySoundSource.PlayOneShot(BuySound);
			TempCar.GetComponent<CarUserControl>().UnlockItem("WheelsColor", TempCar.GetComponent<CarUserControl>().SelectedWheelsColor);
			saves.DecreaseMoney(WheelColorCost);
			saves.save_on_android();
			Icon_Unlock.SetActive(false);
			CheckIcons();
			CheckCorrect();
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			
			GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
			GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();
		} else {
			//Make an alertwindow to:
			NMM.SetActive(true);
		}
	}
	/// <summary>
	/// Respawns the car for SelectedCar and then computes CarCorrect; CheckCorrect needs TempCar to
	/// exist, so the spawn comes first.
	/// </summary>
	public void SetCar(){
		Icon_Unlock.SetActive(false);
		SearchCarParts();
		CheckCorrect();
		
	}
	
	/// <summary>
	/// Builds the preview car and finds the two plate text meshes that Update writes to.
	/// </summary>
	public void SearchCarParts() {	
		
		// The old preview is destroyed first so that only one car stays in the scene.
		if(TempCar != null) {
			Destroy(TempCar);
		}
		
		// Loads the prefab "Cars/Car_N" from Resources, so a prefab must exist for every index
		// 1–14.
		TempCar = (GameObject)Instantiate(Resources.Load("Cars/Car_"+SelectedCar,typeof(GameObject)));
		//Collect license plate stuff
		
		LicensePlateFront = TempCar.transform.FindChild("LicensePlateFront").transform.FindChild("TXT").gameObject;
		LicensePlateBack = TempCar.transform.FindChild("LicensePlateBack").transform.FindChild("TXT").gameObject;
		
		TempCar.SetActive(true);
		// If the plate panel is open when the car changes, the input field is enabled again to
		// match saves.CustomLicensePlate.
		if(LicensePlateMenu.activeSelf){
			if(saves.CustomLicensePlate){
				PlateUnlock.SetActive(false);
				LicensePlateInput.GetComponent<UIInput>().enabled = true;
			} else {
				LicensePlateInput.GetComponent<UIInput>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Wraps the index into 1–14 (0 becomes 14 and 15 becomes 1), stores it and the plate text in
	/// saves, respawns the car, then refreshes CarCorrect and the lock overlays.
	/// </summary>
	public void StartChangingCar(int num){
		SelectedCar = num;
		if(SelectedCar > 14){
			SelectedCar = 1;
		}
		if(SelectedCar < 1){
			SelectedCar = 14;
		}
		saves.SelectedCar = SelectedCar;
		saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
		
		ChangeCar();
		CheckCorrect();
		CheckIcons();
	
	}
	
	/// <summary>
	/// Wraps wheels into 1–14 (15 becomes 1, 0 becomes 14) and then checks the Bought_Wheels_N flag
	/// on the car to show the price or hide the buy button.
	/// </summary>
	public void ChangeWheel(int num) {
		TempCar.GetComponent<CarUserControl>().SelectedWheels = num;
		
		if(TempCar.GetComponent<CarUserControl>().SelectedWheels > 14){
			TempCar.GetComponent<CarUserControl>().SelectedWheels = 1;
		}
		if(TempCar.GetComponent<CarUserControl>().SelectedWheels < 1){
			TempCar.GetComponent<CarUserControl>().SelectedWheels = 14;
		}
		// The field name is built from the wrapped value, so the car needs Bought_Wheels_1 to
		// Bought_Wheels_14.
		if(!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_"+TempCar.GetComponent<CarUserControl>().SelectedWheels).GetValue(TempCar.GetComponent<CarUserControl>())){
			Icon_Unlock.SetActive(true);
			Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = WheelCost.ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		// The car's look is updated before CheckCorrect, which may show the buy button again and,
		// for an unowned car, replace this price with the car price.
		TempCar.GetComponent<CarUserControl>().SetCarCustomization();
		
		CheckCorrect();
		CheckIcons();
	}
	
	/// <summary>
	/// Wraps paint into 1–10, so ChangePaint(11) gives 1 and ChangePaint(0) gives 10, and shows
	/// PaintCost when Bought_Paint_N is false.
	/// </summary>
	public void ChangePaint(int num) {
		int Max = 10;
		// SelectedPaint is wrapped to 1–10 before the lock check.
		TempCar.GetComponent<CarUserControl>().SelectedPaint = num;
		if(TempCar.GetComponent<CarUserControl>().SelectedPaint > Max){
			TempCar.GetComponent<CarUserControl>().SelectedPaint = 1;
		}
		if(TempCar.GetComponent<CarUserControl>().SelectedPaint < 1){
			TempCar.GetComponent<CarUserControl>().SelectedPaint = Max;
		}
		if(!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+TempCar.GetComponent<CarUserControl>().SelectedPaint).GetValue(TempCar.GetComponent<CarUserControl>())){
			Icon_Unlock.SetActive(true);
			Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = PaintCost.ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		TempCar.GetComponent<CarUserControl>().SetCarCustomization();
		CheckCorrect();
		CheckIcons();
	}
	
	/// <summary>
	/// Wraps the wheel color into 1–10 and reads Bought_WheelsColor_N to decide whether to show
	/// WheelColorCost.
	/// </summary>
	public void ChangeWheelColor(int num) {
		int Max = 10;
		TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = num;
		if(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor > Max){
			TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = 1;
		}
		if(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor < 1){
			TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = Max;
		}
		if(!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_"+TempCar.GetComponent<CarUserControl>().SelectedWheelsColor).GetValue(TempCar.GetComponent<CarUserControl>())){
			Icon_Unlock.SetActive(true);
			Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = WheelColorCost.ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		TempCar.GetComponent<CarUserControl>().SetCarCustomization();
		CheckCorrect();
		CheckIcons();
	}
	
	/// <summary>
	/// Wraps glass into 1–10 and reads Bought_Glass_N to decide whether to show GlassCost.
	/// </summary>
	public void ChangeGlass(int num) {
		int Max = 10;
		TempCar.GetComponent<CarUserControl>().SelectedGlass = num;
		if(TempCar.GetComponent<CarUserControl>().SelectedGlass > Max){
			TempCar.GetComponent<CarUserControl>().SelectedGlass = 1;
		}
		if(TempCar.GetComponent<CarUserControl>().SelectedGlass < 1){
			TempCar.GetComponent<CarUserControl>().SelectedGlass = Max;
		}
		if(!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_"+TempCar.GetComponent<CarUserControl>().SelectedGlass).GetValue(TempCar.GetComponent<CarUserControl>())){
			Icon_Unlock.SetActive(true);
			Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = GlassCost.ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		TempCar.GetComponent<CarUserControl>().SetCarCustomization();
		CheckCorrect();
		CheckIcons();
	}
	
	/// <summary>
	/// Decals have only 7 choices, so 8 wraps to 1 and 0 wraps to 7; Bought_Decals_N decides
	/// whether DecalsCost is shown.
	/// </summary>
	public void ChangeDecal(int num) {
		int Max = 7;
		TempCar.GetComponent<CarUserControl>().SelectedDecals = num;
		Debug.Log(num);
		Debug.Log(Max);
		if(TempCar.GetComponent<CarUserControl>().SelectedDecals > Max){
			TempCar.GetComponent<CarUserControl>().SelectedDecals = 1;
		}
		if(TempCar.GetComponent<CarUserControl>().SelectedDecals < 1){
			TempCar.GetComponent<CarUserControl>().SelectedDecals = Max;
		}
		if(!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_"+TempCar.GetComponent<CarUserControl>().SelectedDecals).GetValue(TempCar.GetComponent<CarUserControl>())){
			Icon_Unlock.SetActive(true);
			Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = DecalsCost.ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		TempCar.GetComponent<CarUserControl>().SetCarCustomization();
		CheckCorrect();
		CheckIcons();
	}
	
	/// <summary>
	/// Respawns the preview for SelectedCar, hides the buy button and saves the car and plate text,
	/// but does not run CheckCorrect; the callers run it next.
	/// </summary>
	public void ChangeCar() {
		SearchCarParts();
		ResetVars();
		saves.SelectedCar = SelectedCar;
		saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
	}
	
	/// <summary>
	/// Sets each slot's "Locked" overlay from the bought flag of the item its texture number stands
	/// for, choosing the flag family from the open panel and mode.
	/// </summary>
	public void CheckIcons() {
		int IconSelectedItem = 0;
		int Temp = 0;
		// Color slots 7–12 are checked against Bought_Paint_N in PaintMenu and against
		// Bought_WheelsColor_N in WheelMenu.
		for(int i = 7; i < 13; i++){
			GameObject Icon = (GameObject)GetType().GetField("Icon_"+i).GetValue(this);
		
			if(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
				&& int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
				Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
				
				IconSelectedItem = Temp;
			}else {
				IconSelectedItem = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
					Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
			}
			
			if(PaintMenu.activeSelf) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(WheelMenu.activeSelf) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			}
		}
			
		// Item slots 1–6 follow the same order of cases as the click handler: paint, decals, car,
		// wheels, wheel color, then glass.
		for(int i = 1; i < 7; i++){
			GameObject Icon = (GameObject)GetType().GetField("Icon_"+i).GetValue(this);
			
			if(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1 
				&& int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
				Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2),out Temp)){
				
				IconSelectedItem = Temp;
			}else {
				IconSelectedItem = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.
					Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
			}
			// When no case matches, such as on the select panel, the overlays are left as they
			// were.
			if(PaintMenu.activeSelf && PaintMenuActive) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(PaintMenu.activeSelf && DecalMenuActive) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(CarMenu.activeSelf) {
				if((bool)(saves.GetType().GetField("Bought_Car_"+IconSelectedItem).GetValue(saves))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(WheelMenu.activeSelf && WheelMenuActive) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(WheelMenu.activeSelf && WheelColorMenuActive) {
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			} else if(GlassMenu.activeSelf){
				if((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_"+IconSelectedItem).GetValue(TempCar.GetComponent<CarUserControl>()))){
					Icon.transform.Find("Locked").gameObject.SetActive(false);
				} else {
					Icon.transform.Find("Locked").gameObject.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Reads six bought flags by reflection for the current car and parts, records each owned value
	/// as the one to return to, and sets CarCorrect only if all six are owned.
	/// </summary>
	public void CheckCorrect() {
		// Car ownership is read from saves; each part's ownership is read from the spawned car's
		// CarUserControl.
		bool Car = (bool)saves.GetType().GetField("Bought_Car_"+SelectedCar).GetValue(saves);
		bool Wheel = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_"+TempCar.GetComponent<CarUserControl>().SelectedWheels).GetValue(TempCar.GetComponent<CarUserControl>());
		bool Paint = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+TempCar.GetComponent<CarUserControl>().SelectedPaint).GetValue(TempCar.GetComponent<CarUserControl>());
		bool WheelM = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_"+TempCar.GetComponent<CarUserControl>().SelectedWheelsColor).GetValue(TempCar.GetComponent<CarUserControl>());
		bool Glass = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_"+TempCar.GetComponent<CarUserControl>().SelectedGlass).GetValue(TempCar.GetComponent<CarUserControl>());
		bool Decal = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_"+TempCar.GetComponent<CarUserControl>().SelectedDecals).GetValue(TempCar.GetComponent<CarUserControl>());
		
		// Both plate flags are always true, so the plate never makes the selection count as
		// incomplete.
		bool LicensePlate = true;
		bool LicensePlateMenu_2 = true;
		
		Debug.Log(Car+" | "+Wheel+" | "+Paint+" | "+WheelM+" | "+Glass+" | "+Decal+" | "+LicensePlate+" | "+LicensePlateMenu_2);
		//Incase something does not let me, save the original position
		if(Car)
			OriginalSelectedCar = SelectedCar;
		// Only owned values are recorded, so each Original* field keeps the last owned wheel,
		// paint, color, glass or decal.
		if(Wheel)
			TempCar.GetComponent<CarUserControl>().OriginalSelectedWheels = TempCar.GetComponent<CarUserControl>().SelectedWheels;
		
		if(Paint)
			TempCar.GetComponent<CarUserControl>().OriginalSelectedPaint = TempCar.GetComponent<CarUserControl>().SelectedPaint;
		if(WheelM)
			TempCar.GetComponent<CarUserControl>().OriginalSelectedWheelsColor = TempCar.GetComponent<CarUserControl>().SelectedWheelsColor;
		
		if(Glass) 
			TempCar.GetComponent<CarUserControl>().OriginalSelectedGlass = TempCar.GetComponent<CarUserControl>().SelectedGlass;
		
		if(Decal)
			TempCar.GetComponent<CarUserControl>().OriginalSelectedDecals = TempCar.GetComponent<CarUserControl>().SelectedDecals;
		
		// For example, an owned car with paint 3 not bought sets CarCorrect to false and keeps the
		// buy button visible.
		if(Car && Wheel && Paint && WheelM && Glass && Decal && LicensePlate && LicensePlateMenu_2){
			CarCorrect = true;
		} else {
			CarCorrect = false;
		}
		// The price label is rewritten only when the car itself is not owned; otherwise it keeps
		// the part price set by the last Change* call.
		if(!CarCorrect){
			Icon_Unlock.SetActive(true);
			if(!Car)
				Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = ((int)GetType().GetField("Car_Cost_"+SelectedCar).GetValue(this)).ToString();
		}else {
			Icon_Unlock.SetActive(false);
		}
		// Keeps the plate input usable only after the custom plate is unlocked in saves.
		if(LicensePlateMenu.activeSelf){
			if(!saves.CustomLicensePlate){
				LicensePlateInput.GetComponent<UIInput>().enabled = false;
			} else {
				LicensePlateInput.GetComponent<UIInput>().enabled = true;
			}
			
		}
	}
	
	/// <summary>
	/// True when the two values differ by less than 1; for example, 352.5 and 352 match, but 353
	/// and 352 do not.
	/// </summary>
	private bool RoughlyEqual(float a, float b) {
		float range =  1f;
		return Mathf.Abs(a - b) < range;
	}
	
	/// <summary>
	/// Coroutine that loads a scene additively and logs once the async load has finished.
	/// </summary>
	private IEnumerator LoadingLevel(string Name) {
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
		yield return async;
		Debug.Log("Loading complete");
	}
	
}
