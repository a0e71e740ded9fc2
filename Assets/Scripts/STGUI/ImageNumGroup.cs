using UnityEngine;

// A number drawn with digit sprites, highest digit first; the digits it does not need are hidden.
public class ImageNumGroup : MonoBehaviour
{
    public ImageNumSprite[] m_Digits;
    private int m_Value;

    public int m_Num
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            string digits = value.ToString();
            // More digits than sprites drop the last ones: 1234 on three sprites shows 123.
            for (int i = 0; i < m_Digits.Length; i++)
            {
                bool show = i < digits.Length;
                m_Digits[i].gameObject.SetActiveRecursively(show);
                // '7' - '0' gives 7.
                if (show)
                    m_Digits[i].m_Num = digits[i] - '0';
            }
        }
    }
}
