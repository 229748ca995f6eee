// Small working replacement for NGUI's UIWidget, UILabel, UISprite and UI2DSprite, written from the game's calls (no drawing: they hold what would be drawn).
using UnityEngine;

/// <summary>Base of everything NGUI draws: a colour (with alpha) and a size in pixels.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    /// <summary>
    /// NGUI sizes the widget to its image here. There is no atlas or texture size to read, so
    /// the size stays as it is.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected int mSpacingX;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; }
    }
}

/// <summary>A widget showing one sprite of an atlas, by name.</summary>
public class UISprite : UIWidget
{
    [SerializeField] protected string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

/// <summary>A widget showing a Unity Sprite, optionally through a material.</summary>
public class UI2DSprite : UIWidget
{
    [SerializeField] protected Sprite mSprite;
    [SerializeField] protected Material mMat;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}
