/*
 * Holds a material slot's index and card instance ID, and on click passes both to m_OnSlotClick if
 * a handler is set.
 */
using UnityEngine;

public class CardLevelupSlotInfo : MonoBehaviour
{
    public int m_InstID = -1;

    public int m_Slot = -1;

    public OnSlotClick m_OnSlotClick = null;
    public delegate void OnSlotClick(int instID, int slot);
    void Start()
    {
	
	}
	
	void Update()
    {
	
	}

    public void OnClick()
    {
        if(m_OnSlotClick != null)
        {
            m_OnSlotClick(m_InstID, m_Slot);
        }
    }

}
