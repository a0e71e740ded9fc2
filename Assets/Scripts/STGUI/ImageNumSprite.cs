using UnityEngine;

// One digit drawn as a sprite of the number atlas: the sprite named m_Prefix + the digit.
public class ImageNumSprite : MonoBehaviour
{
    public UISprite m_Sprite;
    public string m_Prefix = "num_";
    private int m_Value;

    public int m_Num
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            // Any int is appended as text: 12 gives "num_12", not two sprites.
            m_Sprite.spriteName = m_Prefix + value;
            m_Sprite.MakePixelPerfect();
        }
    }
}
