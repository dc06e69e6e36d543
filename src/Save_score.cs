/*
 * Holds the player's money, car ownership, level progress, counters and run flags in one
 * ScriptableObject. save_on_android copies the lasting values to PlayerPrefs by reflection on
 * field names; save_progress marks the level done, raises the area's unlocked count, then saves.
 * AddStar, UnlockItem and DecreaseMoney change only the in-memory values.
 */
using UnityEngine;

/// <summary>
/// The player's progress, one asset shared by every scene's scripts through their saves field.
/// </summary>
public class Save_score : ScriptableObject
{
    public int Money;
    public int SelectedCar = 1;
    public int PlayArea = 1;
    public int current_lvl = 1;
    public bool Bought_Car_1 = true;
    public bool Bought_Car_2;
    public bool Bought_Car_3;
    public bool Bought_Car_4;
    public bool Bought_Car_5;
    public bool Bought_Car_6;
    public bool Bought_Car_7;
    public bool Bought_Car_8;
    public bool Bought_Car_9;
    public bool Bought_Car_10;
    public bool Bought_Car_11;
    public bool Bought_Car_12;
    public bool Bought_Car_13;
    public bool Bought_Car_14;
    public bool CustomLicensePlate;
    public string LicensePlate = "";
    public int Area_1_LevelsUnlocked = 1;
    public int Area_2_LevelsUnlocked = 1;
    public int Area_3_LevelsUnlocked = 1;
    public int Area_4_LevelsUnlocked = 1;
    public int TotalLevelsPlayed;
    public int TotalStarsCollected;
    public int TotalCarCrash;
    public int TotalUsedFlashback;
    public int TotalUsedLevelSkip;
    public int StarsCollected;
    public int TotalStars;
    public int current_score;
    public bool Pause;
    public bool level_comp;
    public bool level_failed;
    public bool FlashBackUsed;
    public bool PickupShowObject_on = true;
    public bool Tutorial;
    public bool TutorialFinished;
    public bool FirstSpend;
    public string game_mode = "";
    public string AdmobAdCode = "";
    public Vector3 CarVel;

    /// <summary>
    /// Writes the progress that must outlive the game to PlayerPrefs, each value under its field's
    /// name.
    /// </summary>
    public void save_on_android()
    {
        // Each listed name must be an int field: GetField returns null for a missing one and the
        // cast fails for another type.
        string[] keys = { "Money", "SelectedCar", "Area_1_LevelsUnlocked", "Area_2_LevelsUnlocked", "Area_3_LevelsUnlocked", "Area_4_LevelsUnlocked",
            "TotalLevelsPlayed", "TotalStarsCollected", "TotalCarCrash", "TotalUsedFlashback", "TotalUsedLevelSkip" };
        foreach (string key in keys)
            PlayerPrefs.SetInt(key, (int)GetType().GetField(key).GetValue(this));
        // Bools are stored as 1 for true and 0 for false.
        for (int i = 1; i <= 14; i++)
            PlayerPrefs.SetInt("Bought_Car_" + i, (bool)GetType().GetField("Bought_Car_" + i).GetValue(this) ? 1 : 0);
        PlayerPrefs.SetInt("CustomLicensePlate", CustomLicensePlate ? 1 : 0);
        PlayerPrefs.SetString("LicensePlate", LicensePlate);
    }

    /// <summary>
    /// The level is won: the next level of the area (an area has 25) is unlocked and saved.
    /// </summary>
    public void save_progress()
    {
        level_comp = true;
        // PlayArea picks the field, 2 giving Area_2_LevelsUnlocked; a value outside 1 to 4 has no
        // field and throws.
        System.Reflection.FieldInfo unlocked = GetType().GetField("Area_" + PlayArea + "_LevelsUnlocked");
        // Never lowers the count: PlayArea 1, current_lvl 3 and Area_1_LevelsUnlocked 2 give 4;
        // current_lvl 25 stays capped at 25; replaying level 1 with 5 unlocked leaves 5.
        if ((int)unlocked.GetValue(this) < System.Math.Min(current_lvl + 1, 25))
            unlocked.SetValue(this, System.Math.Min(current_lvl + 1, 25));
        save_on_android();
    }

    public void AddStar(int n)
    {
        // Counts into both the level's stars and the running total.
        StarsCollected += n;
        TotalStarsCollected += n;
    }

    public void UnlockItem(string item, int number, int car)
    {
        // Only "Car" and "LicensePlate" change anything here; other items leave the asset
        // unchanged.
        if (item == "Car")
            GetType().GetField("Bought_Car_" + number).SetValue(this, true);
        if (item == "LicensePlate")
            CustomLicensePlate = true;
    }

    public void DecreaseMoney(int amount)
    {
        // No lower bound: an amount above Money leaves it negative.
        Money -= amount;
    }

    public void more_games_fun()
    {
        Application.OpenURL("market://search?q=pub:com.example");
    }
}
