/*
 * Drives a reconnect overlay with three states. Init shows only a spinning loading sprite and a
 * waiting tip. ServerDisconnect stops the spinner and shows the retry window. ShowSignalWeakTip
 * shows that window with its reconnect button hidden and the spinner running. The spin coroutine
 * is started and stopped by its string name, which StopCoroutine needs in order to find it.
 */
using UnityEngine;
using System.Collections;

public class ReconnectUI : MonoBehaviour 
{
    public UISprite LoadingSprite;
    public GameObject TryWnd;
    public GameObject ReconnectBtn;
    public UILabel TipLabel;
    public UILabel RetryLabel;
	
    // Use this for initialization
    void Start() 
	{
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
    }
	
    // Update is called once per frame
    void Update() 
	{
    }
	
    void OnLayoutShow(bool bTryShow,bool bLoading)
    {
        LoadingSprite.gameObject.active = bLoading;
        TryWnd.active = bTryShow;
        TryWnd.SetActiveRecursively(bTryShow);
        RetryLabel.text = Globals.Instance.LangManager.GetString(153);
    }
	
    public void Init()
    {
        OnLayoutShow(false,true);
        StartCoroutine("DoLoading");
        TipLabel.text = Globals.Instance.LangManager.GetString(135);
    }

    IEnumerator DoLoading()
    {
        // Rotates the sprite at 100 degrees per second around the negative forward axis until
        // stopped by name.
        while (true)
        {
            LoadingSprite.transform.Rotate(-Vector3.forward * Time.deltaTime * 100.0f);
            yield return 0;
        }
    }
    
    public void ServerDisconnect()
    {
		OnLayoutShow(true,false);
		//stop
		StopCoroutine("DoLoading");

        TipLabel.text = Globals.Instance.LangManager.GetString(133);
        // When auto battle is on but no battle is running, its balance UI is shown and auto battle
        // is turned off.
        if(Globals.Instance.AutoBattleManager.isEnableAutoBattle() && !Globals.Instance.AutoBattleManager.m_bInBattle)
		{
			Globals.Instance.AutoBattleManager.showoffBattleBalanceUI();
			Globals.Instance.AutoBattleManager.enableAutoBattle(false);
		}
    }

    public void ShowSignalWeakTip()
    {
        OnLayoutShow(true,false);
        ReconnectBtn.gameObject.SetActiveRecursively(false);
        LoadingSprite.gameObject.active = true;
        StartCoroutine("DoLoading");

        if (Globals.Instance.GUIListener.isInBattle())
        {
            TipLabel.text = Globals.Instance.LangManager.GetString(190);
        }
        else
        {
            TipLabel.text = Globals.Instance.LangManager.GetString(134);
        }
    }

    /// <summary>
    /// Returns to the loading state first, then asks Globals to check the server connection.
    /// </summary>
    public void OnTryBtnClick()
    {
        Init();
        Globals.Instance.CheckServerConnect();
    }
	
}
