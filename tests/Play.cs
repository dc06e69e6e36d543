using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a player would and reads what the scenes show.
static class Play
{
    public static Save_score Level(Action<Main> settings = null, Action<Save_score> before = null)
    {
        Save_score saves = Scenes.Begin();
        if (before != null) before(saves);
        Application.LoadLevel("GameLevel");
        if (settings != null) settings(GameObject.Find("GAME_SETTINGS").GetComponent<Main>());
        Host.Frames(2);
        return saves;
    }

    // The garage, once its camera has reached the car; the rating question was answered before.
    public static Save_score Garage(Action<Save_score> before = null)
    {
        Save_score saves = Scenes.Begin();
        PlayerPrefs.SetInt("AskForRating", 2);
        if (before != null) before(saves);
        Application.LoadLevel("CustomizeMenu");
        Host.Frames(45);
        return saves;
    }

    // The car stands on the spot, touching both markers, for the given frames or until the spot
    // is hidden.
    public static void Stay(string spot, int frames)
    {
        for (int i = 0; i < frames && GameObject.Find(spot) != null; i++)
        {
            Host.Trigger("OnTriggerStay", "HIT1");
            Host.Trigger("OnTriggerStay", "HIT2");
            Host.Trigger("OnTriggerStay", spot);
            Host.Frames(1);
        }
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    // How many sounds the script's source (a field, public or not) has played.
    public static int Played(object script, string source)
    {
        FieldInfo f = script.GetType().GetField(source, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return ((AudioSource)f.GetValue(script)).played.Count;
    }
}
