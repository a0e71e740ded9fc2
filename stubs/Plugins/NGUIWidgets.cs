// Replacement for NGUI's widgets: UIWidget, UILabel, UISprite (sliced, filled), UIAtlas, UIFont, UISpriteAnimation. Nothing is drawn: they keep what is set and size themselves as NGUI 2.x does (a widget's size is its localScale).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Size in units of localScale (1 x 1 for a sprite).
    public virtual Vector2 relativeSize => Vector2.one;

    // Nothing is drawn, so there is no geometry to rebuild.
    public void MarkAsChanged() { }

    // Whole-pixel position (and, in the widgets below, the pixel size of their content).
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
    public UIFont font;
    public Effect effectStyle;
    public int lineWidth;
    public bool password;

    // Printed size in font-size units: CJK characters are 1 wide, others 0.5; lines wrap at lineWidth pixels.
    public override Vector2 relativeSize
    {
        get
        {
            if (string.IsNullOrEmpty(text))
                return Vector2.zero;
            float scale = transform.localScale.x;
            float limit = lineWidth > 0 && scale > 0f ? lineWidth / scale : 0f;
            float widest = 0f, width = 0f;
            int lines = 1;
            string s = StripColors(text);
            foreach (char c in s)
            {
                if (c == '\n')
                {
                    lines++;
                    width = 0f;
                    continue;
                }
                float w = c >= 0x1100 ? 1f : 0.5f;
                if (limit > 0f && width > 0f && width + w > limit)
                {
                    lines++;
                    width = 0f;
                }
                width += w;
                widest = Mathf.Max(widest, width);
            }
            return new Vector2(widest, lines);
        }
    }

    public override void MakePixelPerfect()
    {
        if (font != null)
            transform.localScale = new Vector3(font.size, font.size, 1f);
        base.MakePixelPerfect();
    }

    // Removes NGUI colour codes such as [00ff00] and [-].
    static string StripColors(string s)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '[')
            {
                int end = s.IndexOf(']', i);
                if (end == i + 2 && s[i + 1] == '-' || end == i + 7 && IsHex(s.Substring(i + 1, 6)))
                {
                    i = end;
                    continue;
                }
            }
            sb.Append(s[i]);
        }
        return sb.ToString();
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
            if (!System.Uri.IsHexDigit(c)) return false;
        return true;
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    public Material material => atlas != null ? atlas.spriteMaterial : null;

    // Scales the sprite to its pixel size in the atlas.
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp != null && sp.outer.width > 0f && sp.outer.height > 0f)
            transform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
        base.MakePixelPerfect();
    }
}

// A sliced sprite keeps the size it is given: pixel-perfect only rounds it.
public class UISlicedSprite : UISprite
{
    public override void MakePixelPerfect()
    {
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), s.z);
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UIFilledSprite : UISprite
{
}

public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "";
        public Rect outer;
    }

    public Material spriteMaterial;
    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        foreach (Sprite s in spriteList)
            if (s.name == name) return s;
        return null;
    }
}

public class UIFont : MonoBehaviour
{
    public int size = 20;
}

// Shows the atlas sprites whose names start with namePrefix, in name order, framesPerSecond a second.
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    readonly List<string> mFrames = new List<string>();
    float mTime;
    int mIndex;
    bool mPlaying = true;

    public bool isPlaying => mPlaying;

    void Start()
    {
        mSprite = GetComponent<UISprite>();
        if (mSprite != null && mSprite.atlas != null)
            foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
                if (s.name.StartsWith(namePrefix)) mFrames.Add(s.name);
        mFrames.Sort(string.CompareOrdinal);
        if (mFrames.Count < 2 || framesPerSecond <= 0)
            mPlaying = false;
        else
            mSprite.spriteName = mFrames[0];
    }

    void Update()
    {
        if (!mPlaying)
            return;
        mTime += Time.deltaTime;
        float frame = 1f / framesPerSecond;
        while (mPlaying && mTime >= frame)
        {
            mTime -= frame;
            if (++mIndex >= mFrames.Count)
            {
                if (loop)
                    mIndex = 0;
                else
                {
                    mIndex = mFrames.Count - 1;
                    mPlaying = false;
                }
            }
            mSprite.spriteName = mFrames[mIndex];
        }
    }
}
