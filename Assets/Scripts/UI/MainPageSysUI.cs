/*
 * Runs a mail screen that switches between a paged list of the main player's mails and one mail's
 * content view. Init and DoInit slide out and destroy the current rows, then build up to MAIL_PAGE
 * rows for the requested page; a click on a row sends a content request for that mail id.
 * SetContent switches to the content view and fills in the title, the description, the reward
 * icons and a claim button set from the mail status. It also stores m_MailID and m_Status, which
 * the claim, delete and return handlers read. Dragging the list far enough sideways turns the
 * page, and an arrow blinks while a page exists on its side.
 */
using UnityEngine;
using System.Collections;

public class MailUI : CommonUI 
{
	/// <summary>
	/// Rows per page, used both to slice the mail list and to count pages.
	/// </summary>
	public const int MAIL_PAGE= 10;
	
	// Mail List
	public GameObject PanelScroll;
	public GameObject DragPanel;
	public GameObject ParentWnd;
	public UIScrollBar m_ScrollBar;
	
	public GameObject MailListWnd;
	public GameObject MailContentWnd;
	public GameObject ItemMailPrefab;
	public UILabel TotalMailNumLabel;
	public UILabel PageLabel;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	
	// Mail Content
	public UILabel MailTitle;
	public UILabel MailDesc;
	public GameObject[] ItemSlots;
	public UISprite BtnSprite;
	public UIAtlas MailAtlas;
	
	/// <summary>
	/// Recomputed only when the list is non-empty, so an empty list keeps the previous value (1 at
	/// start).
	/// </summary>
	private int m_TotalPage = 1;
	private UIPanel m_Panel;
	private UIDraggablePanel m_DragPanel;
	private int m_Page = 0;
	/// <summary>
	/// -1 together with m_MailID 0 means no mail is open; DoSetContent stores the real status, and
	/// 1 and 2 change the button.
	/// </summary>
	private int m_Status = -1;
	
	// update mail ui type
	public enum MailUIType
	{
		MUT_MailList,
		MUT_MailContent,
	};
	
	private MailUIType m_MailUIType = MailUIType.MUT_MailList;
	
	// mail id
	private long m_MailID = 0;
	
	/// <summary>
	/// Decides whether deleting a status-1 mail asks for confirmation first.
	/// </summary>
	private bool m_bHasReward = false;
	
	/// <summary>
	/// Each twinkle coroutine loops while its flag is true; clearing the flag ends it.
	/// </summary>
	bool m_bLeftArrowTwinkle;
	bool m_bRightArrowTwinkle;
	
