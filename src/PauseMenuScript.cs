using UnityEngine;

/// <summary>
/// On "UI Root", enabled while the game is paused.
/// </summary>
public class PauseMenuScript : MonoBehaviour
{
}
