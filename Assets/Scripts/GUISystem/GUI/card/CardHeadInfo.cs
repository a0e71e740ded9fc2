/*
 * Opens the single-card view when clicked: with a card ID set it shows that card at m_Level and
 * hides the get-card button if bLogin is set; otherwise it shows the head icon alone.
 */
using UnityEngine;

public class CardHeadInfo : MonoBehaviour {

    public string m_HeadIcon = null;
    public int m_Level;
    public int m_CardID = -1;
    public bool bLogin = false;

    void Start()
    {
	
	}
	
	void Update()
    {
	
	}

    public void OnClick()
    {
        Globals.Instance.GUIListener.OnSingleCardUIShow(true);
        SingleCardUI _singleCardUI = Globals.Instance.GUIListener.singleCardUI;
        if (m_CardID != -1)
        {
            _singleCardUI.Init(m_CardID, m_Level);
            if(bLogin)
            {
                _singleCardUI.GetCardBtn.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            _singleCardUI.Init(m_HeadIcon);
        }
    }

}
