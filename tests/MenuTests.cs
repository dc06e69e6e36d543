/*
 * Checks the menu scenes: the one menu music object that survives scene loads, the first Google
 * Play opt-in and its sign-in state, score submission, and unlocking achievements from saved
 * progress. Scenes are loaded with Application.LoadLevel followed by two frames, and results are
 * read from the PlayGameServices logs of signed-in state, unlocked achievements, shown screens and
 * submitted scores. Achievement checks report nothing until the player has opted in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static MenuSongScript Song { get { return Play.Get<MenuSongScript>("MenuSong"); } }
    static GoogleScript Google { get { return Play.Get<GoogleScript>("GoogleGamesManager"); } }

    /// <summary>
    /// Two frames let the new scene's objects start before the test reads them.
    /// </summary>
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frames(2);
    }

    [Fact]
    public void OneMenuSongPlaysTheMenuTrackThenTheGameTrack()
    {
        Scenes.Begin();
        MenuSongScript song = Song;
        Host.Frames(1);
        Assert.Equal(0.5f, song.MenuSongSoundSource.volume);
        Assert.Equal(0, song.GameSongSoundSource.volume);
        Assert.Equal("MenuSong", song.MenuSongSoundSource.played.Single().name);

        Load("GameLevel");
        // The same MenuSong instance survives into GameLevel and switches from the menu track at
        // 0.5 to the game track at 0.2.
        Assert.Same(song, Song);
        Assert.Equal(0, song.MenuSongSoundSource.volume);
        Assert.Equal(0.2f, song.GameSongSoundSource.volume);

        Load("menu");
        // Coming back to the menu does not create a second MenuSong or a second
        // GoogleGamesManager.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "MenuSong");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "GoogleGamesManager");
        Assert.Same(song, Song);
        Assert.Equal(0.5f, song.MenuSongSoundSource.volume);
    }

    [Fact]
    public void MuteSilencesBothAndLoadingScenesKeepTheVolumes()
    {
        Scenes.Begin();
        Load("GameLevel");
        // LoadingScene keeps the game volume at 0.2, while a set MuteMusic brings both tracks to 0
        // on the next menu load.
        Load("LoadingScene");
        Assert.Equal(0.2f, Song.GameSongSoundSource.volume);
        PlayerPrefs.SetInt("MuteMusic", 1);
        Load("menu");
        Assert.Equal(0, Song.MenuSongSoundSource.volume);
        Assert.Equal(0, Song.GameSongSoundSource.volume);
    }

    [Fact]
    public void LoginYesOptsInSignsInAndShowsAchievements()
    {
        Save_score saves = Scenes.Begin();
        // Five crashes in the saves are enough for ach_37 and ach_38 to unlock right after the
        // opt-in.
        saves.TotalCarCrash = 5;
        Host.Click("LoginYes");
        Assert.Null(GameObject.Find("FirstLogin"));
        Assert.Equal(1, PlayerPrefs.GetInt("LoginGooglePlus"));
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal(new[] { "ach_37", "ach_38" }, PlayGameServices.unlocked.ToArray());
        Host.Click("ach_btn");
        Host.Click("Menu_Highscore_Button");
        Assert.Equal(new[] { "achievements", "leaderboards" }, PlayGameServices.shown.ToArray());
    }

    [Fact]
    public void LoginNoLeavesThePlayerOutAndTheButtonsSignIn()
    {
        Scenes.Begin();
        Host.Click("LoginNo");
        Assert.Null(GameObject.Find("FirstLogin"));
        Assert.False(PlayGameServices.isSignedIn());
        // After a refusal, the scores button signs the player in but shows nothing; the logout and
        // login flags take effect on the next frame.
        Host.Click("But_Scores");
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Empty(PlayGameServices.shown);
        Google.TryLogoutNow = true;
        Host.Frames(1);
        Assert.False(PlayGameServices.isSignedIn());
        Google.TryLoginNow = true;
        Host.Frames(1);
        Assert.True(PlayGameServices.isSignedIn());
    }

    [Fact]
    public void SendSubmitsTheScoreToTheAreaBoardOnlyInHighMode()
    {
        Save_score saves = Scenes.Begin();
        Host.Click("LoginYes");
        saves.current_score = 1200;
        saves.PlayArea = 3;
        // Outside the "high" mode nothing is submitted. In that mode the board id is built from
        // PlayArea, so area 3 posts to lb_3.
        Host.Click("Send_btn");
        Assert.Empty(PlayGameServices.scores);
        saves.game_mode = "high";
        Host.Click("Send_btn");
        Assert.Equal("lb_3", PlayGameServices.scores.Single().Key);
        Assert.Equal(1200, PlayGameServices.scores.Single().Value);
    }

    [Fact]
    public void AchievementsFollowTheProgressAfterTheOptIn()
    {
        Save_score saves = Scenes.Begin();
        saves.level_comp = true;
        saves.current_lvl = 25;
        saves.PlayArea = 2;
        saves.TotalStarsCollected = 160;
        saves.Money = 25000;
        saves.Area_1_LevelsUnlocked = 25;
        saves.TutorialFinished = true;
        // Before the opt-in, this check unlocks nothing even though the progress qualifies.
        Google.CheckAchievements();
        Assert.Empty(PlayGameServices.unlocked);

        Host.Click("LoginYes");
        // The opt-in reports every qualifying achievement in this order, and clears
        // TutorialFinished once it has been reported.
        Assert.Equal(new[] { "ach_2", "ach_5", "ach_6", "ach_7", "ach_10", "ach_11", "ach_25", "ach_26", "ach_22" }, PlayGameServices.unlocked.ToArray());
        Assert.False(saves.TutorialFinished);

        // Opted in but signed out, a one-shot achievement waits for the next sign-in.
        Google.TryLogoutNow = true;
        Host.Frames(1);
        saves.TutorialFinished = true;
        Google.CheckAchievements();
        Assert.True(saves.TutorialFinished);
        Google.TryLoginNow = true;
        Host.Frames(1);
        Assert.False(saves.TutorialFinished);
    }

    [Fact]
    public void GarageAchievementsNeedEveryPaintDecalAndGlassOfTheCar()
    {
        Save_score saves = Scenes.Begin();
        Host.Click("LoginYes");
        Load("CustomizeMenu");
        CarUserControl car = Play.Get<CarUserControl>("Car_1(Clone)");
        // Every Bought_Paint_, Bought_Glass_ and Bought_Decals_ field on the car is set through
        // reflection, and then one glass is cleared again. With that one gap the unlocked set is
        // exactly these three.
        foreach (System.Reflection.FieldInfo f in car.GetType().GetFields())
            if (f.Name.StartsWith("Bought_Paint_") || f.Name.StartsWith("Bought_Glass_") || f.Name.StartsWith("Bought_Decals_")) f.SetValue(car, true);
        car.Bought_Glass_10 = false;
        saves.CustomLicensePlate = true;
        Google.CheckAchievements();
        Assert.Equal(new[] { "ach_18", "ach_19", "ach_21" }, PlayGameServices.unlocked.ToArray());
    }
}
