using UnityEngine;

// A tab of a screen's button group: shows its pressed sprite while it is the chosen tab (isPressed), its normal sprite otherwise.
public class ImageButtonController : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string pressedSprite;
    private bool m_Pressed;

    public bool isPressed
    {
        get { return m_Pressed; }
        // The state is stored even without a target; the sprite is swapped only when one is
        // assigned.
        set
        {
            m_Pressed = value;
            if (target != null)
                target.spriteName = value ? pressedSprite : normalSprite;
        }
    }
}
