/*
 * Runs on the spawned car during a level: it tracks health from collisions, collects coins,
 * detects when the car sits in a parking spot, counts parks and ends the level as won or failed. A
 * spot counts as entered only when the car is inside both HIT1 and HIT2 triggers and a layer-13
 * collider. Update then runs a three-second countdown while the car is nearly stopped. When the
 * countdown ends, the park count rises and MainCarScript reveals the next spot. Update checks that
 * count against the mode chosen on the Main settings object to finish the level. Damage lowers
 * health; at zero, Crash runs one second later and marks the level failed. State is shared through
 * the Save_score object and PlayerPrefs keys.
 */
using UnityEngine;
using System;

public class ParkingSpot : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by the health set on Main when the health bar is on; HealthOriginal keeps
    /// that starting value for scaling the bar.
    /// </summary>
    public int HealthAmmount = 1;
    [HideInInspector]
    public int HealthOriginal = 1;
    public int CoinsCollected;

    /// <summary>
    /// Number of finished countdowns; it is also written to the TimesParked preference each time it
    /// changes.
    /// </summary>
    public int TimesParked;
    float HealthXScale = 1f;
    public Save_score saves;
    GameObject GameSettings, HealthBar, HealthBarText, HealthBarObject, PickupShowObject;
    MainCarScript MCS;
    [HideInInspector]
    public GameObject[] CoinArray;
    /// <summary>
    /// Seconds left in the parking countdown; Update puts it back to 3 whenever the car is not in a
    /// spot.
    /// </summary>
    public float targetTime = 3;

    bool TempParked;
    GameObject TempParkingSpot;

    public bool Crashed;
    public GameObject wheel_obj;

    GameObject CountG;

    /// <summary>
    /// Latches once the level is won, so the finishing sound, save, ad and analytics run a single
    /// time.
    /// </summary>
    bool CarParkedFinal;
    /// <summary>
    /// Lets one countdown add only one park; it is cleared again when the car stops being parked.
    /// </summary>
    bool AddParkedSwitch;

    /// <summary>
    /// Set when health reaches zero; Update then waits just over one second before calling Crash.
    /// </summary>
    bool CrashTimerBool;
    float CrashTimer;

    GameObject UI_target;

    UISprite yourSprite;

    void Awake()
    {
        // Disabling the component in these scenes keeps Start and Update from running there.
        if ( Application.loadedLevelName == "CustomizeMenu" ||  Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu")
           this.enabled = false;
    }

    /// <summary>
    /// Set while the car stays in the triggers named HIT1 and HIT2, and cleared on leaving them or
    /// after a counted park, so the car must fully re-enter before parking again.
    /// </summary>
    bool hit1 = false, hit2 = false;


    void Start()
    {
        if (Application.loadedLevelName != "CustomizeMenu")
        {
            Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" + saves.current_lvl, "Start", 0);
        }

        CountG = GameObject.Find("TimeLabel");

        GameSettings = GameObject.Find("GAME_SETTINGS");

        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();

        // Publishes the starting park count, normally the value set on the prefab.
        PlayerPrefs.SetInt("TimesParked", TimesParked);

        PlayerPrefs.SetInt("EnableRadar", 1);

        PlayerPrefs.SetInt("AllCoinsCollected", 0);

        PlayerPrefs.SetInt("current_lvl", saves.current_lvl);



        // In modes other than plain parking with ChangeItemWhenParked on, the pickup flag stays
        // off until a countdown ends (see ParkingCountDownFunction).
        if (GameSettings.GetComponent<Main>().GameMode_Parking == false && GameSettings.GetComponent<Main>().ChangeItemWhenParked == true)
            saves.PickupShowObject_on = false;


        HealthBar = GameObject.Find("HealthBar");

        HealthBarText = GameObject.Find("HealthText");

        Debug.Log(GameSettings.GetComponent<Main>().HealthBar);

        if (GameSettings.GetComponent<Main>().HealthBar == true)
        {
            HealthAmmount = GameSettings.GetComponent<Main>().HealthAmmount;

            HealthOriginal = HealthAmmount;

            // Keeps the full bar width in pixels; e.g. width 200 with health 4 means each point of
            // damage removes 50.
            HealthXScale = HealthBar.GetComponent<UITexture>().width;
        }
        else
        {
            HealthBar.gameObject.SetActive(false);

            HealthBarText.gameObject.SetActive(false);
        }
        

        CoinArray = GameObject.FindGameObjectsWithTag("Coin");

        // Only coins active at this moment are counted, and all later checks compare against this
        // array's length.
        saves.TotalStars = CoinArray.Length;

        GameObject TotalStarsText = GameObject.Find("CollectedStarsLabel");

        TotalStarsText.GetComponent<UILabel>().text = saves.StarsCollected.ToString() + "/" + CoinArray.Length;

        CountG.GetComponent<UILabel>().text = string.Empty;

    }

    void Update()
    {
        // An active flashback cancels parking on every frame it stays set.
        if (MCS.ActivateFlashBack)
            TempParked = false;

        if (CrashTimerBool)
        {
            CrashTimer += Time.deltaTime;
            // After health hits zero, Crash fires once the timer passes one second, and the timer
            // is cleared so it fires only once.
            if (CrashTimer > 1)
            {
                CrashTimer = 0;
                CrashTimerBool = false;
                Crash();
                MCS.FlashBackCrash = false;
            }
        }

        // Once the level is either completed or failed, no countdown or win check runs.
        if (saves.level_comp == false && saves.level_failed == false)
        {
            if (TempParked)
            {
                // The countdown ticks only while speed is below 1 and the game is not paused. In
                // collect-and-park mode it also waits until every coin is taken; with zero coins,
                // that check passes at once.
                if (rigidbody.velocity.magnitude < 1.0f && !saves.Pause)
                {
                    if (GameSettings.GetComponent<Main>().GameMode_CollectAndParking)
                    {
                        if (CoinsCollected >= CoinArray.Length)
                        {
                            ParkingCountDownFunction();
                        }
                    }
                    else ParkingCountDownFunction();
                }
            }

            // Leaving a spot, or a flashback, restarts the countdown at 3 and allows another park
            // to be counted.
            if (!TempParked)
            {
                targetTime = 3;

                AddParkedSwitch = false;
            }

            if (CarParkedFinal == false)
            {
                // Int Range excludes the upper bound, so this gives 0 to 3.
                int WhichSoundRandom = UnityEngine.Random.Range(0, 4);

                if (GameSettings.GetComponent<Main>().GameMode_Parking)
                {
                    // Plain parking mode is won after one counted park once the car has slowed
                    // below 1.
                    if (TimesParked >= 1)
                    {
                        if (rigidbody.velocity.magnitude < 1.0f)
                        {
                            GameObject UI_target = GameObject.Find("UI Root");
                            if (WhichSoundRandom == 0)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else if (WhichSoundRandom == 1)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            else if (WhichSoundRandom == 2)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound3);
                            else if (WhichSoundRandom == 3)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            saves.save_progress();

                            if (PlayerPrefs.GetInt("DisableAds") != 1)
                            {
                                AdmobAd.Instance().Init(saves.AdmobAdCode);
                                AdmobAd.Instance().LoadInterstitialAd();
                            }

                            CarParkedFinal = true;
                            // Counts won levels; e.g. going from 9 to 10 exceeds 9, so the counter
                            // resets to 0 and saletime is set 600 past sale.GetUnixTime().
                            PlayerPrefs.SetInt("nextspecialofftime", PlayerPrefs.GetInt("nextspecialofftime") + 1);
                            if (PlayerPrefs.GetInt("nextspecialofftime") > 9)
                            {
                                PlayerPrefs.SetInt("nextspecialofftime", 0);
                                PlayerPrefs.SetInt("saletime",  sale.GetUnixTime() + 600  );
                            }
                            GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;

                            Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" + saves.current_lvl, "Completed", 20);
                        }
                    }
                }
                else if (GameSettings.GetComponent<Main>().GameMode_CollectAndParking)
                {
                    // In this mode a park is counted only after all coins are taken, so one park
                    // already implies every coin was collected.
                    if (TimesParked >= 1)
                    {
                        if (rigidbody.velocity.magnitude < 1.0f)
                        {
                            GameObject UI_target = GameObject.Find("UI Root");
                            if (WhichSoundRandom == 0)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else if (WhichSoundRandom == 1)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            else if (WhichSoundRandom == 2)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound3);
                            else if (WhichSoundRandom == 3)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            saves.save_progress();


                            if (PlayerPrefs.GetInt("DisableAds") != 1)
                            {
                                AdmobAd.Instance().Init(saves.AdmobAdCode);
                                AdmobAd.Instance().LoadInterstitialAd();
                            }
                            CarParkedFinal = true;
                            PlayerPrefs.SetInt("nextspecialofftime", PlayerPrefs.GetInt("nextspecialofftime") + 1);
                            if (PlayerPrefs.GetInt("nextspecialofftime") > 9)
                            {
                                PlayerPrefs.SetInt("nextspecialofftime", 0);
                                PlayerPrefs.SetInt("saletime",  sale.GetUnixTime() + 600);
                            }
                            GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;

                            // Unlike plain parking mode, this event carries the stars collected as
                            // its third value.
                            Analytics.gua.sendEventHit(saves.PlayArea + "_" + saves.current_lvl, "Win", saves.StarsCollected.ToString(), -1);
                        }
                    }
                }
                else if (GameSettings.GetComponent<Main>().GameMode_ParkMultiple)
                {
                    // The multi-park mode needs TimesToPark counted parks, e.g. 3 spots in a row,
                    // before the car can finish.
                    if (TimesParked >= GameSettings.GetComponent<Main>().TimesToPark)
                    {
                        if (rigidbody.velocity.magnitude < 1.0f)
                        {
                            GameObject UI_target = GameObject.Find("UI Root");
                            if (WhichSoundRandom == 0)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else if (WhichSoundRandom == 1)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            else if (WhichSoundRandom == 2)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound3);
                            else if (WhichSoundRandom == 3)
                                UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound1);
                            else UI_target.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().FinishSound2);
                            saves.save_progress();

                            if (PlayerPrefs.GetInt("DisableAds") != 1)
                            {
                                AdmobAd.Instance().Init(saves.AdmobAdCode);
                                AdmobAd.Instance().LoadInterstitialAd();
                            }
                            CarParkedFinal = true;
                            PlayerPrefs.SetInt("nextspecialofftime", PlayerPrefs.GetInt("nextspecialofftime") + 1);
                            if (PlayerPrefs.GetInt("nextspecialofftime") > 9)
                            {
                                PlayerPrefs.SetInt("nextspecialofftime", 0);
                                PlayerPrefs.SetInt("saletime",  sale.GetUnixTime() + 600);
                            }
                            GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;

                            Analytics.gua.sendEventHit(saves.PlayArea + "_" + saves.current_lvl, "Win", saves.StarsCollected.ToString(), -1);
                        }
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == "HIT1")
        {
            hit1 = true;
        }
        if (other.name == "HIT2")
        {
            hit2 = true;
        }

        // Records the spot so that OnTriggerExit can cancel parking when the car leaves that same
        // object.
        if (other.gameObject.layer == 13 && hit1 && hit2)
        {
            TempParked = true;
            TempParkingSpot = other.gameObject;
            PlayerPrefs.SetInt("EnableRadar", 0);
        }

    }

    /// <summary>
    /// Each coin adds 100 to the score, and the counter display is given the saved score.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Only colliders named exactly PickUpCoin count; the coin is destroyed below, so it cannot
        // be counted twice.
        if (other.name == "PickUpCoin")
        {
            CoinsCollected++;

            GameObject ScoreGO = GameObject.Find("ScoreCounterScript");
            saves.current_score = saves.current_score + 100;
            ScoreGO.GetComponent<score_counter>().tim1 = saves.current_score;
            ScoreGO.GetComponent<score_counter>().current_score = saves.current_score;

            saves.AddStar(1);

            GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
            GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();

            // Raised when the count reaches the number of coins found in Start.
            if (CoinsCollected >= CoinArray.Length)
                PlayerPrefs.SetInt("AllCoinsCollected", 1);

            GameObject HUD = GameObject.Find("UI Root");
            HUD.GetComponent<HUD_CameraScript>().StarSoundSource.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().StarSound);


            GameObject TotalStarsText = GameObject.Find("CollectedStarsLabel");

            TotalStarsText.GetComponent<UILabel>().text = saves.StarsCollected.ToString() + "/" + CoinArray.Length;

            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "HIT1")
        {
            hit1 = false;
        }
        if (other.name == "HIT2")
        {
            hit2 = false;
        }

        // Only leaving the recorded spot cancels parking; it also clears the countdown label and
        // turns the radar back on.
        if (TempParkingSpot != null && other.name == TempParkingSpot.name)
        {
            UI_target = GameObject.Find("TimeLabel");
            UI_target.GetComponent<UILabel>().text = String.Empty;

            TempParked = false;
            PlayerPrefs.SetInt("EnableRadar", 1);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // GameSettings is still null if Start has not run, so no damage is taken then. Ground
        // objects by name and layer 11 are ignored. Any other hit while not paused costs one
        // health point.
        if ( GameSettings != null)
            if (saves.Pause == false && 
                other.gameObject.name != "Plane" && other.gameObject.name != "Terrain" && other.gameObject.name != "platform" && 
                other.gameObject.name != "Ground_Level_1" && other.gameObject.name != "LevelGround" && other.gameObject.layer != 11)
            {
            GameObject UI_target = GameObject.Find("UI Root");
            UI_target.GetComponent<HUD_CameraScript>().CarCrashSource.PlayOneShot(UI_target.GetComponent<HUD_CameraScript>().CarCrash);
            DamageCar(1);
        }
    }

    public void ChangeHealthBarWidth(int Precent)
    {

        // The value 123456 restores the bar to its full starting width. Any other value removes a
        // share of the width; e.g. width 200, starting health 4 and 1 damage remove RoundToInt(50)
        // = 50.
        if (Precent == 123456)
        {
            HealthBar.GetComponent<UITexture>().width = Mathf.RoundToInt(HealthXScale);
        }
        else
        {
            int one_precent = Mathf.RoundToInt(HealthXScale / HealthOriginal * Precent);
            HealthBar.GetComponent<UITexture>().width -= one_precent;
        }
    }


    public void DamageCar(int Precent)
    {
        CameraShake.Shake(0.0005f, 0.035f);

        HealthAmmount -= Precent;
        ChangeHealthBarWidth(Precent);

        // Health at or below zero only arms the delayed crash; Update calls Crash later.
        if (HealthAmmount <= 0)
        {
            CrashTimerBool = true;
        }
    }


    void Crash()
    {
        Debug.Log("Crashed");

        saves.TotalCarCrash++;

        GameObject GoogleGamesManager = GameObject.Find("GoogleGamesManager");
        GoogleGamesManager.GetComponent<GoogleScript>().CheckAchievements();



        if (PlayerPrefs.GetInt("DisableAds") != 1)
        {
            // Counts failures and loads an ad on every second one: 0 to 1 shows none, 1 to 2 loads
            // one and resets the counter.
            PlayerPrefs.SetInt("showadgameovern", PlayerPrefs.GetInt("showadgameovern") + 1);
            if (PlayerPrefs.GetInt("showadgameovern") >= 2)
            {
                PlayerPrefs.SetInt("showadgameovern", 0);
                AdmobAd.Instance().Init(saves.AdmobAdCode);
                AdmobAd.Instance().LoadInterstitialAd();
            }
        }

        Debug.Log("flare cam " + GameObject.Find("FlareCamera").GetComponent<Camera>().enabled);
        GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;

        Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" + saves.current_lvl, "Failed", 0);
        Crashed = true;
        // Setting Pause stops further collision damage and the parking countdown; level_failed
        // stops the win checks in Update.
        saves.Pause = true;
        saves.level_failed = true;
    }

    void GameOver()
    {
    }

	void ParkingCountDownFunction ()
	{
		// With the label rule below: above 2 shows "3", above 1 up to 2 shows "2", above 0 up to 1
		// shows "1", and at 0 or less the park is counted.
		targetTime -= Time.deltaTime;

        GameObject UI_target = GameObject.Find("UI Root");
        
        // The pickup is hidden and the flag set only in modes other than plain parking with
        // ChangeItemWhenParked on.
        if (targetTime <= 0 && GameSettings.GetComponent<Main>().GameMode_Parking == false && GameSettings.GetComponent<Main>().ChangeItemWhenParked == true)
        {
            if (PickupShowObject != null)
                PickupShowObject.SetActive(false);
            saves.PickupShowObject_on = true;
        }

        if (targetTime > 2)
            CountG.GetComponent<UILabel>().text = "3";
        else if (targetTime > 1 && targetTime <= 2)
            CountG.GetComponent<UILabel>().text = "2";
        else if (targetTime <= 1 && targetTime > 0)
            CountG.GetComponent<UILabel>().text = "1";
        else
        {
            CountG.GetComponent<UILabel>().text = String.Empty;

            if (AddParkedSwitch == false)
            {
                // Clearing TempParked stops Update from calling this again, so the park count
                // rises by one per countdown.
                AddParkedSwitch = true;
                TimesParked += 1;
                TempParked = false;

                hit1 = false;
                hit2 = false;

                PlayerPrefs.SetInt("TimesParked", TimesParked);
                PlayerPrefs.SetInt("EnableRadar", 1);

                // Hiding every spot first and then showing one leaves only the next spot visible,
                // unless MakeSpotsVisible keeps them all on.
                MCS.HideParkingSpots();
                MCS.ShowParkingSpot();

            }
        }
	}
}
