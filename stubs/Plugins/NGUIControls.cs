// Replacement for NGUI's controls: UIButtonColor, UIButton, UIImageButton, UIButtonMessage, UICheckbox, UIInput, UISlider, UIScrollBar.
// Clicks arrive as the OnClick message. As in NGUI, a disabled button is one whose collider is disabled: the player must not
// deliver OnClick to an object whose collider is disabled (NGUI's camera never hits it); UIButtonMessage checks it too.
using System;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;

    bool mHasColor;
    Color mColor;

    // The colour of the target's widget when first asked.
    public Color defaultColor
    {
        get
        {
            if (!mHasColor)
            {
                UIWidget w = TargetWidget();
                mColor = w != null ? w.color : Color.white;
                mHasColor = true;
            }
            return mColor;
        }
    }

    // The widget under tweenTarget, else under this object.
    protected UIWidget TargetWidget()
    {
        UIWidget w = tweenTarget != null ? tweenTarget.GetComponentInChildren<UIWidget>() : null;
        return w != null ? w : GetComponentInChildren<UIWidget>();
    }
}

public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;

    // Enabled = its collider is enabled (one is added if the object has none); the target widget shows the matching colour.
    public bool isEnabled
    {
        get
        {
            Collider c = collider;
            return c == null || c.enabled;
        }
        set
        {
            Collider c = collider;
            if (c == null)
                c = gameObject.AddComponent<BoxCollider>();
            Color col = defaultColor;
            c.enabled = value;
            UIWidget w = TargetWidget();
            if (w != null)
                w.color = value ? col : disabledColor;
        }
    }
}

// Swaps the target sprite for hover and press.
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;

    void OnEnable()
    {
        SetSprite(normalSprite);
    }

    void OnHover(bool isOver)
    {
        SetSprite(isOver ? hoverSprite : normalSprite);
    }

    void OnPress(bool pressed)
    {
        SetSprite(pressed ? pressedSprite : normalSprite);
    }

    void SetSprite(string name)
    {
        if (target != null && !string.IsNullOrEmpty(name))
            target.spriteName = name;
    }
}

// Sends functionName (with this object as argument) to target, or to this object when no target is set.
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnClick()
    {
        if (trigger == Trigger.OnClick)
            Send();
    }

    void OnPress(bool isPressed)
    {
        if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
            Send();
    }

    void Send()
    {
        Collider c = collider;
        if (!enabled || string.IsNullOrEmpty(functionName) || c != null && !c.enabled)
            return;
        GameObject t = target != null ? target : gameObject;
        if (includeChildren)
        {
            foreach (Transform child in t.GetComponentsInChildren<Transform>())
                child.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
            t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

// Toggles on click; the check sprite shows when checked.
public class UICheckbox : MonoBehaviour
{
    public UISprite checkSprite;
    public bool startsChecked = true;

    bool mChecked;
    bool mStarted;

    public bool isChecked
    {
        get { return mStarted ? mChecked : startsChecked; }
        set
        {
            if (!mStarted)
                startsChecked = value;
            mChecked = value;
            if (checkSprite != null)
                checkSprite.alpha = value ? 1f : 0f;
        }
    }

    void Start()
    {
        mStarted = true;
        isChecked = startsChecked;
    }

    void OnClick()
    {
        if (enabled)
            isChecked = !isChecked;
    }
}

// Text field: the text lives in its label. Typed text arrives as the OnInput message (NGUI's), '\b' deleting a character.
public class UIInput : MonoBehaviour
{
    public UILabel label;

    [SerializeField] string mText = "";

    public string text
    {
        get { return label != null ? label.text : mText; }
        set
        {
            string v = value ?? "";
            if (label != null)
                label.text = v;
            else
                mText = v;
        }
    }

    void OnInput(string input)
    {
        string s = text;
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (s.Length > 0) s = s.Substring(0, s.Length - 1);
            }
            else if (c >= ' ')
                s += c;
        }
        text = s;
    }
}

// Value 0..1; the foreground is stretched horizontally to that share of its full width.
public class UISlider : MonoBehaviour
{
    public Transform foreground;

    [SerializeField] float mValue = 1f;
    float mFullWidth = -1f;

    public float sliderValue
    {
        get { return mValue; }
        set
        {
            mValue = Mathf.Clamp01(value);
            if (foreground == null)
                return;
            Vector3 s = foreground.localScale;
            if (mFullWidth < 0f)
                mFullWidth = s.x;
            foreground.localScale = new Vector3(mFullWidth * mValue, s.y, s.z);
        }
    }
}

// Value 0..1; a change is reported to onChange (the draggable panel it belongs to listens).
public class UIScrollBar : MonoBehaviour
{
    public Action<UIScrollBar> onChange;

    [SerializeField] float mValue;

    public float scrollValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
                return;
            mValue = v;
            if (onChange != null)
                onChange(this);
        }
    }
}
