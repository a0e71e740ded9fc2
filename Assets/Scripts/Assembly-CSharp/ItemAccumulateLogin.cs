/*
 * Handles a click on the cumulative-login entry. With rewards pending it requests them from the
 * server; otherwise it opens the active UI on its sign-in section.
 */
using UnityEngine;
using System.Collections;

public class ItemAccumulateLogin : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnClick()
    {
        Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain property = mainPlayer.m_property.m_mainPro;
        int num = property.m_ContSign.m_CumulateRewardNum;
        if (num > 0)
        {
            NetSender.Instance.SendAccumulateLoginReward();
        }
        else
        {
            StartCoroutine(DoShowSignUI());
        }
    }

    /// <summary>
    /// Polls each frame until activeUI exists, since InitContSign needs the instance; the
    /// accumulate-login UI is destroyed only afterwards.
    /// </summary>
    IEnumerator DoShowSignUI()
    {
        Globals.Instance.GUIListener.OnActiveUIShow(null, false);
        while (true)
        {
            if (Globals.Instance.GUIListener.activeUI != null)
                break;
            yield return 0;
        }

        Globals.Instance.GUIListener.activeUI.InitContSign();

        AccumulateLoginUI accU = Globals.Instance.GUIListener.accumulateLoginUI;
        if(accU != null)
        {
            Destroy(accU.gameObject);
        }
    }
}
