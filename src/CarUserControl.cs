/*
 * Keeps, for each car, which wheels, paints, wheel colours, glass and decals are owned and which
 * of each is selected, persisting both in PlayerPrefs under keys prefixed with the car's prefab
 * name. Awake loads owned flags and saved selections and snapshots the selections; UnlockItem
 * marks a part owned and saves, SetCarCustomization writes only owned selections, and
 * BackToOriginal restores the snapshot. Each access goes through reflection on field names built
 * from the Parts list.
 */
using UnityEngine;

/// <summary>
/// A car's parts: which of each it owns and which it shows. Both are kept in PlayerPrefs under the
/// car, so a part bought once stays owned whenever the car is spawned again.
/// </summary>
public class CarUserControl : MonoBehaviour
{
    public bool Bought_Wheels_1 = true;
    public bool Bought_Wheels_2;
    public bool Bought_Wheels_3;
    public bool Bought_Wheels_4;
    public bool Bought_Wheels_5;
    public bool Bought_Wheels_6;
    public bool Bought_Wheels_7;
    public bool Bought_Wheels_8;
    public bool Bought_Wheels_9;
    public bool Bought_Wheels_10;
    public bool Bought_Wheels_11;
    public bool Bought_Wheels_12;
    public bool Bought_Wheels_13;
    public bool Bought_Wheels_14;
    public bool Bought_Paint_1 = true;
    public bool Bought_Paint_2;
    public bool Bought_Paint_3;
    public bool Bought_Paint_4;
    public bool Bought_Paint_5;
    public bool Bought_Paint_6;
    public bool Bought_Paint_7;
    public bool Bought_Paint_8;
    public bool Bought_Paint_9;
    public bool Bought_Paint_10;
    public bool Bought_WheelsColor_1 = true;
    public bool Bought_WheelsColor_2;
    public bool Bought_WheelsColor_3;
    public bool Bought_WheelsColor_4;
    public bool Bought_WheelsColor_5;
    public bool Bought_WheelsColor_6;
    public bool Bought_WheelsColor_7;
    public bool Bought_WheelsColor_8;
    public bool Bought_WheelsColor_9;
    public bool Bought_WheelsColor_10;
    public bool Bought_Glass_1 = true;
    public bool Bought_Glass_2;
    public bool Bought_Glass_3;
    public bool Bought_Glass_4;
    public bool Bought_Glass_5;
    public bool Bought_Glass_6;
    public bool Bought_Glass_7;
    public bool Bought_Glass_8;
    public bool Bought_Glass_9;
    public bool Bought_Glass_10;
    public bool Bought_Decals_1 = true;
    public bool Bought_Decals_2;
    public bool Bought_Decals_3;
    public bool Bought_Decals_4;
    public bool Bought_Decals_5;
    public bool Bought_Decals_6;
    public bool Bought_Decals_7;
    public int SelectedWheels = 1;
    public int SelectedPaint = 1;
    public int SelectedWheelsColor = 1;
    public int SelectedGlass = 1;
    public int SelectedDecals = 1;
    [HideInInspector]
    public int OriginalSelectedWheels = 1;
    [HideInInspector]
    public int OriginalSelectedPaint = 1;
    [HideInInspector]
    public int OriginalSelectedWheelsColor = 1;
    [HideInInspector]
    public int OriginalSelectedGlass = 1;
    [HideInInspector]
    public int OriginalSelectedDecals = 1;
    public GameObject Body;

    /// <summary>
    /// Each entry must match the field stems Bought_&lt;part&gt;_n, Selected&lt;part&gt; and
    /// OriginalSelected&lt;part&gt;, or GetField returns null and the reflection calls throw.
    /// </summary>
    static readonly string[] Parts = { "Wheels", "Paint", "WheelsColor", "Glass", "Decals" };

    /// <summary>
    /// Spawned copies share keys with their prefab: on "Car_1(Clone)", Key("SelectedPaint") is
    /// "Car_1_SelectedPaint".
    /// </summary>
    string Key(string field)
    {
        return name.Replace("(Clone)", "") + "_" + field;
    }

    void Awake()
    {
        foreach (System.Reflection.FieldInfo field in GetType().GetFields())
        {
            // Stored flags can only turn ownership on; a flag left true by its declaration stays
            // true.
            if (field.Name.StartsWith("Bought_") && PlayerPrefs.GetInt(Key(field.Name)) == 1)
                field.SetValue(this, true);
        }
        foreach (string part in Parts)
        {
            // Numbers start at 1, and GetInt gives 0 for a missing key, so only a stored value
            // above 0 replaces the default.
            if (PlayerPrefs.GetInt(Key("Selected" + part)) > 0)
                GetType().GetField("Selected" + part).SetValue(this, PlayerPrefs.GetInt(Key("Selected" + part)));
            // The loaded choice becomes the snapshot that BackToOriginal returns to.
            GetType().GetField("OriginalSelected" + part).SetValue(this, GetType().GetField("Selected" + part).GetValue(this));
        }
    }

    /// <summary>
    /// The item names differ from the field names: "Wheel" owns Bought_Wheels_n, "Decal" Bought_Decals_n.
    /// </summary>
    public void UnlockItem(string item, int number)
    {
        // UnlockItem("Wheel", 2) sets Bought_Wheels_2 and ("Paint", 3) sets Bought_Paint_3; a
        // number with no field throws.
        string field = "Bought_" + (item == "Wheel" ? "Wheels" : item == "Decal" ? "Decals" : item) + "_" + number;
        GetType().GetField(field).SetValue(this, true);
        PlayerPrefs.SetInt(Key(field), 1);
        SetCarCustomization();
    }

    /// <summary>
    /// Keeps the shown parts that are owned, so the car comes back with them; a preview of an
    /// unowned part is not kept.
    /// </summary>
    public void SetCarCustomization()
    {
        foreach (string part in Parts)
        {
            int selected = (int)GetType().GetField("Selected" + part).GetValue(this);
            // A selected number with no Bought field, such as SelectedPaint 11, throws here.
            if ((bool)GetType().GetField("Bought_" + part + "_" + selected).GetValue(this))
                PlayerPrefs.SetInt(Key("Selected" + part), selected);
        }
    }

    /// <summary>
    /// Undoes previews made since Awake, then saves whichever restored choices are owned.
    /// </summary>
    public void BackToOriginal()
    {
        foreach (string part in Parts)
            GetType().GetField("Selected" + part).SetValue(this, GetType().GetField("OriginalSelected" + part).GetValue(this));
        SetCarCustomization();
    }
}
