/*
 * Loads the named level at once through Application.LoadLevel.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour
{
    public static void LoadLevel(string name)
    {
        Application.LoadLevel(name);
    }
}
