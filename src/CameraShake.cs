using UnityEngine;

/// <summary>
/// On the camera: Shake moves it by up to amount, easing off by decay each frame, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    static CameraShake instance;
    float shake;
    float decay;
    Vector3 original;

    void Awake()
    {
        instance = this;
    }

    public static void Shake(float amount, float decay)
    {
        if (instance == null)
            return;
        if (instance.shake <= 0)
            instance.original = instance.transform.localPosition;
        instance.shake = amount;
        instance.decay = decay;
    }

    void Update()
    {
        if (shake <= 0)
            return;
        shake -= decay;
        if (shake > 0)
            transform.localPosition = new Vector3(original.x + Random.Range(-shake, shake), original.y + Random.Range(-shake, shake), original.z);
        else
            transform.localPosition = original;
    }
}
