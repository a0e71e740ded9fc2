using UnityEngine;
using PMProtocol;

public class BeachHeadBuildSlotInfo : MonoBehaviour
{
	/// <summary>
	/// A value of -1 marks a locked slot and 0 an open empty slot. Any other value is the card's
	/// ID, which is passed back on click.
	/// </summary>
	public int m_CardId = -1;
	public int m_Slot;	
	public delegate void OnSlotClick(int cardID , int slot);
	public OnSlotClick m_OnSlotClick;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void SetData(int cardID , int slot)
	{
		m_CardId = cardID;
		m_Slot = slot;
	}
	
	void OnClick()
	{
		if (m_OnSlotClick != null)
			m_OnSlotClick(m_CardId , m_Slot);
	}
}
