/*
 * Routes a clicked card-source button to the screen or request picked by m_Type, then hides the
 * single-card UI and destroys the tips UI.
 */
using UnityEngine;
using System.Collections;

public class GetCardBtnInfo : MonoBehaviour
{
    public int m_Type;
    public int m_ID;
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnClick()
    {
        StartCoroutine(DoClick());
    }
    /// <summary>
    /// Types 0 and 1 poll each frame until battleUI exists, so LocateToBattleUI never runs on a
    /// null panel. Types 2 and 3 only send a request, and other values go straight to cleanup.
    /// </summary>
    IEnumerator DoClick()
    {
        Globals.Instance.GUIListener.EnterMainUI(false);
        if (m_Type == 0 || m_Type == 1)
        {
            Globals.Instance.GUIListener.OnBattleUIShow(false, false, 0);
            while (Globals.Instance.GUIListener.battleUI == null)
            {
                yield return 0;
            }

            Globals.Instance.GUIListener.battleUI.LocateToBattleUI(m_ID, m_Type);
        }
        else if (m_Type == 2)
        {
            NetSender.Instance.SendNormalActGetCmd();
        }
        else if (m_Type == 3)
        {
            NetSender.Instance.SendCardDrawActivityListCmd();
        }
        else if(m_Type == 4)
        {
            Globals.Instance.GUIListener.OnCardZhuanUIShow((int)CardTypeZhuanUI.NORMAL);
        }

        Globals.Instance.GUIListener.OnSingleCardUIShow(false);

		Destroy (Globals.Instance.GUIListener.tipsUI.gameObject);
    }
}
