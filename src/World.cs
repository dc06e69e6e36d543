using UnityEngine;

/// <summary>
/// On the scene object "World": MainCarScript.SetLevel sends GetLevelObjs, and the level's objects
/// are added by the "Car" object's MainCarScript.
/// </summary>
public class World : MonoBehaviour
{
    void GetLevelObjs()
    {
        GameObject.Find("Car").GetComponent<MainCarScript>().AddLevelObjects();
    }
}