	// Use this for initialization
	void Start() 
	{
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
		PanelScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
		
		m_Panel = DragPanel.GetComponent<UIPanel>();
		
		// The clip width is scaled by the same WidthScale as the windows so the visible area
		// matches the stretched content.
		Vector4 panelClip = m_Panel.clipRange;
		panelClip.z *= Globals.Instance.WidthScale;
		
		m_Panel.clipRange = panelClip;
		
		m_DragPanel = DragPanel.GetComponent<UIDraggablePanel>();
		
		m_DragPanel.onDragFinished = delegate()
		{
			OnDragFinish();
		};
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnDragFinish()
	{
		// clipRange.x grows as the list is dragged sideways; past ±150 units counts as a page
		// turn. For example, x = 200 on page 0 of 3 resets the panel position and clip to (0, -75)
		// and loads page 1. On the last or first page nothing changes.
		if (m_Panel.clipRange.x > 150f)
		{
			if ((m_Page + 1) < m_TotalPage)
			{
				DragPanel.transform.localPosition = new Vector3(0, 0, 0);
				m_Panel.clipRange = new Vector4(0f, -75f, m_Panel.clipRange.z, m_Panel.clipRange.w); 				
				Init(m_Page + 1);	
			}
		}
		else if (m_Panel.clipRange.x < -150f)
		{
			if (m_Page > 0)
			{
				DragPanel.transform.localPosition = new Vector3(0, 0, 0);
				m_Panel.clipRange = new Vector4(0f, -75f, m_Panel.clipRange.z, m_Panel.clipRange.w); 
				Init(m_Page - 1);	
			}
		}
	}
	
	void UpdateLayout(MailUIType type)
	{
		if (type == MailUIType.MUT_MailList)
		{
			MailListWnd.SetActiveRecursively(true);
			MailContentWnd.SetActiveRecursively(false);
		}
		else if (type == MailUIType.MUT_MailContent)
		{
			MailListWnd.SetActiveRecursively(false);
			MailContentWnd.SetActiveRecursively(true);
		}
		
		m_MailUIType = type;
	}
	
	/// <summary>
	/// Clears the open mail so claim and delete send nothing until another mail is shown.
	/// </summary>
	public void Init(int page)
	{
		UpdateLayout(MailUIType.MUT_MailList);
		m_MailID = 0;
		m_Status = -1;
		StartCoroutine(DoInit(page));
	}
	
	IEnumerator DoInit(int page)
	{
		// destroy all objects in scroll panel.
		yield return StartCoroutine(DoClearMailList());
		
		yield return new WaitForSeconds(0.1f);
		
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer(); 
		
		PlayerPropertyMail pm = mainPlayer.m_property.m_MailPro;
		
		int count = pm.m_MailList.Count;
		
		ShowPage(page, count);
		
		// Page 2 starts at index 20 and shows at most indices 20 to 29.
		int begin = page * MAIL_PAGE;
		int i = begin;
		int j = 0;
		while(i < count && j < MAIL_PAGE)
        {
            GameObject itemMail = Object.Instantiate(ItemMailPrefab) as GameObject;
			itemMail.transform.parent = PanelScroll.transform;
			// Rows are placed 135 units apart before the grid repositions them.
			itemMail.transform.localPosition = new Vector3(0, -j * 135, 0);
			itemMail.transform.localScale = new Vector3(1, 1, 1);
			
			// Each row slides in from x 600, staggered by 0.03 s.
			iTween.MoveFrom(itemMail, iTween.Hash("x", 600, "time", 0.3f, "islocal", true));
			yield return new WaitForSeconds(0.03f);
				
			ItemActive itemActive = itemMail.GetComponent<ItemActive>();
			if (itemActive != null)
			{
				itemActive.SetMailData(pm.m_MailList[i]);
								
				itemActive.m_OnItemMailClick = delegate(long mailID)
				{
					OnGetMailContent(mailID);
				};
			}
			
			i++;
			j++;
		}
		
		// Lays out the new rows once all of them exist.
		UIGrid grid = PanelScroll.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.repositionNow = true;			
		}
    }
	
