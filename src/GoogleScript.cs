/*
 * Connects game progress to Play Games: one persistent instance starts the service, copies
 * leaderboard and achievement id strings from the Main component on GAME_SETTINGS, and then sends
 * scores and unlocks achievements. Each frame, Update takes one-shot request flags (TryLoginNow,
 * TryLogoutNow, SendScore) and left-clicks that a ray from the UI camera maps to named buttons.
 * SendScoresNow and UnlockAchievementNow find an id by building a field name from a number and
 * reading it by reflection, so SetAllCodes must have filled the LB_ and ACH_ fields first.
 * CheckAchievements reads the counters in Save_score and requests every achievement whose
 * threshold is met.
 */
using UnityEngine;

public class GoogleScript : MonoBehaviour
{
	
	/// <summary>
	/// Source of game_mode, PlayArea, current_score and every counter tested below. Update and
	/// CheckAchievements read it without a null test, so it must be assigned before they run.
	/// </summary>
	public Save_score	saves;
	/// <summary>
	/// Holds the selected car instance found in CustomizeMenu by name: SelectedCar 3 gives
	/// "Car_3(Clone)".
	/// </summary>
	GameObject			TempCar;
	
	/// <summary>
	/// Request flag for a score submit. Update clears it only after the LoginGooglePlus preference
	/// is 1, so a request made before login waits until that preference is set.
	/// </summary>
	public bool			SendScore;
	public bool			UnlockAchievement;
	public int			ACH_Unlock_ID;
	
	/// <summary>
	/// Both flags are cleared before they are acted on, so each time one is set it is handled once,
	/// on the next Update.
	/// </summary>
	public bool			TryLoginNow;
	public bool			TryLogoutNow;
	
	/// <summary>
	/// Used for the click raycast. Update looks it up again when it is null, for example after a
	/// scene load has destroyed it.
	/// </summary>
	Camera UICam;
	/// <summary>
	/// The first instance to run Awake. It is static, so it outlives scene loads and lets later
	/// copies recognise that they are duplicates.
	/// </summary>
	static GoogleScript Kept;
	GameObject GameSettings;
	
   	/// <summary>
   	/// Start replaces the source with a new one added to the main camera, so a source assigned in
   	/// the inspector is not used.
   	/// </summary>
   	public AudioClip AchievementUnlocked;
 	public AudioSource AchievementUnlockedSource;
	
	/// <summary>
	/// Leaderboard ids for each play area. SendScoresNow finds them by the name "LB_" plus
	/// PlayArea, so the LB_n naming must stay as it is. SetAllCodes overwrites these fields, which
	/// is why they are hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public string LB_1					= "";
	[HideInInspector]
	public string LB_2					= "";
	[HideInInspector]
	public string LB_3					= "";
	[HideInInspector]
	public string LB_4					= "";
	[HideInInspector]
	public string LB_5					= "";
	[HideInInspector]
	public string LB_6					= "";
	[HideInInspector]
	public string LB_7					= "";
	[HideInInspector]
	public string LB_8					= "";
	[HideInInspector]
	public string LB_9					= "";
	[HideInInspector]
	public string LB_10					= "";
	[HideInInspector]
	public string LB_11					= "";
	[HideInInspector]
	public string LB_12					= "";
	[HideInInspector]
	public string LB_13					= "";
	[HideInInspector]
	public string LB_14					= "";
	[HideInInspector]
	public string LB_15					= "";
	[HideInInspector]
	public string LB_16					= "";
	[HideInInspector]
	public string LB_17					= "";
	[HideInInspector]
	public string LB_18					= "";
	[HideInInspector]
	public string LB_19					= "";
	[HideInInspector]
	public string LB_20					= "";
	
