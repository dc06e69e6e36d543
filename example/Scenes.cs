// The scenes, built as Unity would load them from the project's scene files: these stand in for
// Unity's scenes and prefabs. Objects are laid out in screen pixels, so a click at an object's
// position hits it and nothing else.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene's objects and wires their scripts; Begin hands Build to Application as the
/// scene builder.
/// </summary>
public static class Scenes
{
    // The one Save_score asset that every scene's scripts reference.
    public static Save_score saves;
    /// <summary>
    /// Next free grid cell for buttons placed without coordinates; reset to 0 on each scene build.
    /// </summary>
    static int cell;
    /// <summary>
    /// First object built under each name in the current scene, looked up by Wire; cleared per
    /// scene, so names from an earlier scene or from the prefabs never match.
    /// </summary>
    static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

    // A fresh install: no objects, no saved values; then the game starts on the menu.
    public static Save_score Begin()
    {
        Engine.Reset();
        PlayGameServices.Reset();
        // The recorders are cleared so the run's printouts hold only calls made from here on.
        AdmobAd.asked.Clear();
        Unibiller.asked.Clear();
        Analytics.gua.events.Clear();
        // One new asset per run, kept in the static field and handed to scripts by Wire and by
        // direct assignment.
        saves = ScriptableObject.CreateInstance<Save_score>();
        saves.Money = 1000;
        saves.AdmobAdCode = "ca-app-pub-0000000000000000/0000000000";
        // Prefabs are registered before the first load so they exist in Resources when a scene is
        // built.
        RegisterPrefabs();
        Application.sceneBuilder = Build;
        Application.LoadLevel("menu");
        // One frame after the menu loads, so its scripts have started before Begin returns.
        Engine.Frame();
        return saves;
    }

    public static void Build(string name)
    {
        // Layout and name lookup start empty for each scene; an unknown name gets a scene holding
        // just a UI camera.
        cell = 0;
        built.Clear();
        if (name == "menu") Menu();
        else if (name == "CustomizeMenu") Garage();
        else if (name == "GameLevel") GameLevel();
        else Camera("UICamera");
    }

    public static void Menu()
    {
        Camera("UICamera");
        Camera("Main Camera").tag = "MainCamera";
        MenuSongScript song = Obj("MenuSong").AddComponent<MenuSongScript>();
        song.MenuSong = Clip("MenuSong");
        song.GameSong = Clip("GameSong");
        Main settings = Obj("GAME_SETTINGS").AddComponent<Main>();
        // Ids are set by reflection: field LB_7 gets "lb_7" and ACH_46 gets "ach_46"; a missing
        // field makes GetField return null and SetValue throw.
        for (int i = 1; i <= 20; i++) settings.GetType().GetField("LB_" + i).SetValue(settings, "lb_" + i);
        for (int i = 1; i <= 46; i++) settings.GetType().GetField("ACH_" + i).SetValue(settings, "ach_" + i);
        GoogleScript google = Obj("GoogleGamesManager").AddComponent<GoogleScript>();
        // Wired before FirstLogin and the buttons exist, so only objects built above can be found.
        Wire(google);
        GameObject firstLogin = Obj("FirstLogin");
        Button("LoginYes", firstLogin);
        Button("LoginNo", firstLogin);
        foreach (string button in new[] { "ach_btn", "But_Achvs", "But_Scores", "Menu_Highscore_Button", "Send_btn" })
            Button(button);
    }