	/// <summary>
	/// Alpha falls by Time.deltaTime each frame from 1 to 0, then rises back to 1, giving about a
	/// two-second cycle, until m_bLeftArrowTwinkle is cleared.
	/// </summary>
	IEnumerator DoLeftArrowTwinkle()
	{
		yield return new WaitForSeconds(0.3f);
		
		float alpha = 1f;
		bool bFlag = true;
		UISprite sp = LeftArrow.GetComponent<UISprite>();
		while (m_bLeftArrowTwinkle)
		{
			if (bFlag)
			{
				alpha -= (Time.deltaTime);
			}
			else
			{
				alpha += (Time.deltaTime);
			}
			
			if (sp)
			{
				sp.alpha = alpha;
			}
			
			if (!bFlag)
			{
				if (alpha >= 1f)
				{
					bFlag = true;
				}
			}
			else
			{
				if (alpha <= 0f)
				{
					bFlag = false;
				}
			}
			yield return 0;
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Same blink as the left arrow, controlled by m_bRightArrowTwinkle.
	/// </summary>
	IEnumerator DoRightArrowTwinkle()
	{
		yield return new WaitForSeconds(0.3f);
		
		float alpha = 1f;
		bool bFlag = true;
		UISprite sp = RightArrow.GetComponent<UISprite>();
		while (m_bRightArrowTwinkle)
		{
			if (bFlag)
			{
				alpha -= (Time.deltaTime);
			}
			else
			{
				alpha += (Time.deltaTime);
			}
			
			if (sp)
			{
				sp.alpha = alpha;
			}
			
			if (!bFlag)
			{
				if (alpha >= 1f)
				{
					bFlag = true;
				}
			}
			else
			{
				if (alpha <= 0f)
				{
					bFlag = false;
				}
			}
			yield return 0;
		}
		
		yield return 0;
	}
	
	void ShowPage(int page, int count)
	{
		m_Page = page;
		if (count > 0)
		{
			// Ceiling division: 25 mails give 2 + 1 = 3 pages, 20 give 2.
			m_TotalPage = count % MAIL_PAGE == 0 ? count / MAIL_PAGE : count / MAIL_PAGE + 1;
		}
		
		PageLabel.text = (m_Page + 1).ToString() + "/" + m_TotalPage;
		TotalMailNumLabel.text = count.ToString();
		
		if ((m_Page + 1) < m_TotalPage)
		{
			RightArrow.active = true;
			m_bRightArrowTwinkle = true;
			StartCoroutine(DoRightArrowTwinkle());
		}
		else
		{
			RightArrow.active = false;
			m_bRightArrowTwinkle = false;
		}
		
		if (m_Page > 0)
		{
			LeftArrow.active = true;
			m_bLeftArrowTwinkle = true;
			StartCoroutine(DoLeftArrowTwinkle());
			
		}
		else
		{
			LeftArrow.active = false;
			m_bLeftArrowTwinkle = false;
		}
	}
	
	/// <summary>
	/// Animates only up to six rows near the current scroll position, then destroys every child of
	/// the scroll panel.
	/// </summary>
	IEnumerator DoClearMailList()
	{
		float sliderVal = m_ScrollBar.scrollValue;
		int count = PanelScroll.transform.GetChildCount();
		// With 10 rows and scrollValue 0.5, beginIndex is (int)(0.5 * 5) = 2, so rows 2 to 7 slide
		// out; fewer than five rows give a negative value, clamped to 0.
		int beginIndex = (int)(sliderVal * (count - 5));
		if (beginIndex < 0)
		{
			beginIndex = 0;
		}
		
		for (int i = beginIndex, j = 0; i < count && j < 6; i++, j++)
		{
			Transform itemMail = PanelScroll.transform.GetChild(i);
			if (itemMail)
			{
				iTween.MoveTo(itemMail.gameObject, iTween.Hash("x", 620, "time", 0.3f, "islocal", true));
				yield return new WaitForSeconds(0.03f);
			}
		}
		
		yield return new WaitForSeconds(0.1f);
		
		// count was taken before the loop; Object.Destroy is deferred to the end of the frame, so
		// child indexes stay valid while looping.
		for (int i = 0; i < count; i++)
		{
			Transform itemMail = PanelScroll.transform.GetChild(i);
			if (itemMail)
			{
				Object.Destroy(itemMail.gameObject);	
			}
		}
	}
	
	/// <summary>
	/// DestroyImmediate removes the old icons at once, so the icons added next under the same name
	/// "Icon" are the only ones a later FindChild sees.
	/// </summary>
	void ClearContent()
	{
		for (int i = 0; i < 4; i++)
		{
			Transform t = ItemSlots[i].transform.FindChild("Icon");
			if (t)
			{
				Object.DestroyImmediate(t.gameObject);
			}
		}
	}
	
	
	/// <summary>
	/// Item and card icons go in the slot matching their index, then gold, silver and experience
	/// fill the following slots through j. rewardInfo holds item ids in [0], gold in [1], silver in
	/// [2] and card ids in [3], each id followed by ":1_"; items 5 and 7 give "5:1_7:1_". A null
	/// reward hides the button row.
	/// </summary>
	void OnMailRewardShow(myth.RewardProto info)
	{
		ClearContent();
		
		if (info != null)
		{
			string[] rewardInfo = new string[4];
			rewardInfo[1] = string.Empty;
			
			int count = info.items.Count;
			int j = 0;
			for (int i = 0; i < count; i++)
			{
				myth.RewardItemProto ri = info.items[i];
				string icon = string.Empty;
				if (ri.type == (int)RewardItemType.CARD)
				{
					CardData cd = Globals.Instance.CardManager.GetCardData(ri.id);
					if (cd != null)
					{
						icon = cd.m_CardIcon;
						rewardInfo[3] += ri.id + ":1_";
					}
				}
				else if (ri.type == (int)RewardItemType.ITEM)
				{
					ItemData id = Globals.Instance.ItemManager.GetItemData(ri.id);
					if (id != null)
					{
						icon = id.m_ItemIcon;
						rewardInfo[0] += ri.id + ":1_";
					}
				}
				
				// Requested for every entry, even when neither branch set an icon.
				GameObject go = Globals.Instance.IconManager.GetHeadIcon(icon, -1);
				if (go != null)
				{
					go.name = "Icon";
					go.transform.parent = ItemSlots[i].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}
				
				j++;
			}
						
			// gold
			if (info.gold > 0)
			{
				rewardInfo[1] = info.gold.ToString();
				
				GameObject go = Globals.Instance.IconManager.GetHeadIcon("Item_gold", -1);
				if (go != null)
				{
					go.name = "Icon";
					go.transform.parent = ItemSlots[j++].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
			
			// silver
			if (info.silver > 0)
			{
				rewardInfo[2] = info.silver.ToString();
				
				GameObject go = Globals.Instance.IconManager.GetHeadIcon("Item_silver", -1);
				if (go != null)
				{
					go.name = "Icon";
					go.transform.parent = ItemSlots[j++].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
			
			// exp
			if (info.experience > 0)
			{
				GameObject go = Globals.Instance.IconManager.GetHeadIcon("Item_exp", -1);
				if (go != null)
				{
					go.name = "Icon";
					go.transform.parent = ItemSlots[j++].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
			
			// tong ji
			Globals.Instance.DataAnalysisManager.CollectReadMailReward(rewardInfo);
			
			// Shows the button row only when the mail has a reward.
			BtnSprite.transform.parent.gameObject.SetActiveRecursively(true);
		}
		else
		{
			BtnSprite.transform.parent.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void SetContent(myth.MailProto info)
	{
		StartCoroutine(DoSetContent(info));	
	}

	IEnumerator DoSetContent(myth.MailProto info)
	{
		// The layout switches before the list rows are cleared, so the content view appears while
		// the rows are removed.
		UpdateLayout(MailUIType.MUT_MailContent);

		yield return StartCoroutine(DoClearMailList());
		
		MailTitle.text = info.content.title;
		MailDesc.text = info.content.description;
		OnMailRewardShow(info.content.reward);
		
		// Status 2 shows sprite 6 and disables the button; status 1 shows sprite 9 and enables it;
		// any other status leaves the button as it was.
		if (info.status == 2)
		{
			BtnSprite.spriteName = MailAtlas.spriteList[6].name;
			
			UIButton btn = BtnSprite.transform.parent.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = false;
			}
		}
		else if (info.status == 1)
		{
			BtnSprite.spriteName = MailAtlas.spriteList[9].name;
			
			UIButton btn = BtnSprite.transform.parent.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = true;
			}
		}
		
		m_MailID = info.mailId;
		m_Status = info.status;
		
		m_bHasReward = (info.content.reward == null) ? false : true;
	}
	
	/// <summary>
	/// Reacts only when the id matches the open mail, then gives the button the same look as status
	/// 2.
	/// </summary>
	public void MailGotten(long mailID)
	{
		if (m_MailID == mailID)
		{
			BtnSprite.spriteName = MailAtlas.spriteList[6].name;
			
			UIButton btn = BtnSprite.transform.parent.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = false;
			}
			
			Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.ReadMail, null);
		}
	}
	
	////////////////////////////////////////////////////////////////////
	// UI button callback function.
	
	//@Message to Server: get mail info 
	//@param[in]: mail id
	public void OnGetMailContent(long mailID)
	{
		NetSender.Instance.SendMailGetInfo(mailID);
	}
	
	public void OnGetItemsClick()
	{
		// Sends a claim only for an open mail whose status is not 2.
		if (m_Status != 2)
		{
			if (m_MailID != 0)
			{
				NetSender.Instance.SendMailGetReward(m_MailID);
			}
		}
	}
	
	//@Message to Server: delete a mail
	//@param[in]: mail id
	public void OnDeleteClick()
	{
		// The confirm delegate reads m_MailID when it is confirmed, not when the tip opens.
		if (m_Status == 1 && m_bHasReward)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.MailRemove);
			Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate() 
			{
				if (m_MailID != 0)
				{
					NetSender.Instance.SendMailRemove(m_MailID);
				}
			};
			
		}
		else
		{
			if (m_MailID != 0)
			{
				NetSender.Instance.SendMailRemove(m_MailID);
			}
		}
	}
	
	public void OnReturnBtnClick()
	{
		// From the list it returns to the main page; from a mail's content it rebuilds the current
		// list page.
		if (m_MailUIType == MailUIType.MUT_MailList)
		{
			Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage);
		}
		else if (m_MailUIType == MailUIType.MUT_MailContent)
		{
			Init(m_Page);
		}
	}
	
	
	public override void OnClose ()
	{
		StartCoroutine(DoOnClose());
	}
	
	/// <summary>
	/// Waits for the rows to slide out and be destroyed before reporting the close with true.
	/// </summary>
	IEnumerator DoOnClose()
	{
		// destroy all objects in scroll panel.
		yield return StartCoroutine(DoClearMailList());
		
		if (m_OnCommonUIClose != null)
		{
			m_OnCommonUIClose(true);
		}
	}
}
