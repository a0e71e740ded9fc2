/*
 * Handles the main-menu function buttons, each opening a GUIListener screen or sending a network
 * request. Most handlers share GUIListener.BtnFuncLocked: they return at once while it is set, and
 * set it before opening their screen. Start clears it, and DrawCardUI clears it after loading its
 * list. Draw-card requests are throttled by the main player's clock. PvP and beach-head check the
 * player's level against OtherDataManager values. Sign and VIP-gift open the active UI and wait
 * for it to exist before initialising it.
 */
using UnityEngine;
using System.Collections;

public class FuncBtn : MonoBehaviour 
{
	public GameObject ParentWnd;
	public UIButton m_ShopBtn;
	
	// Use this for initialization
	void Start () 
	{
	    // Clearing the lock here lets the buttons respond again whenever this bar is shown.
	    ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f,1.0f);
        Globals.Instance.GUIListener.BtnFuncLocked = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Init()
	{		
	}
	
	public void OnMainPageClick()
	{						
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}
	
	public void OnJianglinBtnClick()
	{
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}
	
	public void OnBattleClick()
	{				
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		Globals.Instance.GUIListener.OnBattleUIShow(true, false, 0);
	}
	
	public void OnSettingClick()
	{		
		Globals.Instance.GUIListener.OnSettingsShow();
	}
	
	/// <summary>
	/// Time of the last draw-list request on the main player's clock. It starts at 0, so the first
	/// click goes through once that clock is past 1000.
	/// </summary>
	double m_preCurTimeMillisecond = 0;
	public void OnSocialBtnClick()
	{	
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		Globals.Instance.GUIListener.OnSocialUIShow(true);
	}
	
	public void OnItemBtnClick() 
	{				
		Globals.Instance.GUIListener.OnItemUIShow();
	}
	
	public void OnDrawCardBtnClick()
	{	
		Actor Main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain MainPro = Main.m_property.m_mainPro;						
		// Sends only if more than 1000 ms have passed since the last send. For example, with the
		// last send at 5000, a click at 5800 is ignored and a click at 6001 sends.
		if(MainPro.CurTimeMillisecond - m_preCurTimeMillisecond > 1000)		
		{						
			NetSender.Instance.SendCardDrawActivityListCmd();			
			m_preCurTimeMillisecond = MainPro.CurTimeMillisecond;
		}
	}
	
	public void OnShopBtnClick()
	{		
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		// Sends the same request as the draw-card button, but gated by the lock instead of the
		// timer.
		NetSender.Instance.SendCardDrawActivityListCmd();
	}
	
	public void OnSignBtnClick()
	{
		StartCoroutine(DoOnSignBtnClick());
	}
	
	IEnumerator DoOnSignBtnClick()
	{		
		Globals.Instance.GUIListener.OnActiveUIShow(null, false);
		
		while(true)
		{
			if(Globals.Instance.GUIListener.activeUI != null)			
			{				
				break;
			}
			yield return 0;
		}
		
		Globals.Instance.GUIListener.activeUI.InitContSign();
		
		if(Globals.Instance.GUIListener.mainPageUI != null)
		{
			// The main page object is destroyed only after the active UI has been initialised.
			Destroy(Globals.Instance.GUIListener.mainPageUI.gameObject);
		}
	}
	
	public void OnVipGiftBtnClick()
	{
		StartCoroutine(DoOnVipGiftBtnClick());
	}
	
	IEnumerator DoOnVipGiftBtnClick()
	{
		Globals.Instance.GUIListener.OnActiveUIShow(null, false);
		
		while(true)
		{
			if(Globals.Instance.GUIListener.activeUI != null)			
			{				
				break;
			}
			yield return 0;
		}
		
		Globals.Instance.GUIListener.activeUI.InitVipGift();
	}
	
	public void OnHelpBtnClick()
	{		
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Globals.Instance.GUIListener.SetEnableMainInfoUI(true);
		Globals.Instance.GUIListener.OnHelpUIShow();	
	}
	
	public void OnPvpBtnClick()
	{
        if (Globals.Instance.GUIListener.BtnFuncLocked)             
            return;
        Globals.Instance.GUIListener.BtnFuncLocked = true;
        Actor Main = Globals.Instance.PlayerManager.GetMainPlayer();
        PlayerPropertyMain MainPro = Main.m_property.m_mainPro;
        // The value of entry 18 is the minimum level for PvP. Below it, a tip is shown and the
        // lock is released, so other buttons keep working.
        OthersData othersData = Globals.Instance.OtherDataManager.GetOtherData(18);
        if (MainPro.m_level < (int)othersData.m_Value)
        {
            Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.PvPEnterLevelLimit, null);
            Globals.Instance.GUIListener.BtnFuncLocked = false;
            return;
        }
        Globals.Instance.GUIListener.OnPvpUIShow(false);
    }

    public void OnBeachHeadBtnClick()
	{
		Actor Main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain PropMain = Main.m_property.m_mainPro;
		// Entry 19 gates this screen in the same way, but this handler does not use the lock.
		OthersData lvData = Globals.Instance.OtherDataManager.GetOtherData(19);
		if(PropMain.m_level < lvData.m_Value)			
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadFuncUnlock, null);
		}
		else
		{
            Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
        }
	}
}
