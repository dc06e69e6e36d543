using UnityEngine;

/// <summary>
/// On the main camera's parent: the player's own orbiting of the camera, switched off by the HUD
/// while it moves the camera to a view.
/// </summary>
public class TouchCameraOrbit : MonoBehaviour
{
}