    public static void Garage()
    {
        Camera("UICamera");
        GameObject customCam = Obj("CustomCam");
        Camera("Main Camera", customCam).tag = "MainCamera";
        Label("MoneyLabel", null);
        GameObject select = Obj("SelectMenu");
        foreach (string button in new[] { "SelectCarMenu", "SelectPaintMenu", "SelectDecalsMenu", "SelectWheelMenu", "SelectGlassMenu", "SelectLicensePlateMenu", "SelectPlay" })
            Button(button, select);
        Obj("CarMenu");
        Button("SelectedBody_1", Obj("PaintMenu"));
        GameObject wheelMenu = Obj("WheelMenu");
        Button("SelectWheelB", wheelMenu);
        Button("SelectWheelColorB", wheelMenu);
        Obj("GlassMenu");
        GameObject plateMenu = Obj("LicensePlateMenu");
        Button("LicensePlateUnlock", Obj("PlateLock", plateMenu));
        Obj("PlateUnlock", plateMenu);
        Obj("LicensePlateInput", plateMenu).AddComponent<UIInput>().value = "PARK 01";
        GameObject holder = Obj("IconHolder");
        for (int i = 1; i <= 12; i++)
        {
            GameObject icon = Button("Icon_" + i, holder);
            // Icons 1 to 6 get textures btncar1 to btncar6 and icons 7 to 12 get btnpaint1 to
            // btnpaint6; Icon_9, for example, shows btnpaint3.
            Obj("Background", icon).AddComponent<UITexture>().mainTexture = Texture(i <= 6 ? "btncar" + i : "btnpaint" + (i - 6));
            Obj("Locked", icon);
        }
        // The price label is a child of the Icon_Unlock button, which takes the next free cell.
        Label("CostLabel", Button("Icon_Unlock"));
        foreach (string button in new[] { "Icon_Left", "Icon_Right", "DoneButton", "BackButton", "Shop_btn", "more_btn", "NextCar", "PreviousCar",
            "NextPaint", "PreviousPaint", "NextDecal", "PreviousDecal", "NextWheel", "PreviousWheel", "NextWheelColor", "PreviousWheelColor", "NextGlass", "PreviousGlass" })
            Button(button);
        // Each prompt and its buttons are built hidden; the buttons still use up grid cells like
        // visible ones.
        Prompt("NMM", "Money_No", "Money_Yes");
        Prompt("RGO", "Rate_Yes", "Rate_Later", "Rate_Never");
        Prompt("SpecialOffer", "OfferBG", "OfferQuit");
        Prompt("LimitedOffer", "LimitedBG", "LimitedQuit");

        CustomizeMenu menu = Obj("CustomizeMenu").AddComponent<CustomizeMenu>();
        // Wire runs after every object above exists; DoneB is set by hand because no object
        // carries that name.
        Wire(menu);
        menu.DoneB = GameObject.Find("DoneButton");
        // Car_Cost_n is 100 times (n + 1): Car_Cost_1 is 200 and Car_Cost_14 is 1500.
        for (int i = 1; i <= 14; i++) menu.GetType().GetField("Car_Cost_" + i).SetValue(menu, 100 * (i + 1));
        menu.PaintCost = 150;
        menu.LicensePlateCost = 250;
    }

    public static void GameLevel()
    {
        GameObject uiCamera = Camera("UICamera");
        GameObject rig = Obj("CameraRig");
        rig.AddComponent<TouchCameraOrbit>();
        GameObject cam = Camera("Main Camera", rig);
        cam.tag = "MainCamera";
        cam.AddComponent<CameraShake>();
        Obj("GAME_SETTINGS").AddComponent<Main>();
        // MainCarScript gets the shared saves directly, not through Wire.
        Obj("Car").AddComponent<MainCarScript>().saves = saves;
        Obj("World").AddComponent<World>();
        GameObject start = Obj("StartPos");
        start.transform.position = new Vector3(10, 0, 20);
        start.transform.eulerAngles = new Vector3(0, 90, 0);

        GameObject ui = Obj("UI Root");
        // The steering collider is 200 by 200 pixels around (200, 200), far larger than a button's
        // 60 by 60.
        Widget<UIWidget>("SteeringWheel", ui, 200, 200).gameObject.AddComponent<Collider>().size = new Vector2(200, 200);
        Widget<UISprite>("GearSwitcher", ui, 850, 300).spriteName = "gearboxGo";
        Button("GearBox", ui, 850, 150);
        Button("GasButton", ui, 1180, 150);
        Widget<UISprite>("gasbg", ui, 1180, 300).height = 120;
        Button("BrakeButton", ui, 1040, 150);
        Widget<UISprite>("brakebg", ui, 1040, 300).height = 120;
        Widget<UISprite>("bg", Button("CamTop", ui, 1180, 600), 1180, 600);
        Button("PauseButton", ui, 60, 660);
        GameObject pauseMenu = Obj("PauseMenu", ui);
        pauseMenu.SetActive(false);
        foreach (string label in new[] { "MoneyLabel", "TimeLabel", "CollectedStarsLabel", "HealthText" })
            Label(label, ui);
        Widget<UITexture>("HealthBar", ui, 640, 700).width = 200;
        Label("ScoreCounterScript", ui).gameObject.AddComponent<score_counter>();
        GameObject tutorialObject = Obj("NGUI_Tutorial", ui);
        for (int i = 1; i <= 3; i++) Obj("Tut_" + i, tutorialObject);
        TutorialScript tutorial = tutorialObject.AddComponent<TutorialScript>();
        // Wired after Tut_1 to Tut_3 are built, so its step fields find them.
        Wire(tutorial);
        Camera("FlareCamera", ui);
        NGUI_Steering steering = Widget<UIWidget>("NGUI_Wheel", ui, 200, 200).gameObject.AddComponent<NGUI_Steering>();
        steering.camera = uiCamera.camera;

        HUD_CameraScript hud = ui.AddComponent<HUD_CameraScript>();
        // Wire fills what it can by name; Cam, PauseMenu and UIcam are then set by hand,
        // overriding anything Wire put there.
        Wire(hud);
        hud.Cam = cam;
        hud.PauseMenu = pauseMenu;
        hud.UIcam = uiCamera.camera;
        ui.AddComponent<PauseMenuScript>().enabled = false;

        // Spot names use the current level: with current_lvl 1 they are parking_spot_1_1 to
        // parking_spot_1_3, at z 30, 40 and 50 along x 10, ahead of StartPos at z 20.
        for (int n = 1; n <= 3; n++)
        {
            GameObject spot = Obj("parking_spot_" + saves.current_lvl + "_" + n);
            spot.tag = "ParkingSpot";
            spot.layer = 13;
            spot.AddComponent<Collider>();
            spot.transform.position = new Vector3(10, 0, 20 + 10 * n);
        }
    }

