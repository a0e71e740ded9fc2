/*
 * Shows the main player's beachhead occupation: either a king entry with two cape slots, or the
 * two cape slots alone when there is no king. Each entry gets a text built from elapsed time, the
 * 48-hour occupation window and production figures. Refresh and the refresh button rerun Init.
 * Init can also start a screen capture and share. Observer registration follows the component's
 * lifetime through Start and OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class BeachHeadOccupyUI : CommonUI, IObserver
{
	public GameObject m_FullPage;
	public GameObject m_OnlyCapePage;
	public UILabel DescLabel;
	public GameObject ItemKing;
	public GameObject FullItemCape1;
	public GameObject FullItemCape2;
	public GameObject OnlyItemCape1;
	public GameObject OnlyItemCape2;

	// Use this for initialization
	private void Start ()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		actor.Register(this);
		transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}

	public ObserverType GetType()
	{
		return ObserverType.OT_BeachHeadOccupy;
	}

	/// <summary>
	/// Rebuilds the whole page on each player notification. OccupyOthers keeps its default of false
	/// here, so no share is started.
	/// </summary>
	public void Refresh(IObservable obs, int id)
	{
		Init();
	}
	
	/// <summary>
	/// An id above zero for the king entry selects the full page, and anything else selects the
	/// cape-only page. In both cases the two cape slots take capes[0] and capes[1] and are cleared
	/// when the list is shorter.
	/// </summary>
	public void Init(bool OccupyOthers = false)
	{
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		
		OccupyItemInfo kingInfo = pbh.m_OccupyInfo.king;
		DescLabel.text = langMgr.GetString(106);
		if (kingInfo.id > 0)
		{
			m_FullPage.SetActiveRecursively(true);
			m_OnlyCapePage.SetActiveRecursively(false);			
			
			Globals.Instance.DataAnalysisManager.CollectFreedomBattleBoss(kingInfo.id);

			{
				BeachHeadItemKing king = ItemKing.GetComponent<BeachHeadItemKing>();
				string desc = "[fff9b3]" + langMgr.GetString(107);
				// Elapsed time is counted in 600-second (10-minute) intervals and capped at 288,
				// which is the 48 hours that make up the occupation window.
				float elapseTime = (float)((pm.CurTimeMillisecond - kingInfo.startTime) / 1000.0 / 600.0);
				if (elapseTime > 288)
				{
					elapseTime = 288;
				}
				// The remaining time is measured to start plus 172,800,000 ms, which is 48 hours.
				// Past that point the value is negative and goes to FormatTime unchanged.
				desc += Globals.Instance.FormatTime((float)(kingInfo.startTime + 172800000 - pm.CurTimeMillisecond) / 1000.0f);
				desc += "\n";
				string[] strArgs = new string[1];
				strArgs[0] = ((int)(kingInfo.production * 0.3f)).ToString();
				// The rate shown is 30% of production, and the total is rate × whole intervals ×
				// 0.3. For example, production 100 at the 288 cap shows 30 and 100 × 0.3 × 288 ×
				// 0.3 = 2592.
				desc += "[ffffff]" + langMgr.GetStringWithArgs(108, strArgs) + (int)(kingInfo.production * 0.3f * (int)elapseTime * 0.3f);
				king.SetData(kingInfo.leaderCardId, kingInfo.leaderCardLevel, kingInfo.name, kingInfo.rank, desc);
			}

			int count = pbh.m_OccupyInfo.capes.Count;
			BeachHeadItemCape cape = FullItemCape1.GetComponent<BeachHeadItemCape>();
			if (cape != null)
			{
				if (count > 0)
				{
					OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[0];
					ShowCape(itemInfo, cape);
				}
				else
				{
					cape.ClearData();
				}
			}
			cape = FullItemCape2.GetComponent<BeachHeadItemCape>();
			if (cape != null)
			{
				if (count > 1)
				{
					OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[1];
					ShowCape(itemInfo, cape);
				}
				else
				{
					cape.ClearData();
				}
			}
		}
		else
		{
			m_FullPage.SetActiveRecursively(false);
			m_OnlyCapePage.SetActiveRecursively(true);
			int count = pbh.m_OccupyInfo.capes.Count;
			BeachHeadItemCape cape = OnlyItemCape1.GetComponent<BeachHeadItemCape>();
			if (cape != null)
			{
				if (count > 0)
				{
					OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[0];
					ShowCape(itemInfo, cape);
				}
				else
				{
					cape.ClearData();
				}
			}
			cape = OnlyItemCape2.GetComponent<BeachHeadItemCape>();
			if (cape != null)
			{
				if (count > 1)
				{
					OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[1];
					ShowCape(itemInfo, cape);
				}
				else
				{
					cape.ClearData();
				}
			}
		}

		// The share request is sent only when the caller asks for it, after the page has been
		// filled.
		if (OccupyOthers)
		{
			StartCoroutine(ShowShare());
		}
	}
	
	/// <summary>
	/// Sets the share flag, asks for a screenshot, and makes the share call half a second later.
	/// </summary>
	private IEnumerator ShowShare()
	{
		Globals.Instance.ShareManager.isNeedShare = true;
		Globals.Instance.ShareManager.CaptureScreenshot(ShareManager.ShareStage.STAGE_CONQUER);
		yield return new WaitForSeconds(0.5f);
		Globals.Instance.ShareManager.ShareMsgwithImg(ShareManager.ShareStage.STAGE_CONQUER, null);
	}
	
	/// <summary>
	/// Does the same work as Init's king branch with the given entry as king, after a 0.05-second
	/// wait. It does not switch the pages' active state.
	/// </summary>
	private IEnumerator OnShowFullPage(OccupyItemInfo itemInfo)
	{
		yield return new WaitForSeconds(0.05f);
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		PlayerPropertyMain pm = actor.m_property.m_mainPro;
		
		{
			BeachHeadItemKing king = ItemKing.GetComponent<BeachHeadItemKing>();
			string desc = "[fff9b3]" + langMgr.GetString(107);
			float elapseTime = (float)((pm.CurTimeMillisecond - itemInfo.startTime) / 1000.0 / 600.0);
			if (elapseTime > 288)
			{
				elapseTime = 288;
			}
			desc += Globals.Instance.FormatTime((float)(itemInfo.startTime + 172800000 - pm.CurTimeMillisecond) / 1000.0f);
			desc += "\n";
			string[] strArgs = new string[1];
			strArgs[0] = ((int)(itemInfo.production * 0.3f)).ToString();
			desc += "[ffffff]" + langMgr.GetStringWithArgs(108, strArgs) + (int)(itemInfo.production * 0.3f * (int)elapseTime * 0.3f);
			king.SetData(itemInfo.leaderCardId, itemInfo.leaderCardLevel, itemInfo.name, itemInfo.rank, desc);
		}
		
		int count = pbh.m_OccupyInfo.capes.Count;
		BeachHeadItemCape cape = FullItemCape1.GetComponent<BeachHeadItemCape>();
		if (cape != null)
		{
			if (count > 0)
			{
				OccupyItemInfo itemInfo1 = pbh.m_OccupyInfo.capes[0];
				ShowCape(itemInfo1, cape);
			}
			else
			{
				cape.ClearData();
			}
		}
		cape = FullItemCape2.GetComponent<BeachHeadItemCape>();
		if (cape != null)
		{
			if (count > 1)
			{
				OccupyItemInfo itemInfo2 = pbh.m_OccupyInfo.capes[1];
				ShowCape(itemInfo2, cape);
			}
			else
			{
				cape.ClearData();
			}
		}
	}
	
	/// <summary>
	/// Refills only the cape-only page slots after a 0.05-second wait.
	/// </summary>
	private IEnumerator OnShowOnlyCapePage()
	{
		yield return new WaitForSeconds(0.05f);
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead pbh = actor.m_property.m_BeachHeadPro;
		int count = pbh.m_OccupyInfo.capes.Count;
		BeachHeadItemCape cape = OnlyItemCape1.GetComponent<BeachHeadItemCape>();
		if (cape != null)
		{
			if (count > 0)
			{
				OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[0];
				ShowCape(itemInfo, cape);
			}
			else
			{
				cape.ClearData();
			}
		}
		cape = OnlyItemCape2.GetComponent<BeachHeadItemCape>();
		if (cape != null)
		{
			if (count > 1)
			{
				OccupyItemInfo itemInfo = pbh.m_OccupyInfo.capes[1];
				ShowCape(itemInfo, cape);
			}
			else
			{
				cape.ClearData();
			}
		}
	}

	/// <summary>
	/// Builds one cape entry's text and hide flag. The time part depends on freeTime and on whether
	/// the 48-hour window has run out.
	/// </summary>
	private void ShowCape(OccupyItemInfo itemInfo, BeachHeadItemCape cape)
	{
		LangManager langMgr = Globals.Instance.LangManager;
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = actor.m_property.m_mainPro;

		{
			string desc = "[fff9b3]" + langMgr.GetString(107);
			float elapseTime = (float)((pm.CurTimeMillisecond - itemInfo.startTime) / 1000.0 / 600.0);
			if (elapseTime > 288)
			{
				elapseTime = 288;
			}
			// Remaining seconds in the 48-hour window from startTime. A value of zero or less
			// means the window is over.
			float lastTime = (float)(itemInfo.startTime + 172800000 - pm.CurTimeMillisecond) / 1000.0f;
			bool bHide = false;
			// A freeTime of 0 means the entry has no end time of its own, so the window decides
			// the text. A nonzero freeTime shows string 115, sets the hide flag, and counts
			// intervals up to freeTime instead of now.
			if (itemInfo.freeTime == 0)
			{
				if (lastTime > 0)
				{
					desc += Globals.Instance.FormatTime(lastTime);
				}
				else
				{
					desc = "[00ff00]" + langMgr.GetString(110);
					bHide = true;
				}
			}
			else
			{
				desc = "[00ff00]" + langMgr.GetString(115);
				bHide = true;
				// Integer division truncates to whole intervals, and this value is not capped at
				// 288. For example, a gap of 3,000,000 ms gives 3000 / 600 = 5.
				elapseTime = (itemInfo.freeTime - itemInfo.startTime) / 1000 / 600;
			}
			desc += "\n";
			string[] strArgs = new string[1];
			strArgs[0] = itemInfo.production.ToString();
			// Earned so far over the maximum. For example, production 100 after 144 intervals
			// shows 100 × 144 × 0.3 = 4320 against 100 × 288 × 0.3 = 8640. Unlike the king entry,
			// the rate here is the full production.
			desc += "[ffffff]" + langMgr.GetStringWithArgs(108, strArgs) + (int)(itemInfo.production * (int)elapseTime * 0.3f) + "/" + (int)(itemInfo.production * 288 * 0.3f);
			cape.SetData(itemInfo.id, itemInfo.leaderCardId, itemInfo.leaderCardLevel, itemInfo.name, desc, bHide);
		}
	}
	
	public void OnReturnBtnClick()
	{
		Globals.Instance.GUIListener.OnBeachHeadMainUIShow();
	}
	
	public override void OnClose()
	{
		base.OnClose();
	}
	
	/// <summary>
	/// Pairs with the Register call in Start.
	/// </summary>
	void OnDestroy()
	{
		Actor actor = Globals.Instance.PlayerManager.GetMainPlayer();
		actor.Unregister(this);
	}
	
	public void OnRefreshBtnClick()
	{
		Init();
	}
}
