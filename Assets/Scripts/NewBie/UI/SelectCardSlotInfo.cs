/*
 * Holds a selectable card slot's ids and, on click, passes them to m_OnSelectCard. This happens
 * only when a callback is set and m_CardID is not its default of -1.
 */
using UnityEngine;

public class SelectCardSlotInfo : MonoBehaviour 
{
	public delegate void OnSelectCard(int id, int cardID, int finalID, int slot);
    public OnSelectCard m_OnSelectCard;
	public int id = -1;
    public int m_CardID = -1;
    public int m_FinalCardID = -1;
    public int m_Slot = -1;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnClick()
	{
        if (m_OnSelectCard != null && m_CardID != -1)
            m_OnSelectCard(id, m_CardID, m_FinalCardID, m_Slot);
    }
}
