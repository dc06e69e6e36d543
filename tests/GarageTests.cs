using UnityEngine;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Looked up on every access rather than held, so tests that load the scene again still reach
    /// the current menu.
    /// </summary>
    static CustomizeMenu Menu { get { return Play.Get<CustomizeMenu>("CustomizeMenu"); } }
    /// <summary>
    /// Unity appends "(Clone)" to instantiated objects, so car n is found as "Car_n(Clone)".
    /// </summary>
    static CarUserControl Car(int n) { return Play.Get<CarUserControl>("Car_" + n + "(Clone)"); }

    /// <summary>
    /// Name of the texture in icon slot i, which tells which entry a scrolled list shows there.
    /// </summary>
    static string Slot(int i)
    {
        return GameObject.Find("Icon_" + i).transform.Find("Background").GetComponent<UITexture>().mainTexture.name;
    }

    static bool Locked(int i)
    {
        return GameObject.Find("Icon_" + i).transform.Find("Locked").gameObject.activeSelf;
    }

    [Fact]
    public void TheGarageOpensOnTheSavedCar()
    {
        Save_score saves = Play.Garage(s => { s.Bought_Car_3 = true; s.SelectedCar = 3; });
        Assert.NotNull(Car(3));
        Assert.Null(GameObject.Find("Car_1(Clone)"));
        Assert.Equal(3, Menu.OriginalSelectedCar);
        Assert.Equal(3, saves.SelectedCar);
        Assert.True(GameObject.Find("SelectMenu").activeSelf);
        Assert.Equal("1000", Play.Text("MoneyLabel"));
        // The shown car is owned, so there is nothing to unlock.
        Assert.Null(GameObject.Find("Icon_Unlock"));
    }

    [Fact]
    public void ChoosingACarShowsItsBadgeAndPrice()
    {
        Save_score saves = Play.Garage();
        Host.Click("SelectCarMenu");
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Host.Click("Icon_2");
        Assert.NotNull(Car(2));
        Assert.Equal(2, saves.SelectedCar);
        Assert.Equal("300", Play.Text("CostLabel"));
        Host.Click("NextCar");
        Assert.Equal(3, saves.SelectedCar);
        Assert.Equal("400", Play.Text("CostLabel"));
        Host.Click("PreviousCar");
        Host.Click("PreviousCar");
        Host.Click("PreviousCar");
        // From car 3, three steps back pass car 1 and wrap to car 14, the last.
        Assert.Equal(14, saves.SelectedCar);
        Assert.Equal("1500", Play.Text("CostLabel"));
    }

    [Fact]
    public void EachListScrollsToItsLastItemAndBack()
    {
        Play.Garage();
        Host.Click("SelectCarMenu");
        // Twelve clicks are more than needed. With six slots and fourteen cars the last window
        // starts at car 9 (14 - 6 + 1), so the extra clicks show that scrolling stops at the end.
        for (int i = 0; i < 12; i++) Host.Click("Icon_Right");
        Assert.Equal("btncar9", Slot(1));
        Assert.Equal("btncar14", Slot(6));
        for (int i = 0; i < 12; i++) Host.Click("Icon_Left");
        Assert.Equal("btncar1", Slot(1));

        Host.Click("DoneButton");
        Host.Click("SelectWheelMenu");
        // Slots 7 to 12 here are a second row drawn with paint icons; with ten entries it ends on
        // btnpaint10 in slot 12.
        for (int i = 0; i < 12; i++) Host.Click("Icon_Right");
        Assert.Equal("btnwheel14", Slot(6));
        Assert.Equal("btnpaint10", Slot(12));

        Host.Click("DoneButton");
        Host.Click("SelectPaintMenu");
        for (int i = 0; i < 12; i++) Host.Click("Icon_Right");
        // Seven decals over six slots end on btndecail7 in slot 6.
        Assert.Equal("btndecail7", Slot(6));

        Host.Click("DoneButton");
        Host.Click("SelectGlassMenu");
        for (int i = 0; i < 12; i++) Host.Click("Icon_Right");
        // Ten glasses over six slots leave the last window at glass 5 to 10.
        Assert.Equal("btnglass5", Slot(1));
        Assert.Equal("btnglass10", Slot(6));
    }

    [Fact]
    public void APartIsPreviewedWithItsPriceAndRevertedByBack()
    {
        Play.Garage();
        Host.Click("SelectPaintMenu");
        Assert.True(Menu.EditPaint);
        // Paints sit in slots 7 to 12, so Icon_9 is paint 3 and Icon_7 is the owned paint 1.
        Host.Click("Icon_9");
        Assert.Equal(3, Car(1).SelectedPaint);
        Assert.Equal("150", Play.Text("CostLabel"));
        Assert.True(Locked(9));
        Assert.False(Locked(7));
        Host.Click("BackButton");
        Assert.Equal(1, Car(1).SelectedPaint);
        Assert.Null(GameObject.Find("Icon_Unlock"));
        Host.Frames(30);
        Assert.False(Menu.EditPaint);
        Assert.InRange(GameObject.Find("CustomCam").transform.localEulerAngles.y, 168, 170);
    }

    [Fact]
    public void NextAndPreviousStepThroughThePartsAndWrap()
    {
        Play.Garage();
        Host.Click("SelectWheelMenu");
        Host.Click("NextWheel");
        Host.Click("NextWheel");
        Assert.Equal(3, Car(1).SelectedWheels);
        Host.Click("PreviousWheel");
        Host.Click("PreviousWheel");
        Host.Click("PreviousWheel");
        // 3, 2, 1, then 14: stepping back past the first wheel wraps to the last one, which is not
        // owned, so the unlock icon appears.
        Assert.Equal(14, Car(1).SelectedWheels);
        Assert.NotNull(GameObject.Find("Icon_Unlock"));
        // Decals wrap both ways across their seven entries.
        Host.Click("PreviousDecal");
        Assert.Equal(7, Car(1).SelectedDecals);
        Host.Click("NextDecal");
        Assert.Equal(1, Car(1).SelectedDecals);
        Host.Click("PreviousPaint");
        Assert.Equal(10, Car(1).SelectedPaint);
        Host.Click("PreviousWheelColor");
        Assert.Equal(10, Car(1).SelectedWheelsColor);
        Host.Click("NextGlass");
        Assert.Equal(2, Car(1).SelectedGlass);
    }

    [Fact]
    public void ABoughtPartStaysOwnedAcrossCarsAndInALevel()
    {
        Save_score saves = Play.Garage();
        Host.Click("SelectPaintMenu");
        Host.Click("Icon_9");
        Host.Click("Icon_Unlock");
        Assert.True(Car(1).Bought_Paint_3);
        // Starting money 1000 minus the 150 for paint 3.
        Assert.Equal(850, saves.Money);
        Assert.Equal(850, PlayerPrefs.GetInt("Money"));
        Assert.Equal("850", Play.Text("MoneyLabel"));
        Assert.False(Locked(9));

        // Leaving car 1 and coming back must keep both the bought paint and its selection.
        Host.Click("DoneButton");
        Host.Click("NextCar");
        Host.Click("PreviousCar");
        Assert.True(Car(1).Bought_Paint_3);
        Assert.Equal(3, Car(1).SelectedPaint);

        // The car spawned in the level carries the same paint and ownership.
        Application.LoadLevel("GameLevel");
        Host.Frames(2);
        Assert.True(Host.Car().GetComponent<CarUserControl>().Bought_Paint_3);
        Assert.Equal(3, Host.Car().GetComponent<CarUserControl>().SelectedPaint);
    }

    [Fact]
    public void BuyingACarStartsTheSpecialOffer()
    {
        Save_score saves = Play.Garage();
        Host.Click("SelectCarMenu");
        Host.Click("Icon_2");
        Host.Click("Icon_Unlock");
        Assert.True(saves.Bought_Car_2);
        Assert.Equal(1, PlayerPrefs.GetInt("Bought_Car_2"));
        // 1000 minus the 300 for car 2.
        Assert.Equal(700, saves.Money);
        Assert.False(Locked(2));
        Assert.True(GameObject.Find("SpecialOffer").activeSelf);
        // The offer only sends a billing request for pack_9. The request alone credits nothing, so
        // money stays at 700.
        Host.Click("OfferBG");
        Assert.Equal(new[] { "pack_9" }, Unibiller.asked.ToArray());
        Assert.Equal(700, saves.Money);
        Assert.Null(GameObject.Find("SpecialOffer"));
    }

    [Fact]
    public void WithoutEnoughMoneyThePromptOffersTheShop()
    {
        Save_score saves = Play.Garage(s => s.Money = 50);
        // Held from before the Shop scene loads, so the glass can still be checked after leaving.
        CarUserControl car = Car(1);
        Host.Click("SelectGlassMenu");
        Host.Click("Icon_2");
        Host.Click("Icon_Unlock");
        Assert.False(Car(1).Bought_Glass_2);
        Assert.True(GameObject.Find("NMM").activeSelf);
        Host.Click("Money_No");
        Assert.Null(GameObject.Find("NMM"));
        Host.Click("Icon_Unlock");
        Host.Click("Money_Yes");
        // The unbought glass preview is dropped before going to the shop, and no money is spent.
        Assert.Equal(1, car.SelectedGlass);
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal(50, saves.Money);
    }

    [Fact]
    public void ThePlateIsBoughtThenTyped()
    {
        Save_score saves = Play.Garage();
        Host.Click("SelectLicensePlateMenu");
        Assert.True(GameObject.Find("PlateLock").activeSelf);
        // Typing is disabled until the plate is bought.
        Assert.False(Play.Get<UIInput>("LicensePlateInput").enabled);
        Host.Click("LicensePlateUnlock");
        Assert.True(saves.CustomLicensePlate);
        // The plate costs 250 (1000 - 750).
        Assert.Equal(750, saves.Money);
        Assert.True(Play.Get<UIInput>("LicensePlateInput").enabled);
        Assert.True(GameObject.Find("PlateUnlock").activeSelf);
        Assert.Null(GameObject.Find("PlateLock"));
        Play.Get<UIInput>("LicensePlateInput").value = "NEW 123";
        // One frame lets the typed text reach both plate meshes.
        Host.Frames(1);
        Assert.Equal("NEW 123", Car(1).transform.Find("LicensePlateFront").Find("TXT").GetComponent<TextMesh>().text);
        Assert.Equal("NEW 123", Car(1).transform.Find("LicensePlateBack").Find("TXT").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void PlayNeedsEverythingShownToBeOwned()
    {
        Play.Garage();
        // Car 2 is not owned, so Play keeps the player in the garage.
        Host.Click("NextCar");
        Host.Click("SelectPlay");
        Assert.Equal("CustomizeMenu", Application.loadedLevelName);
        Host.Click("PreviousCar");
        Host.Click("SelectPlay");
        Assert.Equal("level_selection", Application.loadedLevelName);
    }

    [Fact]
    public void BackClosesPromptsThenMenusThenLeaves()
    {
        // AskForRating 0 opens the rating prompt (RGO) on arrival. Money 0 makes the paint
        // purchase open the no-money prompt (NMM) as well.
        Play.Garage(s => { s.Money = 0; PlayerPrefs.SetInt("AskForRating", 0); });
        Host.Click("SelectPaintMenu");
        Host.Click("Icon_8");
        Host.Click("Icon_Unlock");
        Assert.True(GameObject.Find("RGO").activeSelf);
        // Back closes only the topmost prompt and leaves the rating unanswered.
        Host.Click("BackButton");
        Assert.Null(GameObject.Find("RGO"));
        Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));
        Assert.NotNull(GameObject.Find("NMM"));
        Host.Key(KeyCode.Escape);
        Assert.Null(GameObject.Find("NMM"));
        // Closing the prompt keeps the preview. The next Back reverts to the owned paint 1 but
        // stays in the paint menu.
        Assert.Equal(2, Car(1).SelectedPaint);
        Host.Click("BackButton");
        Assert.Equal(1, Car(1).SelectedPaint);
        Assert.NotNull(GameObject.Find("PaintMenu"));
        Host.Click("BackButton");
        Assert.True(GameObject.Find("SelectMenu").activeSelf);
        Host.Click("BackButton");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void BackFromAnUnownedCarReturnsToTheOriginalOne()
    {
        Save_score saves = Play.Garage(s => { s.Bought_Car_5 = true; s.SelectedCar = 5; });
        // Two steps from car 5 reach car 7, which is not owned.
        Host.Click("NextCar");
        Host.Click("NextCar");
        Assert.Equal(7, saves.SelectedCar);
        Host.Click("BackButton");
        Assert.Equal(5, saves.SelectedCar);
        // Unity destroys objects at the end of the frame, so the previewed car is only gone after
        // one frame.
        Host.Frames(1);
        Assert.NotNull(Car(5));
        Assert.Null(GameObject.Find("Car_7(Clone)"));
    }

    [Fact]
    public void OnlyOwnedChoicesBecomeTheOriginalOnes()
    {
        // 5000 covers glass 4 without the no-money prompt.
        Play.Garage(s => s.Money = 5000);
        Host.Click("SelectGlassMenu");
        Host.Click("Icon_4");
        // A preview alone leaves the original choice at 1. Only buying glass 4 moves it, and
        // previewing glass 5 afterwards leaves it at 4, which Back restores.
        Assert.Equal(1, Car(1).OriginalSelectedGlass);
        Host.Click("Icon_Unlock");
        Assert.Equal(4, Car(1).OriginalSelectedGlass);
        Host.Click("Icon_5");
        Assert.Equal(4, Car(1).OriginalSelectedGlass);
        Host.Click("BackButton");
        Assert.Equal(4, Car(1).SelectedGlass);
    }

    [Fact]
    public void LeavingByTheOtherButtons()
    {
        Play.Garage();
        Host.Click("more_btn");
        Assert.StartsWith("market://", Application.lastURL);
        Menu.BackToMain();
        Host.Frames(1);
        Assert.Equal("menu", Application.loadedLevelName);

        // The previous step left for the main menu, so the garage is loaded again.
        Application.LoadLevel("CustomizeMenu");
        Host.Frames(1);
        Host.Click("SelectPaintMenu");
        Host.Click("Icon_9");
        Host.Click("Shop_btn");
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal(6, PlayerPrefs.GetInt("LoadSceneNumber"));
    }

    [Fact]
    public void TheLimitedOfferShowsWhileTheSaleLastsAndBillingAnswersUnpaid()
    {
        // A sale ending 300 seconds from now makes the limited offer show on arrival.
        Save_score saves = Play.Garage(s => PlayerPrefs.SetInt("saletime", sale.GetUnixTime() + 300));
        Assert.True(GameObject.Find("LimitedOffer").activeSelf);
        Host.Click("LimitedBG");
        Assert.Equal(new[] { "pack_10" }, Unibiller.asked.ToArray());
        // Taking the offer clears saletime, so the next visit hides the offer although the sale
        // had time left.
        Assert.Equal(0, PlayerPrefs.GetInt("saletime"));
        Assert.Equal(1000, saves.Money);
        Assert.Null(GameObject.Find("LimitedOffer"));

        Application.LoadLevel("CustomizeMenu");
        Host.Frames(1);
        Assert.Null(GameObject.Find("LimitedOffer"));
    }

    [Fact]
    public void TheRatingPromptShowsUntilAnswered()
    {
        Play.Garage(s => PlayerPrefs.SetInt("AskForRating", 0));
        // Later hides the prompt only for this visit; it shows again on the next load.
        Host.Click("Rate_Later");
        Assert.Null(GameObject.Find("RGO"));
        Application.LoadLevel("CustomizeMenu");
        Host.Frames(1);
        Host.Click("Rate_Yes");
        Assert.Equal("market://details?id=com.example.app", Application.lastURL);
        // Answering yes stores 2, after which the prompt no longer shows.
        Assert.Equal(2, PlayerPrefs.GetInt("AskForRating"));
        Application.LoadLevel("CustomizeMenu");
        Host.Frames(1);
        Assert.Null(GameObject.Find("RGO"));
    }
}