	/// <summary>
	/// Achievement ids, looked up by the name "ACH_" plus a number in UnlockAchievementNow. The
	/// numbers used in CheckAchievements depend on this naming.
	/// </summary>
	[HideInInspector]
	public string ACH_1					= "";
	[HideInInspector]
	public string ACH_2					= "";
	[HideInInspector]
	public string ACH_3					= "";
	[HideInInspector]
	public string ACH_4					= "";
	[HideInInspector]
	public string ACH_5					= "";
	[HideInInspector]
	public string ACH_6					= "";
	[HideInInspector]
	public string ACH_7					= "";
	[HideInInspector]
	public string ACH_8					= "";
	[HideInInspector]
	public string ACH_9					= "";
	[HideInInspector]
	public string ACH_10					= "";
	[HideInInspector]
	public string ACH_11					= "";
	[HideInInspector]
	public string ACH_12					= "";
	[HideInInspector]
	public string ACH_13					= "";
	[HideInInspector]
	public string ACH_14					= "";
	[HideInInspector]
	public string ACH_15					= "";
	[HideInInspector]
	public string ACH_16					= "";
	[HideInInspector]
	public string ACH_17					= "";
	[HideInInspector]
	public string ACH_18					= "";
	[HideInInspector]
	public string ACH_19					= "";
	[HideInInspector]
	public string ACH_20					= "";
	[HideInInspector]
	public string ACH_21					= "";
	[HideInInspector]
	public string ACH_22					= "";
	[HideInInspector]
	public string ACH_23					= "";
	[HideInInspector]
	public string ACH_24					= "";
	[HideInInspector]
	public string ACH_25					= "";
	[HideInInspector]
	public string ACH_26					= "";
	[HideInInspector]
	public string ACH_27					= "";
	[HideInInspector]
	public string ACH_28					= "";
	[HideInInspector]
	public string ACH_29					= "";
	[HideInInspector]
	public string ACH_30					= "";
	[HideInInspector]
	public string ACH_31					= "";
	[HideInInspector]
	public string ACH_32					= "";
	[HideInInspector]
	public string ACH_33					= "";
	[HideInInspector]
	public string ACH_34					= "";
	[HideInInspector]
	public string ACH_35					= "";
	[HideInInspector]
	public string ACH_36					= "";
	[HideInInspector]
	public string ACH_37					= "";
	[HideInInspector]
	public string ACH_38					= "";
	[HideInInspector]
	public string ACH_39					= "";
	[HideInInspector]
	public string ACH_40					= "";
	[HideInInspector]
	public string ACH_41					= "";
	[HideInInspector]
	public string ACH_42					= "";
	[HideInInspector]
	public string ACH_43					= "";
	[HideInInspector]
	public string ACH_44					= "";
	[HideInInspector]
	public string ACH_45					= "";
	[HideInInspector]
	public string ACH_46					= "";
	
	//===============================================================//
	AudioSource SetUpEngineAudioSource (AudioClip clip, float vol = 0.5f)
	{
	    // create the new audio source component on the game object and set up its properties
	    AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
	    source.clip = clip;
	    source.volume = vol;
	    // With loop off, the clip plays once per trigger. The source sits on the main camera's
	    // GameObject, not on this persistent object, so it lasts only as long as that camera.
	    source.loop = false;
	 
	    source.minDistance = 5f;
	    source.dopplerLevel = 0f;
	 
	    return source;
	}

	//===============================================================//
	void Start () {
		// GameSettings has to be found before SetAllCodes, because SetAllCodes reads the Main
		// component from it.
		AchievementUnlockedSource	= SetUpEngineAudioSource(AchievementUnlocked, 0.5f);
		GameSettings				= GameObject.Find("GAME_SETTINGS");
		UICam						= GameObject.Find("UICamera").camera;
		SetAllCodes();
		
		// Start leaves the player signed out. Signing in happens later through TryLoginNow, the
		// buttons or the score path.
		if(PlayGameServices.isSignedIn()){
			PlayGameServices.signOut();
		}
	}
		
