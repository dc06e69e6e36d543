// The start: plays Unity's part for a short run of the menu, the garage and a level, through the
// host's input only, and prints what the game's scripts did.
using System;
using System.Linq;
using UnityEngine;

class Program
{
    static void Main()
    {
        // Begin wipes the engine, the service records and the saves, builds the menu and runs one
        // frame, so the clicks below meet started scripts.
        Save_score saves = Scenes.Begin();

        Console.WriteLine("== menu");
        Host.Click("LoginYes");
        Host.Click("ach_btn");
        // Set on the shared Save_score before Send_btn is clicked; the scores printed next show
        // what that click did with them.
        saves.game_mode = "high";
        saves.current_score = 1200;
        Host.Click("Send_btn");
        MenuSongScript song = GameObject.Find("MenuSong").GetComponent<MenuSongScript>();
        Console.WriteLine("signed in: " + PlayGameServices.isSignedIn() + ", shown: " + string.Join(", ", PlayGameServices.shown)
            + ", scores: " + string.Join(", ", PlayGameServices.scores.Select(s => s.Key + "=" + s.Value)));
        Console.WriteLine("music: menu " + song.MenuSongSoundSource.volume + ", game " + song.GameSongSoundSource.volume);

        Console.WriteLine("== garage");
        Application.LoadLevel("CustomizeMenu");
        // One frame lets the garage's scripts start before the first click.
        Host.Frames(1);
        Host.Click("Rate_Later");
        Host.Click("SelectPaintMenu");
        Host.Click("Icon_9");
        // The spawned car carries the prefab's name with Unity's "(Clone)" suffix.
        CarUserControl car = GameObject.Find("Car_1(Clone)").GetComponent<CarUserControl>();
        Console.WriteLine("previewing paint " + car.SelectedPaint + ", price " + GameObject.Find("CostLabel").GetComponent<UILabel>().text);
        Host.Click("Icon_Unlock");
        Console.WriteLine("bought paint 3: " + car.Bought_Paint_3 + ", money " + GameObject.Find("MoneyLabel").GetComponent<UILabel>().text
            + ", achievements: " + string.Join(", ", PlayGameServices.unlocked));
        Host.Click("DoneButton");
        Host.Click("SelectPlay");
        Console.WriteLine("SelectPlay loads " + Application.loadedLevelName);

        Console.WriteLine("== level");
        // The run loads GameLevel itself, and two frames pass before Host.Car reads the spawned
        // car.
        Application.LoadLevel("GameLevel");
        Host.Frames(2);
        Console.WriteLine("music: menu " + song.MenuSongSoundSource.volume + ", game " + song.GameSongSoundSource.volume);
        CarController driven = Host.Car().GetComponent<CarController>();
        ParkingSpot parking = Host.Car().GetComponent<ParkingSpot>();
        Host.Hold("GasButton", 40);
        Console.WriteLine("after the gas: GearMode " + driven.GearMode + ", speed " + driven.CurrentSpeed.ToString("0.0"));
        Host.Trigger("OnTriggerEnter", "PickUpCoin");
        Console.WriteLine("stars " + GameObject.Find("CollectedStarsLabel").GetComponent<UILabel>().text + ", score " + saves.current_score);
        Host.Hold("BrakeButton", 20);
        Console.WriteLine("after the brake: speed " + driven.CurrentSpeed.ToString("0.0"));
        string countdown = "";
        // Each frame keeps the car inside both hit markers and parking_spot_1_1 (level 1, spot 1
        // as Scenes.GameLevel names it); the loop ends on level_comp or after 200 frames.
        for (int i = 0; i < 200 && !saves.level_comp; i++)
        {
            Host.Trigger("OnTriggerStay", "HIT1");
            Host.Trigger("OnTriggerStay", "HIT2");
            Host.Trigger("OnTriggerStay", "parking_spot_1_1");
            Host.Frames(1);
            string shown = GameObject.Find("TimeLabel").GetComponent<UILabel>().text;
            // Only changes of the label are kept: texts "3", "3", "2", "1" give countdown "321",
            // and an empty label adds nothing.
            if (shown != "" && !countdown.EndsWith(shown)) countdown += shown;
        }
        Console.WriteLine("countdown " + countdown + ", TimesParked " + parking.TimesParked + ", level_comp " + saves.level_comp
            + ", area 1 unlocked to " + saves.Area_1_LevelsUnlocked);
        // Lists every ad request and analytics event recorded since Begin cleared them.
        Console.WriteLine("ads: " + string.Join(", ", AdmobAd.asked) + "; analytics: " + string.Join(", ", Analytics.gua.events));
    }
}
