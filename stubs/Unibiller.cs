// Stand-in for the Unibill billing plugin: not a store. It keeps each purchase asked for and answers
// unpaid: nothing is ever bought and no money arrives.
using System.Collections.Generic;

public static class Unibiller
{
    public static readonly List<string> asked = new List<string>();

    public static void initiatePurchase(string item, string developerPayload) { asked.Add(item); }
}