	//===============================================================//
	void Awake () {
		// Only the first manager survives, so a copy brought in by a later scene destroys itself.
		// It stops here, disabled, so it neither inits the service again nor signs out in Start.
		if(Kept == null) Kept = this;
		if(Kept != this){
			enabled = false;
			Destroy(gameObject);
			return;
		}
		// Keeps this object across scene loads, so the service is initialised only once and its
		// state stays in one place.
		DontDestroyOnLoad(transform.gameObject);
		
        PlayGameServices.enableDebugLog( true );
        PlayGameServices.init( "YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true );
	}

	//===============================================================//
	void Update () {
		// Sets LoginGooglePlus to 1 as soon as sign-in starts. That preference gates both
		// CheckAchievements and the score block below.
		if(TryLoginNow){
			TryLoginNow = false;
			if(!PlayGameServices.isSignedIn()){
				PlayGameServices.authenticate();
				PlayerPrefs.SetInt("LoginGooglePlus",1);
				CheckAchievements();
			}
		}
		
		if(TryLogoutNow){
			TryLogoutNow = false;
			if(PlayGameServices.isSignedIn()){
				PlayGameServices.signOut();
			}
		}
		
		// The lookup has no null test, so the scene must contain an object named "UICamera"
		// whenever this one is null.
		if(UICam == null){
			UICam = GameObject.Find("UICamera").camera;
		}
		
		
		// The ray is built every frame but cast only on the frame the left button is pressed, and
		// it reaches at most 1000 units.
		Ray ray = UICam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
		
        if (Input.GetMouseButtonDown(0))
        {
			if(Physics.Raycast(ray, out hit, 1000f)) 
			{
				Debug.Log(hit.transform.name);
				
				// Buttons are told apart by transform name. ach_btn and But_Achvs behave the same:
				// they show achievements when signed in, and otherwise start sign-in and run the
				// achievement check.
				if (hit.transform.name == "ach_btn"){
					if(PlayGameServices.isSignedIn()){
						PlayGameServices.showAchievements();
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						CheckAchievements();
					}
				}
				
				if (hit.transform.name == "But_Achvs"){
					if(PlayGameServices.isSignedIn()){
						PlayGameServices.showAchievements();
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						CheckAchievements();
					}
				}
				
				// Send works only in the "high" game mode. When signed in it just sets SendScore,
				// and the score block at the end of this same Update sends it.
				if (hit.transform.name == "Send_btn" && (saves.game_mode == "high")){
					if(PlayGameServices.isSignedIn()){
						SendScore = true;
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						CheckAchievements();
					}
				}
				
				// But_Scores and Menu_Highscore_Button both open the leaderboards, or start
				// sign-in when signed out.
				if (hit.transform.name == "But_Scores"){
					if(PlayGameServices.isSignedIn()){
						PlayGameServices.showLeaderboards();
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						CheckAchievements();
					}
				}
				
				if (hit.transform.name == "Menu_Highscore_Button"){
					if(PlayGameServices.isSignedIn()){
						PlayGameServices.showLeaderboards();
					}else{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus",1);
						CheckAchievements();
					}
				}
				
				// FirstLogin is found by name while it is still active, because it is hidden only
				// after the lookup. LoginYes also records the login preference and starts sign-in.
				if (hit.transform.name == "LoginYes"){
					GameObject FirstLogin = GameObject.Find("FirstLogin");
					FirstLogin.SetActive(false);
					PlayerPrefs.SetInt("LoginGooglePlus",1);
					PlayGameServices.authenticate();
					CheckAchievements();
				}
				
				// LoginNo only hides the panel. The preference keeps its old value, or 0 if it was
				// never set, since GetInt returns 0 for a missing key.
				if (hit.transform.name == "LoginNo"){
					GameObject FirstLogin = GameObject.Find("FirstLogin");
					FirstLogin.SetActive(false);
				}
			}
		}
		
		// Without the LoginGooglePlus preference set to 1, nothing is sent and SendScore stays
		// true. Once it is 1, every branch below ends in SendScoresNow, and CheckAchievements
		// follows whenever the player was not signed in.
		if(SendScore && PlayerPrefs.GetInt("LoginGooglePlus")==1){
			if(PlayGameServices.isSignedIn()){
				SendScoresNow();
			}else{
				PlayGameServices.authenticate();
				PlayerPrefs.SetInt("LoginGooglePlus",1);
				if(PlayGameServices.isSignedIn()){
					SendScoresNow();
				}else{
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus",1);
					SendScoresNow();
				}
				
				CheckAchievements();
			}
			// Clearing the flag here limits each request to one pass through this block.
			SendScore = false;
		}
	}
	
	//===============================================================//
	public void SendScoresNow(){
		// The field name is built from PlayArea: PlayArea 2 reads LB_2. A value with no matching
		// public field, such as 0 or 21, makes GetField return null, and GetValue then throws a
		// NullReferenceException.
		PlayGameServices.submitScore( (string)this.GetType().GetField("LB_"+saves.PlayArea).GetValue(this), saves.current_score);
    }
	
	//===============================================================//
	public void UnlockAchievementNow(int ID){
		// ID 24 reads ACH_24. An ID outside 1 to 46 has no matching field and throws as described
		// in SendScoresNow.
		PlayGameServices.unlockAchievement( (string)this.GetType().GetField("ACH_"+ID).GetValue(this), true );
	}
	
	//===============================================================//
	public void UnlockAchievementSound(){
	   	// PlayOneShot lets overlapping unlock sounds play together instead of one cutting off the
	   	// other.
	   	AchievementUnlockedSource.PlayOneShot(AchievementUnlocked);
	}
	
	//===============================================================//
	public void CheckAchievements(){
		
		// Every section runs only after login was recorded. Threshold achievements are requested
		// again on each call while their condition holds. Only FirstPlay, FirstSpend and
		// TutorialFinished are cleared, and only when signed in.
		if(PlayerPrefs.GetInt("LoginGooglePlus") == 1){Debug.Log("Check Achievements!");
			
			// FirstPlay is reset to 0 before the save, so this achievement is sent only once, and
			// only while signed in.
			if(PlayerPrefs.GetInt("FirstPlay") == 1 && PlayGameServices.isSignedIn()){
				PlayerPrefs.SetInt("FirstPlay",0);
				UnlockAchievementNow(23);		// First Steps
				saves.save_on_android();
			}
			
			// Spending and car purchases are checked only while the CustomizeMenu scene is loaded.
			if(Application.loadedLevelName == "CustomizeMenu"){
				if(saves.FirstSpend && PlayGameServices.isSignedIn()){
					UnlockAchievementNow(24);			
					saves.FirstSpend = false;
					saves.save_on_android();
				}
				// The loops below need this car to exist in the scene, because the result is used
				// without a null test.
				TempCar = GameObject.Find("Car_"+saves.SelectedCar+"(Clone)");
				// Achievement 17 requires all ten Bought_Car flags to be true.
				if(		saves.Bought_Car_1 == true
					&&	saves.Bought_Car_2 == true
					&&	saves.Bought_Car_3 == true
					&&	saves.Bought_Car_4 == true
					&&	saves.Bought_Car_5 == true
					&&	saves.Bought_Car_6 == true
					&&	saves.Bought_Car_7 == true
					&&	saves.Bought_Car_8 == true
					&&	saves.Bought_Car_9 == true
					&&	saves.Bought_Car_10 == true
				){
					UnlockAchievementNow(17);			
				}
				
				// Each loop reads Bought_Paint_1..10, Bought_Decals_1..7 and Bought_Glass_1..10 by
				// reflection on the selected car's CarUserControl. A single false value clears
				// FoundAll, so only that one car's purchases count.
				bool FoundAll = true;
				for(int i=1;i<=10;i++){
					if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_"+i).GetValue(TempCar.GetComponent<CarUserControl>()) == false){
						FoundAll = false;
					}
				}
				if(FoundAll == true){
					UnlockAchievementNow(18);			
				}
				
				FoundAll = true;
				for(int i=1;i<=7;i++){
					if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_"+i).GetValue(TempCar.GetComponent<CarUserControl>()) == false){			
						FoundAll = false;
					}
				}
				if(FoundAll == true){
					UnlockAchievementNow(19);			
				}
				
				FoundAll = true;
				for(int i=1;i<=10;i++){
					if((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_"+i).GetValue(TempCar.GetComponent<CarUserControl>()) == false){
						FoundAll = false;
					}
				}
				if(FoundAll == true){
					UnlockAchievementNow(20);			
				}
	
				// Achievement 21 is requested whenever a custom plate is set, on every check made
				// in this scene.
				if(saves.CustomLicensePlate){
					UnlockAchievementNow(21);			
				}
			}
			
			// Level, star, money and mission tiers are checked only while level_comp is true.
			if(saves.level_comp){
				// The achievement number comes from the play area: finishing level 25 with
				// PlayArea 3 unlocks ACH_3.
				if(saves.current_lvl == 25){
					UnlockAchievementNow(saves.PlayArea);		// Beat all levels in the current area
				}
				
				if(saves.Area_1_LevelsUnlocked >= 25 && saves.Area_2_LevelsUnlocked >= 25 && saves.Area_3_LevelsUnlocked >= 25 && saves.Area_4_LevelsUnlocked >= 25){
					UnlockAchievementNow(16);		// Max Level Progression
				}
				
				// Like every other tier here, a star tier unlocks once the total is at or above it.
				if(saves.TotalStarsCollected>=50){UnlockAchievementNow(5);}			// Star Collector
				if(saves.TotalStarsCollected>=100){UnlockAchievementNow(6);}			// Star Collector
				if(saves.TotalStarsCollected>=150){UnlockAchievementNow(7);}			// Star Collector
				if(saves.TotalStarsCollected>=200){UnlockAchievementNow(8);}			// Star Bomber
				if(saves.TotalStarsCollected>=300){UnlockAchievementNow(9);}			// Super Star
				
				// The tiers add up: Money 45000 meets 10000, 20000 and 40000, so it requests 10,
				// 11 and 12 but not 13.
				if(saves.Money >= 10000){UnlockAchievementNow(10);}					// 10,000 Dollars
				if(saves.Money >= 20000){UnlockAchievementNow(11);}					// 20,000 Dollars
				if(saves.Money >= 40000){UnlockAchievementNow(12);}					// 40,000 Dollars
				if(saves.Money >= 60000){UnlockAchievementNow(13);}					// 60,000 Dollars
				if(saves.Money >= 80000){UnlockAchievementNow(14);}					// 80,000 Dollars
				if(saves.Money >= 100000){UnlockAchievementNow(15);}					// 100,000 Dollars
				
				// The tiers compare the sum of the four areas' unlocked counts: 25 + 25 + 20 + 10
				// = 80 meets all four, from 25 to 28.
				if(saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked >= 10){UnlockAchievementNow(25);}	// Mission Progress 1
				if(saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked >= 20){UnlockAchievementNow(26);}	// Mission Progress 2
				if(saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked >= 40){UnlockAchievementNow(27);}	// Mission Progress 3
				if(saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked >= 80){UnlockAchievementNow(28);}	// Mission Progress 4
			}
			
			// The flag is cleared once it has been used while signed in, so the tutorial
			// achievement is sent only once per time the flag gets set.
			if(saves.TutorialFinished && PlayGameServices.isSignedIn()){			
				saves.TutorialFinished = false;
				UnlockAchievementNow(22);
			}
			
			// The flashback, level skip and crash tiers sit outside the level_comp test, so they
			// are checked on every call made while logged in.
			if(saves.TotalUsedFlashback >= 3){UnlockAchievementNow(29);}	// Flashback Junkie I
			if(saves.TotalUsedFlashback >= 6){UnlockAchievementNow(30);}	// Flashback Junkie II
			if(saves.TotalUsedFlashback >= 9){UnlockAchievementNow(31);}	// Flashback Junkie III
			if(saves.TotalUsedFlashback >= 12){UnlockAchievementNow(32);}	// Flashback Junkie IV
			
			if(saves.TotalUsedLevelSkip >= 3){UnlockAchievementNow(33);}	// Level Skip Junkie I
			if(saves.TotalUsedLevelSkip >= 6){UnlockAchievementNow(34);}	// Level Skip Junkie II
			if(saves.TotalUsedLevelSkip >= 9){UnlockAchievementNow(35);}	// Level Skip Junkie III
			if(saves.TotalUsedLevelSkip >= 12){UnlockAchievementNow(36);}	// Level Skip Junkie IV
			
			// TotalCarCrash 7 meets only the 1 and 5 thresholds, so it requests 37 and 38.
			if(saves.TotalCarCrash >= 1){UnlockAchievementNow(37);}		// Time to repair
			if(saves.TotalCarCrash >= 5){UnlockAchievementNow(38);}		// Crash Test Dummy I
			if(saves.TotalCarCrash >= 10){UnlockAchievementNow(39);}		// Crash Test Dummy II
			if(saves.TotalCarCrash >= 20){UnlockAchievementNow(40);}		// Crash Test Dummy III
			if(saves.TotalCarCrash >= 50){UnlockAchievementNow(41);}		// Crash Test Dummy IV
			if(saves.TotalCarCrash >= 100){UnlockAchievementNow(42);}		// Crash Test Dummy V
			if(saves.TotalCarCrash >= 200){UnlockAchievementNow(43);}		// Crash Test Dummy VI
			if(saves.TotalCarCrash >= 400){UnlockAchievementNow(44);}		// Crash Test Dummy VII
			if(saves.TotalCarCrash >= 800){UnlockAchievementNow(45);}		// Crash Test Dummy VIII
			if(saves.TotalCarCrash >= 1000){UnlockAchievementNow(46);}	// Crash Test Dummy IX
		}
	}
	
