// Stand-in for NGUI's widgets: not NGUI. Only the members the game's scripts use; NGUI's own event
// routing (OnPress, OnDrag) is the host's part, sent to a widget by SendMessage.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Center }

    public int width = 100, height = 100;
    public Pivot pivot;

    public Vector3 worldCenter { get { return transform.position; } }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}
