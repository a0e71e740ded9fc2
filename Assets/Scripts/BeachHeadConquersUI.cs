/*
 * Lists the main player's conquest targets in a scrolling panel and rebuilds the list whenever the
 * main player notifies it as an observer. Start registers with the main player and OnDestroy
 * unregisters, so Refresh, and through it Init, runs only while this object is alive. Init clears
 * the panel, then instantiates one item per target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PMProtocol;

public class BeachHeadConquersUI : CommonUI , IObserver
{
	public GameObject PanelScrollList;
	public GameObject ParentWnd;
	public GameObject DragPanel;
	public GameObject ItemConquerPrefab;
	public UILabel m_LblNonePlayer;

	public BeachHeadConquersUI ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		main.Register(this);
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale,1,1);
		UIPanel panel = DragPanel.GetComponent<UIPanel>();
		// The clip width (z) is stretched by the same factor as the panels, so the visible area
		// matches their widened content.
		Vector4 rang = panel.clipRange;
		rang.z *= Globals.Instance.WidthScale;
		panel.clipRange = rang;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public ObserverType GetType()
	{
		return ObserverType.OT_BeachHeadConquer;
	}
	
	public void Refresh(PMProtocol.IObservable obs, int id)
	{
		Init();
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the old items still exist while Init adds
	/// the new ones.
	/// </summary>
	void ClearPanelList()
	{
		m_LblNonePlayer.text = string.Empty;
		foreach (Transform tran in PanelScrollList.transform)
		{
			if (tran)
			{
				Destroy(tran.gameObject);
			}
		}
	}
	
	public void Init()
	{
		ClearPanelList();
		
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();

		PlayerPropertyBeachHead bh = main.m_property.m_BeachHeadPro;
		List<BeachHeadTargetInfo> targets = bh.m_TargetsInfo.m_Targets;

		int count = 0;
		foreach (BeachHeadTargetInfo b in targets)
		{
			GameObject item = Instantiate(ItemConquerPrefab)as GameObject;
			if (item != null)
			{
				item.transform.parent = PanelScrollList.transform;
				// Items are stacked 135 units apart; for example, the third target (count 2) sits
				// at y = -270.
				item.transform.localPosition = new Vector3(0, - count * 135, 0);
				item.transform.localScale = new Vector3(1, 1, 1);
				ItemConquer ic = item.GetComponent<ItemConquer>();
				if (ic)
				{
					ic.SetData(count, b);
				}
			}
			count++;
		}
		
		if(count == 0)
		{
			LangManager dataManager = Globals.Instance.LangManager;
			m_LblNonePlayer.text = dataManager.GetString(171);			
		}

	}
	
	public void OnReturnBtnClick ()
	{
		Globals.Instance.GUIListener.OnBeachHeadOccupyUIShow(false);
	}
	
	public void OnRefreshBtnClick ()
	{
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachhead = main.m_property.m_BeachHeadPro;
		PlayerPropertyMain player = main.m_property.m_mainPro;

		// Counts whole seconds since the targets were created, truncated: 5.9 s becomes 5, which
		// is not over 5. A new request therefore needs at least 6 seconds.
		int refreshTime = (int)((player.CurTimeMillisecond - beachhead.m_TargetsInfo.m_TargetsCreateTime)/1000d);
		if(refreshTime > 5)
		{
			NetSender.Instance.SendBeachHeadGetTargets();
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BeachHeadRefreshConquers);
		}
	}
	
	public void OnDestroy()
	{
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		main.Unregister(this);
	}
}
