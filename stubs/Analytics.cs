// Stand-in for the Google Analytics plugin: sends nothing and keeps each event it was given.
using System.Collections.Generic;

public class Analytics
{
    public static readonly Analytics gua = new Analytics();
    public readonly List<string> events = new List<string>();

    public void sendEventHit(string category, string action, string label = null, int value = -1)
    {
        events.Add(category + "/" + action + "/" + label + "/" + value);
    }
}
