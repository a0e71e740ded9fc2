using UnityEngine;

public class DrawCardInfo : MonoBehaviour 
{
	public delegate void OnCardClick(int index);
	public int index = 0;
	public OnCardClick m_OnCardClick;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Sends this card's index to the handler. Does nothing if no handler is set.
	/// </summary>
	public void OnClick()
	{
		if (m_OnCardClick != null)
		{
			m_OnCardClick(index);
		}
	}
}
