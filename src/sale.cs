using UnityEngine;

/// <summary>
/// The clock of the saletime setting.
/// </summary>
public class sale : MonoBehaviour
{
    public static int GetUnixTime()
    {
        return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
    }
}
