// Replacement for NGUI (UIWidget, UILabel, UISprite, UISlicedSprite, UIFilledSprite, UITexture): written from the calls in src/.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public Vector2 relativeSize = Vector2.one;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public Transform cachedTransform { get { return transform; } }

    public void MarkAsChanged() { }

    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public UIFont font;
    public bool password;
    public float lineHeightOffset;
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    // A click on a link in the text: the label draws nothing, so no link is under the point.
    public void ClickOnPos(Vector3 worldPos) { }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1f;
}
