// Stand-in for the Play Games services plugin: not the plugin and no sign-in service. authenticate
// signs in at once; it keeps what it was asked (achievements unlocked, scores submitted, what was
// shown) so that a run can read it.
using System.Collections.Generic;

public static class PlayGameServices
{
    static bool signedIn;
    public static readonly List<string> unlocked = new List<string>();
    public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
    public static readonly List<string> shown = new List<string>();

    public static void enableDebugLog(bool enable) { }
    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }
    public static bool isSignedIn() { return signedIn; }
    public static void authenticate() { signedIn = true; }
    public static void signOut() { signedIn = false; }
    public static void showAchievements() { shown.Add("achievements"); }
    public static void showLeaderboards() { shown.Add("leaderboards"); }
    public static void submitScore(string leaderboardId, long score) { scores.Add(new KeyValuePair<string, long>(leaderboardId, score)); }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        if (!unlocked.Contains(achievementId)) unlocked.Add(achievementId);
    }

    public static void Reset() { signedIn = false; unlocked.Clear(); scores.Clear(); shown.Clear(); }
}
