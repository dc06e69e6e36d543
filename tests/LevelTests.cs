/*
 * Drives whole levels through simulated touches, triggers, collisions and frames, and then checks
 * the car, the HUD, the saves, PlayerPrefs and the recorded ad, analytics and Play Games calls.
 * Each test starts a fresh level through Play.Level, which runs an optional callback on the saves
 * before GameLevel loads and a settings callback on the GAME_SETTINGS Main before the first two
 * frames. Input goes through EasyTouch events or Host helpers, and Host.Frames must run before the
 * game reacts. Tests share static state such as PlayerPrefs and the call logs, so the assembly
 * turns off parallel runs.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// This is a property and not a cached field, so every read finds the HUD again; the tests
    /// reload GameLevel, and a reference taken earlier could point at the object from before the
    /// reload.
    /// </summary>
    static HUD_CameraScript Hud { get { return Play.Get<HUD_CameraScript>("UI Root"); } }
    /// <summary>
    /// Both car lookups go through Host.Car() on every read, so they follow the car that was
    /// spawned last.
    /// </summary>
    static CarController Driven { get { return Host.Car().GetComponent<CarController>(); } }
    static ParkingSpot Parking { get { return Host.Car().GetComponent<ParkingSpot>(); } }

    /// <summary>
    /// Places a touch-down at a screen point and runs one frame so the HUD can read it; two calls
    /// in a row make a drag from the first point to the second.
    /// </summary>
    static void Finger(float x, float y)
    {
        EasyTouch.RaiseTouchDown(new Gesture { position = new Vector2(x, y) });
        Host.Frames(1);
    }

    [Fact]
    public void LevelStartSpawnsTheSelectedCarAtStartPosAndSetsTheLabels()
    {
        // SelectedCar is set in the before callback, so it takes effect before the scene spawns a
        // car; car 4 is expected to appear as "Car_4(Clone)".
        Save_score saves = Play.Level(before: s => s.SelectedCar = 4);

        GameObject car = Host.Car();
        Assert.Equal("Car_4(Clone)", car.name);
        Assert.Equal(new Vector3(10, 0, 20), car.transform.position);
        Assert.Equal(90, car.transform.eulerAngles.y);
        Assert.NotNull(GameObject.Find("LevelObjects(Clone)"));
        Assert.Equal("1000", Play.Text("MoneyLabel"));
        Assert.Equal(1, saves.TotalLevelsPlayed);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelsPlayed"));
        Assert.Equal("0/2", Play.Text("CollectedStarsLabel"));
        // The time label stays empty until a parking countdown starts, and the health bar exists
        // only when the level's settings turn it on.
        Assert.Equal("", Play.Text("TimeLabel"));
        Assert.Null(GameObject.Find("HealthBar"));
    }

    [Fact]
    public void GasMovesTheCarAndTheBrakeStopsIt()
    {
        Play.Level();
        Gesture gas = new Gesture { position = Host.At("GasButton") };
        // A touch has to start before the repeated touch-downs count as holding the pedal, and
        // each of the ten holds gets its own frame.
        EasyTouch.RaiseTouchStart(gas);
        for (int i = 0; i < 10; i++) { EasyTouch.RaiseTouchDown(gas); Host.Frames(1); }
        Assert.Equal(1, Hud.CarThrottle);
        // The pedal sprite is 90 high while it is pressed and goes back to 120 within five frames
        // after release.
        Assert.Equal(90, Play.Get<UISprite>("gasbg").height);
        Assert.True(Driven.CurrentSpeed > 0);
        Assert.True(Host.Car().rigidbody.velocity.magnitude > 0.9f);
        EasyTouch.RaiseTouchUp(gas);
        Host.Frames(5);
        Assert.Equal(120, Play.Get<UISprite>("gasbg").height);

        Host.Hold("BrakeButton", 10);
        Assert.Equal(0, Driven.CurrentSpeed);
        Assert.True(Host.Car().rigidbody.velocity.magnitude < 1);
    }

    [Fact]
    public void TheWheelTurnsWithTheFingerUpTo500DegreesAndSpringsBack()
    {
        Play.Level();
        // Two points around the same centre, (200,300) to (300,200), make a quarter turn, and 0.18
        // is 90 of the 500 degrees the test name gives. A clockwise 90 shows as 270 because Euler
        // angles are reported in the range 0 to 360.
        Finger(200, 300);
        Finger(300, 200);
        Assert.Equal(0.18f, Hud.wheelAngleScaledToOne, 3);
        Assert.Equal(270, GameObject.Find("SteeringWheel").transform.eulerAngles.z, 3);

        // The car has to be moving for the steering to change its heading, so the gas is held
        // first and the same drag is repeated.
        Host.Hold("GasButton", 20);
        float yaw = Host.Car().transform.eulerAngles.y;
        Finger(200, 300);
        Finger(300, 200);
        Host.Frames(2);
        Assert.NotEqual(yaw, Host.Car().transform.eulerAngles.y);

        // Three loops over four points around the same centre make about 1080 degrees of turning,
        // well past the limit, so the scaled angle is expected to stop at 1.
        float[,] circle = { { 200, 100 }, { 100, 200 }, { 200, 300 }, { 300, 200 } };
        for (int turn = 0; turn < 3; turn++)
            for (int i = 0; i < 4; i++) Finger(circle[i, 0], circle[i, 1]);
        Assert.Equal(1, Hud.wheelAngleScaledToOne);

        // With no finger down for 40 frames, the wheel springs back to exactly zero.
        Host.Frames(40);
        Assert.Equal(0, Hud.wheelAngleScaledToOne);
        Assert.Equal(0, GameObject.Find("SteeringWheel").transform.eulerAngles.z);

        // Grabbed again at another point, the wheel does not jump.
        Finger(200, 300);
        Assert.Equal(0, Hud.wheelAngleScaledToOne);
    }

    [Fact]
    public void TheGearSwitchesOnlyNearlyStill()
    {
        // Standing still, a tap switches to gear 2 with the back sprite, and a down swipe switches
        // back to gear 1. Both changes play the switch sound, which is why the count is 2.
        Play.Level();
        Host.Tap("GearBox");
        Assert.Equal(2, Driven.GearMode);
        Assert.Equal("gearboxBack", Play.Get<UISprite>("GearSwitcher").spriteName);
        Assert.True(Hud.GotoFront);
        Host.Swipe("GearBox", EasyTouch.SwipeType.Down);
        Assert.Equal(1, Driven.GearMode);
        Assert.Equal("gearboxGo", Play.Get<UISprite>("GearSwitcher").spriteName);
        Assert.Equal(2, Play.Played(Hud, "SwitchGearSource"));

        // Once the car is moving, neither the up swipe nor the tap changes the gear; only the
        // crack sound plays and the switch count stays at 2.
        Host.Hold("GasButton", 20);
        Host.Swipe("GearBox", EasyTouch.SwipeType.Up);
        Host.Tap("GearBox");
        Assert.Equal(1, Driven.GearMode);
        Assert.Equal(2, Play.Played(Hud, "SwitchGearSource"));
        Assert.True(Play.Played(Hud, "SwitchGearCrackSource") > 0);
        Assert.False(Play.Get<TouchCameraOrbit>("CameraRig").enabled);
    }

    [Fact]
    public void InReverseTheCarBacksUp()
    {
        Play.Level();
        // In gear 2 the gas gives a negative speed, and the car reports that it is going
        // backwards.
        Host.Tap("GearBox");
        Host.Hold("GasButton", 20);
        Assert.True(Driven.CurrentSpeed < 0);
        Assert.True(Driven.GoReverse);
    }

    [Fact]
    public void CameraViewsEaseThereAndHandBackTheOrbit()
    {
        Play.Level();
        GameObject cam = GameObject.Find("Main Camera");
        TouchCameraOrbit orbit = Play.Get<TouchCameraOrbit>("CameraRig");
        // Right after the tap the view button's sprite has shrunk, and it is back at 100 when the
        // easing has finished 40 frames later.
        Host.Tap("CamTop");
        Assert.True(Play.Get<UISprite>("bg").height < 100);
        Host.Frames(40);
        Assert.InRange(cam.transform.localEulerAngles.x, 53, 56);
        Assert.Equal(100, Play.Get<UISprite>("bg").height);

        // A second tap on the top view leaves it again. The orbit control is off while the camera
        // eases back and is turned on again when it arrives near pitch 0.
        Host.Tap("CamTop");
        Assert.False(orbit.enabled);
        Host.Frames(40);
        Assert.True(orbit.enabled);
        Assert.True(cam.transform.localEulerAngles.x < 1.5f);

        // A left swipe selects a side view, and the camera settles at a yaw of about 65 degrees;
        // the range allows for easing that is not yet complete.
        Host.Swipe("CamTop", EasyTouch.SwipeType.Left);
        Assert.False(orbit.enabled);
        Host.Frames(40);
        Assert.True(orbit.enabled);
        Assert.InRange(cam.transform.localEulerAngles.y, 63.5f, 66.5f);

        // From the right view the yaw reaches 0 from above 359 and still arrives.
        Host.Swipe("CamTop", EasyTouch.SwipeType.Right);
        Host.Frames(40);
        Host.Tap("CamTop");
        Host.Frames(40);
        Assert.False(Hud.GotoTop);
    }

    [Fact]
    public void PauseStopsTheCarAndIgnoresTouchesUntilResumed()
    {
        Save_score saves = Play.Level();
        // The speed is built up first so that the velocity saved at the moment of pausing is not
        // zero.
        Host.Hold("GasButton", 10);
        Vector3 velocity = Host.Car().rigidbody.velocity;
        Host.Tap("PauseButton");
        Assert.True(saves.Pause);
        Assert.Equal(1, PlayerPrefs.GetInt("PopOpen"));
        Assert.True(GameObject.Find("PauseMenu").activeSelf);
        Assert.True(Hud.GetComponent<PauseMenuScript>().enabled);
        Assert.Equal(velocity, saves.CarVel);

        // While paused, the gas, the gear tap and 200 frames on a spot leave speed, gear and
        // parking count exactly as they were.
        float speed = Driven.CurrentSpeed;
        Host.Hold("GasButton", 10);
        Host.Tap("GearBox");
        Assert.Equal(speed, Driven.CurrentSpeed);
        Assert.Equal(1, Driven.GearMode);
        Play.Stay("parking_spot_1_1", 200);
        Assert.Equal(0, Parking.TimesParked);

        // Escape resumes the game and destroys the pause menu, and PauseGame toggles the state
        // each time it is called.
        Host.Key(KeyCode.Escape);
        Assert.False(saves.Pause);
        Assert.Null(GameObject.Find("PauseMenu"));
        Hud.PauseGame();
        Assert.True(saves.Pause);
        Hud.PauseGame();
        Assert.False(saves.Pause);
    }

    [Fact]
    public void AStarCountsTheScoreAndIsTaken()
    {
        Save_score saves = Play.Level();
        // Each star adds 100 to the score; the level has two, so the label counts out of 2.
        Host.Trigger("OnTriggerEnter", "PickUpCoin");
        Host.Frames(1);
        Assert.Equal(100, saves.current_score);
        Assert.Equal("100", Play.Text("ScoreCounterScript"));
        Assert.Equal(1, saves.StarsCollected);
        Assert.Equal(1, saves.TotalStarsCollected);
        Assert.Equal("1/2", Play.Text("CollectedStarsLabel"));
        Assert.Equal(1, Play.Played(Hud, "StarSoundSource"));
        Assert.Equal(0, PlayerPrefs.GetInt("AllCoinsCollected"));

        // After the second star the pickup object is gone and AllCoinsCollected is set to 1.
        Host.Trigger("OnTriggerEnter", "PickUpCoin");
        Host.Frames(1);
        Assert.Null(GameObject.Find("PickUpCoin"));
        Assert.Equal("2/2", Play.Text("CollectedStarsLabel"));
        Assert.Equal(1, PlayerPrefs.GetInt("AllCoinsCollected"));
    }

    [Fact]
    public void ParkingCountsDownThenShowsTheNextSpot()
    {
        Play.Level(m => { m.GameMode_Parking = false; m.GameMode_ParkMultiple = true; m.TimesToPark = 2; });
        // Only a label that differs from the last one recorded is appended, so a countdown that
        // shows 3, then 2, then 1 across many frames builds the string "321".
        string shown = "";
        for (int i = 0; i < 160 && Parking.TimesParked == 0; i++)
        {
            Play.Stay("parking_spot_1_1", 1);
            string label = Play.Text("TimeLabel");
            if (label != "" && !shown.EndsWith(label)) shown += label;
        }
        Assert.Equal("321", shown);
        Assert.Equal(1, Parking.TimesParked);
        // After the first park in multiple mode, spot 1 is hidden and spot 2 is shown, while spot
        // 3 stays hidden.
        Assert.Null(GameObject.Find("parking_spot_1_1"));
        Assert.NotNull(GameObject.Find("parking_spot_1_2"));
        Assert.Null(GameObject.Find("parking_spot_1_3"));
    }

    [Fact]
    public void LeavingTheSpotClearsTheCountdown()
    {
        Play.Level();
        // Sixty frames on the spot bring the countdown to "2". Leaving the spot clears it, and
        // coming back starts again from "3".
        Play.Stay("parking_spot_1_1", 60);
        Assert.Equal("2", Play.Text("TimeLabel"));
        Host.Trigger("OnTriggerExit", "parking_spot_1_1");
        Host.Frames(1);
        Assert.Equal("", Play.Text("TimeLabel"));
        Play.Stay("parking_spot_1_1", 1);
        Assert.Equal("3", Play.Text("TimeLabel"));
    }

    [Fact]
    public void TheCountdownWaitsForTheCarToStop()
    {
        Play.Level();
        // The car is still moving when it reaches the spot, so no countdown starts and the label
        // stays empty.
        Host.Hold("GasButton", 20);
        Play.Stay("parking_spot_1_1", 5);
        Assert.Equal("", Play.Text("TimeLabel"));
    }

    [Fact]
    public void AParkingLevelIsWonAndTheNextLevelUnlocked()
    {
        Save_score saves = Play.Level();
        // 160 frames on the spot are enough to finish the countdown, and one extra frame lets the
        // win be handled.
        Play.Stay("parking_spot_1_1", 160);
        Host.Frames(1);
        Assert.True(saves.level_comp);
        Assert.Equal(2, saves.Area_1_LevelsUnlocked);
        Assert.Equal(2, PlayerPrefs.GetInt("Area_1_LevelsUnlocked"));
        // Exactly one of the three finish sounds plays.
        Assert.Equal(1, Play.Played(Hud, "FinishSoundSource1") + Play.Played(Hud, "FinishSoundSource2") + Play.Played(Hud, "FinishSoundSource3"));
        Assert.Contains("LoadInterstitialAd", AdmobAd.asked);
        Assert.False(Play.Get<Camera>("FlareCamera").enabled);
        Assert.Contains("Levels/1_1/Completed/20", Analytics.gua.events);

        // Reloading the level clears level_comp, and parking on the new level counts from zero
        // again.
        Application.LoadLevel("GameLevel");
        Host.Frames(2);
        Assert.False(saves.level_comp);
        Play.Stay("parking_spot_1_1", 160);
        Assert.Equal(1, Parking.TimesParked);
    }

    [Fact]
    public void TheTopLevelOfAnAreaStaysAt25()
    {
        // Completing level 25 leaves the unlocked count at 25 and does not raise it to 26.
        Save_score saves = Scenes.Begin();
        saves.current_lvl = 25;
        saves.save_progress();
        Assert.Equal(25, saves.Area_1_LevelsUnlocked);
    }

    [Fact]
    public void CollectModeParksOnlyOnceEveryCoinIsTaken()
    {
        Save_score saves = Play.Level(m => { m.GameMode_Parking = false; m.GameMode_CollectAndParking = true; });
        // In collect mode, standing on the spot counts no park until both stars have been taken.
        Play.Stay("parking_spot_1_1", 200);
        Assert.Equal(0, Parking.TimesParked);
        Host.Trigger("OnTriggerEnter", "PickUpCoin");
        Host.Trigger("OnTriggerEnter", "PickUpCoin");
        Play.Stay("parking_spot_1_1", 160);
        Host.Frames(1);
        Assert.Equal(1, Parking.TimesParked);
        Assert.True(saves.level_comp);
        Assert.Contains("1_1/Win/2/-1", Analytics.gua.events);
    }

    [Fact]
    public void ParkMultipleWinsOnlyAfterTimesToPark()
    {
        Save_score saves = Play.Level(m => { m.GameMode_Parking = false; m.GameMode_ParkMultiple = true; m.TimesToPark = 2; });
        Play.Stay("parking_spot_1_1", 160);
        Host.Frames(1);
        Assert.False(saves.level_comp);
        Play.Stay("parking_spot_1_2", 160);
        Host.Frames(1);
        Assert.True(saves.level_comp);
    }

    [Fact]
    public void NoAdWithDisableAdsAndEveryTenthWinStartsASale()
    {
        // nextspecialofftime starts at 9, and after this win it is expected to be back at 0.
        Play.Level(before: s => { PlayerPrefs.SetInt("DisableAds", 1); PlayerPrefs.SetInt("nextspecialofftime", 9); });
        Play.Stay("parking_spot_1_1", 160);
        Host.Frames(1);
        Assert.Empty(AdmobAd.asked);
        // The sale end is expected about 600 ahead of the current Unix time, and the lower bound
        // of 598 allows for time passing during the test.
        Assert.InRange(PlayerPrefs.GetInt("saletime") - sale.GetUnixTime(), 598, 600);
        Assert.Equal(0, PlayerPrefs.GetInt("nextspecialofftime"));
    }

    [Fact]
    public void AHitCrashesTheCarAfterASecond()
    {
        Save_score saves = Play.Level(before: s => PlayerPrefs.SetInt("LoginGooglePlus", 1));
        // A collision with Terrain leaves the health at 1, but a Wall takes it to 0 and plays the
        // crash sound.
        Host.Collide(new GameObject("Terrain"));
        Assert.Equal(1, Parking.HealthAmmount);
        Host.Collide(new GameObject("Wall"));
        Assert.Equal(1, Play.Played(Hud, "CarCrashSource"));
        Assert.Equal(0, Parking.HealthAmmount);
        // The failure does not come at once: it has not happened after 20 frames but has after 60,
        // and then the game is paused and the car is marked crashed.
        Host.Frames(20);
        Assert.False(saves.level_failed);
        Host.Frames(40);
        Assert.True(saves.level_failed);
        Assert.True(saves.Pause);
        Assert.True(Parking.Crashed);
        Assert.Equal(1, saves.TotalCarCrash);
        // ach_37 is only expected because LoginGooglePlus was set before the level started. The
        // first crash asks for no ad.
        Assert.Contains("ach_37", PlayGameServices.unlocked);
        Assert.Empty(AdmobAd.asked);

        // A further hit after the crash plays no second crash sound.
        Host.Collide(new GameObject("Wall"));
        Assert.Equal(1, Play.Played(Hud, "CarCrashSource"));

        Application.LoadLevel("GameLevel");
        Host.Frames(2);
        Assert.False(saves.level_failed);
        // The second crash, on a reloaded level, raises the total to 2 and is the one that asks
        // for an interstitial.
        Host.Collide(new GameObject("Wall"));
        Host.Frames(60);
        Assert.Equal(2, saves.TotalCarCrash);
        Assert.Contains("LoadInterstitialAd", AdmobAd.asked);
    }

    [Fact]
    public void CrashAdsStayOffWithDisableAds()
    {
        // With DisableAds set, no ad is asked for even though showadgameovern is also set.
        Play.Level(before: s => { PlayerPrefs.SetInt("DisableAds", 1); PlayerPrefs.SetInt("showadgameovern", 1); });
        Host.Collide(new GameObject("Wall"));
        Host.Frames(60);
        Assert.Empty(AdmobAd.asked);
    }

    [Fact]
    public void TheHealthBarNarrowsWithEachHitAndRestores()
    {
        Play.Level(m => { m.HealthBar = true; m.HealthAmmount = 4; });
        Host.Collide(new GameObject("Wall"));
        Assert.Equal(3, Parking.HealthAmmount);
        // Four health points map to a bar of 200, so one hit leaves 3 and a width of 150. An
        // out-of-range value passed to ChangeHealthBarWidth gives the full 200.
        Assert.Equal(150, Play.Get<UITexture>("HealthBar").width);
        Parking.ChangeHealthBarWidth(123456);
        Assert.Equal(200, Play.Get<UITexture>("HealthBar").width);
    }

    [Fact]
    public void TheTutorialFollowsTheGearAndCameraSwipes()
    {
        Save_score saves = Play.Level(before: s => s.Tutorial = true);
        TutorialScript tutorial = Play.Get<TutorialScript>("NGUI_Tutorial");
        Assert.True(tutorial.Tut_1.activeSelf);
        // An up swipe on the camera does not move the first tutorial step on; only the gear swipe
        // down does.
        Host.Swipe("CamTop", EasyTouch.SwipeType.Up);
        Assert.True(tutorial.Tut_1.activeSelf);
        Host.Swipe("GearBox", EasyTouch.SwipeType.Down);
        Assert.True(tutorial.Tut_2.activeSelf);
        tutorial.gameObject.SendMessage("NextTutorial");
        Assert.True(tutorial.Tut_3.activeSelf);
        // A right camera swipe closes the last step and sets the tutorial flags to finished.
        Host.Swipe("CamTop", EasyTouch.SwipeType.Right);
        Assert.False(tutorial.Tut_3.activeSelf);
        Assert.False(saves.Tutorial);
        Assert.True(saves.TutorialFinished);
    }

    [Fact]
    public void NguiSteeringTurnsWithTheHudFingerAndResets()
    {
        Play.Level();
        GameObject wheel = GameObject.Find("NGUI_Wheel");
        NGUI_Steering steering = wheel.GetComponent<NGUI_Steering>();
        Finger(200, 300);
        // The NGUI wheel needs OnPress before the drag, and it reads the same HUD finger
        // positions, so this quarter turn gives the same 0.18 and 270 as the HUD wheel.
        wheel.SendMessage("OnPress", true);
        Finger(300, 200);
        wheel.SendMessage("OnDrag", new Vector2(100, -100));
        Assert.Equal(0.18f, steering.wheelAngleScaledToOne, 3);
        Assert.Equal(270, wheel.transform.eulerAngles.z, 3);

        wheel.SendMessage("OnPress", false);
        Host.Frames(10);
        Assert.Equal(0, steering.wheelAngleScaledToOne);

        wheel.SendMessage("OnPress", true);
        Finger(200, 300);
        wheel.SendMessage("OnDrag", new Vector2(-100, 100));
        // reset() clears the angle at once, without waiting for the spring-back.
        steering.reset();
        Assert.Equal(0, steering.wheelAngleScaledToOne);
    }
}
