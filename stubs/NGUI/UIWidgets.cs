// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite, UITexture,
// UIAtlas, UIDrawCall), not NGUI itself: nothing is drawn; each widget keeps the values the game
// sets on it (text, sprite name, colour, size, fill) so that they can be read back.
using UnityEngine;

/// <summary>Base of everything with an alpha that NGUI lays out (widgets and panels).</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

/// <summary>Placeholder for NGUI's draw call: headless, no widget is ever drawn.</summary>
public class UIDrawCall : MonoBehaviour
{
    public int renderQueue = 3000;
}

/// <summary>A sized, coloured rectangle in the UI: keeps colour, size and depth.</summary>
public class UIWidget : UIRect
{
    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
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

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>No draw call exists headless, so this is always null.</summary>
    public UIDrawCall drawCall
    {
        get { return null; }
    }

    /// <summary>Sets the widget to its content's natural size; headless there is no content to measure.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>A text widget: keeps its text and style settings.</summary>
public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    string mText = "";
    Effect mEffectStyle = Effect.None;
    Vector2 mEffectDistance = Vector2.one;
    int mMaxLineCount = 0;
    int mSpacingX = 0;
    Font mTrueTypeFont;

    /// <summary>The label's text, NGUI markup included; null is kept as "".</summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { mEffectDistance = value; }
    }

    /// <summary>Line limit; 0 means none.</summary>
    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set { mMaxLineCount = value < 0 ? 0 : value; }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }
}

/// <summary>Common base of sprites and textures: keeps the fill amount.</summary>
public abstract class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    /// <summary>How much of the sprite is shown, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>Placeholder for a sprite atlas (loaded by Resources.Load&lt;UIAtlas&gt;); it holds no art.</summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>A sprite from an atlas: keeps the atlas and the sprite's name.</summary>
public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    /// <summary>Name of the sprite shown; null is kept as "".</summary>
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

/// <summary>A widget that shows a whole texture: keeps the texture and material.</summary>
public class UITexture : UIBasicSprite
{
    Texture mTexture;
    Material mMaterial;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }
}