    static void RegisterPrefabs()
    {
        // Fourteen car prefabs, Cars/Car_1 to Cars/Car_14, each with a Body child, CarController
        // and ParkingSpot given the shared saves, and a TextMesh under each plate.
        for (int i = 1; i <= 14; i++)
        {
            GameObject car = new GameObject("Car_" + i);
            Resources.Register("Cars/Car_" + i, car);
            car.AddComponent<Rigidbody>();
            CarUserControl control = car.AddComponent<CarUserControl>();
            // Obj also records these names in built, but Build clears it before any scene uses it.
            control.Body = Obj("Body", car);
            car.AddComponent<CarController>().saves = saves;
            car.AddComponent<ParkingSpot>().saves = saves;
            foreach (string plate in new[] { "LicensePlateFront", "LicensePlateBack" })
                Obj("TXT", Obj(plate, car)).AddComponent<TextMesh>();
        }
        // Three level prefabs under Levels/Level_1, each with two coins tagged Coin and both named
        // PickUpCoin, plus the markers HIT1 and HIT2.
        for (int lvl = 1; lvl <= 3; lvl++)
        {
            GameObject level = new GameObject("LevelObjects");
            Resources.Register("Levels/Level_1/LevelObjects_" + lvl, level);
            for (int c = 0; c < 2; c++)
            {
                GameObject coin = Obj("PickUpCoin", level);
                coin.tag = "Coin";
                coin.AddComponent<Collider>();
            }
            Obj("HIT1", level).AddComponent<Collider>();
            Obj("HIT2", level).AddComponent<Collider>();
        }
    }

    /// <summary>
    /// Only the first object of a name goes into built, so later duplicates are invisible to Wire.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (!built.ContainsKey(name)) built[name] = g;
        return g;
    }

    // A clickable object: a collider in its own cell of the screen, unless a place is given.
    static GameObject Button(string name, GameObject parent = null, float x = -1, float y = -1)
    {
        GameObject g = Obj(name, parent);
        // A negative x picks the next cell: 18 to a row, 70 pixels apart from (40, 680) rightward
        // then downward, so cell 17 is (1230, 680) and cell 20 is (180, 610).
        if (x < 0)
        {
            x = 40 + 70 * (cell % 18);
            y = 680 - 70 * (cell / 18);
            cell++;
        }
        g.transform.position = new Vector3(x, y, 0);
        // A 60-pixel collider in a 70-pixel cell leaves a 10-pixel gap, so neighbouring cells
        // never overlap.
        g.AddComponent<Collider>().size = new Vector2(60, 60);
        return g;
    }

    static GameObject Prompt(string name, params string[] buttons)
    {
        GameObject prompt = Obj(name);
        foreach (string button in buttons) Button(button, prompt);
        // Deactivated after its buttons are added, so the whole prompt starts hidden.
        prompt.SetActive(false);
        return prompt;
    }

    static T Widget<T>(string name, GameObject parent, float x, float y) where T : UIWidget, new()
    {
        GameObject g = Obj(name, parent);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<UILabel>();
    }

    static GameObject Camera(string name, GameObject parent = null)
    {
        GameObject g = Obj(name, parent);
        // Fully qualified because inside this class the bare name Camera refers to this method.
        g.AddComponent<UnityEngine.Camera>();
        return g;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    static Texture2D Texture(string name) { return new Texture2D { name = name }; }

    // Sets what the inspector holds: saves, each sound to a blank clip and each texture to a blank one
    // of its field's name, and each GameObject field to the object of that name built for the scene.
    static void Wire(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.FieldType == typeof(Save_score)) f.SetValue(script, saves);
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
            else if (f.FieldType == typeof(Texture2D)) f.SetValue(script, Texture(f.Name));
            else if (f.FieldType == typeof(GameObject) && built.ContainsKey(f.Name)) f.SetValue(script, built[f.Name]);
        }
    }
}