	//===============================================================//
	public void SetAllCodes(){
		// Copies each leaderboard id from Main into the field of the same number. GameSettings
		// must already be found, and these fields must keep the names that SendScoresNow builds.
		LB_1 = GameSettings.GetComponent<Main>().LB_1;
		LB_2 = GameSettings.GetComponent<Main>().LB_2;
		LB_3 = GameSettings.GetComponent<Main>().LB_3;
		LB_4 = GameSettings.GetComponent<Main>().LB_4;
		LB_5 = GameSettings.GetComponent<Main>().LB_5;
		LB_6 = GameSettings.GetComponent<Main>().LB_6;
		LB_7 = GameSettings.GetComponent<Main>().LB_7;
		LB_8 = GameSettings.GetComponent<Main>().LB_8;
		LB_9 = GameSettings.GetComponent<Main>().LB_9;
		LB_10 = GameSettings.GetComponent<Main>().LB_10;
		LB_11 = GameSettings.GetComponent<Main>().LB_11;
		LB_12 = GameSettings.GetComponent<Main>().LB_12;
		LB_13 = GameSettings.GetComponent<Main>().LB_13;
		LB_14 = GameSettings.GetComponent<Main>().LB_14;
		LB_15 = GameSettings.GetComponent<Main>().LB_15;
		LB_16 = GameSettings.GetComponent<Main>().LB_16;
		LB_17 = GameSettings.GetComponent<Main>().LB_17;
		LB_18 = GameSettings.GetComponent<Main>().LB_18;
		LB_19 = GameSettings.GetComponent<Main>().LB_19;
		LB_20 = GameSettings.GetComponent<Main>().LB_20;
		
		// Achievement ids are copied the same way, one to one by number, for 1 to 46.
		ACH_1 = GameSettings.GetComponent<Main>().ACH_1;
		ACH_2 = GameSettings.GetComponent<Main>().ACH_2;
		ACH_3 = GameSettings.GetComponent<Main>().ACH_3;
		ACH_4 = GameSettings.GetComponent<Main>().ACH_4;
		ACH_5 = GameSettings.GetComponent<Main>().ACH_5;
		ACH_6 = GameSettings.GetComponent<Main>().ACH_6;
		ACH_7 = GameSettings.GetComponent<Main>().ACH_7;
		ACH_8 = GameSettings.GetComponent<Main>().ACH_8;
		ACH_9 = GameSettings.GetComponent<Main>().ACH_9;
		ACH_10 = GameSettings.GetComponent<Main>().ACH_10;
		ACH_11 = GameSettings.GetComponent<Main>().ACH_11;
		ACH_12 = GameSettings.GetComponent<Main>().ACH_12;
		ACH_13 = GameSettings.GetComponent<Main>().ACH_13;
		ACH_14 = GameSettings.GetComponent<Main>().ACH_14;
		ACH_15 = GameSettings.GetComponent<Main>().ACH_15;
		ACH_16 = GameSettings.GetComponent<Main>().ACH_16;
		ACH_17 = GameSettings.GetComponent<Main>().ACH_17;
		ACH_18 = GameSettings.GetComponent<Main>().ACH_18;
		ACH_19 = GameSettings.GetComponent<Main>().ACH_19;
		ACH_20 = GameSettings.GetComponent<Main>().ACH_20;
		ACH_21 = GameSettings.GetComponent<Main>().ACH_21;
		ACH_22 = GameSettings.GetComponent<Main>().ACH_22;
		ACH_23 = GameSettings.GetComponent<Main>().ACH_23;
		ACH_24 = GameSettings.GetComponent<Main>().ACH_24;
		ACH_25 = GameSettings.GetComponent<Main>().ACH_25;
		ACH_26 = GameSettings.GetComponent<Main>().ACH_26;
		ACH_27 = GameSettings.GetComponent<Main>().ACH_27;
		ACH_28 = GameSettings.GetComponent<Main>().ACH_28;
		ACH_29 = GameSettings.GetComponent<Main>().ACH_29;
		ACH_30 = GameSettings.GetComponent<Main>().ACH_30;
		ACH_31 = GameSettings.GetComponent<Main>().ACH_31;
		ACH_32 = GameSettings.GetComponent<Main>().ACH_32;
		ACH_33 = GameSettings.GetComponent<Main>().ACH_33;
		ACH_34 = GameSettings.GetComponent<Main>().ACH_34;
		ACH_35 = GameSettings.GetComponent<Main>().ACH_35;
		ACH_36 = GameSettings.GetComponent<Main>().ACH_36;
		ACH_37 = GameSettings.GetComponent<Main>().ACH_37;
		ACH_38 = GameSettings.GetComponent<Main>().ACH_38;
		ACH_39 = GameSettings.GetComponent<Main>().ACH_39;
		ACH_40 = GameSettings.GetComponent<Main>().ACH_40;
		ACH_41 = GameSettings.GetComponent<Main>().ACH_41;
		ACH_42 = GameSettings.GetComponent<Main>().ACH_42;
		ACH_43 = GameSettings.GetComponent<Main>().ACH_43;
		ACH_44 = GameSettings.GetComponent<Main>().ACH_44;
		ACH_45 = GameSettings.GetComponent<Main>().ACH_45;
		ACH_46 = GameSettings.GetComponent<Main>().ACH_46;
	}
}
