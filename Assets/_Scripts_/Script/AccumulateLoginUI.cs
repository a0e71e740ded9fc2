/*
 * Shows the accumulated-login rewards five slots at a time, across six pages, using the active
 * manager's gift data and the main player's cumulative sign counts. Init picks the page holding
 * the latest logged-in day and calls OnShow. OnShow deletes each slot's generated children by
 * name, then rebuilds the reward icon, amount label, claimed mark and day number for that page.
 * Dragging the clipped panel past 120 units either way turns one page. While unclaimed rewards
 * remain, OnShow and OnClick send a claim request; otherwise a click opens the sign UI and
 * destroys this window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AccumulateLoginUI : MonoBehaviour 
{
	public GameObject PanelScrollList;
	public GameObject DraggablePanel;
	public GameObject ParentWnd;
	/// <summary>
	/// Slot roots for one page; ClearSlot and OnShow index the first five, so at least five are
	/// required.
	/// </summary>
	public GameObject[] m_Slots;
	/// <summary>
	/// Supplies the claimed-mark sprite (spriteList[15]) and the day-label sprite (spriteList[16]).
	/// </summary>
	public UIAtlas LoginAtlas;
	public UIAtlas BattleNumberAtlas;
	public UIFont m_Font;
	
	bool m_inNewGuide = false;
	
	UIPanel m_Panel;
	
	UIDraggablePanel m_DragPanel;
	
	int m_Page;
	/// <summary>
	/// Six pages of five slots cover the 30 entries OnShow reads, since it stops at i &lt; 30.
	/// </summary>
	int m_TotalPage = 6;
	
	private void Start() 
	{
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
		
		m_Panel = DraggablePanel.GetComponent<UIPanel>();
		Vector4 range = m_Panel.clipRange;
		// The clip width (z) is widened by the same factor as the scaled content, so the visible
		// area still spans all five slots.
		range.z *= Globals.Instance.WidthScale;
		m_Panel.clipRange = range;
		
		m_DragPanel = DraggablePanel.GetComponent<UIDraggablePanel>();
		m_DragPanel.onDragFinished = delegate {
			OnDragFinish();
		};
	}
	
	private void Update() 
	{
	
	}
	
	private void OnDragFinish()
	{
		// clipRange.x moves as the panel is dragged. Past 120 shows the next page and below -120
		// the previous one; on page 5, m_Page+1 = 6 is not below 6, so nothing happens.
		if (m_Panel.clipRange.x > 120)
		{
			if (m_Page+1 < m_TotalPage)
				OnShow(m_Page+1, false);
		}
		else if (m_Panel.clipRange.x < -120)
		{
			if (m_Page > 0)
				OnShow(m_Page-1, false);
		}
	}
	
	private void ClearSlot()
	{
		// Removes children by the names OnShow gives them. Each Find matches only the first child
		// with that name, and Unity's Destroy takes effect at the end of the frame.
		for (int i = 0; i < 5; i++)
		{
			Transform tfCardIcon = m_Slots[i].transform.Find("cardicon");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
			
			tfCardIcon = m_Slots[i].transform.Find("mark");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
			
			tfCardIcon = m_Slots[i].transform.Find("day");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
			
			tfCardIcon = m_Slots[i].transform.Find("num1");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
			
			tfCardIcon = m_Slots[i].transform.Find("num2");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
			
			tfCardIcon = m_Slots[i].transform.Find("text");
			if (tfCardIcon)
				Destroy(tfCardIcon.gameObject);
		}
	}
	
	public void AccumulateLoginReward()
	{
		Init();
	}
	
	public void Init()
	{
		ClearSlot();
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain playerProMain = player.m_property.m_mainPro;
		int cumulateDay = playerProMain.m_ContSign.m_CumulateNum;
		int cumulateRewardNum = playerProMain.m_ContSign.m_CumulateRewardNum;
		
		// Picks the page holding the latest logged-in day: 7 days gives 7/5 = 1, 10 days gives
		// 10/5-1 = 1 (days 6-10), and 0 days gives page 0.
		int NextRewardIndex = (cumulateDay%5==0 && cumulateDay > 0) ? cumulateDay/5-1 : cumulateDay/5;
		OnShow(NextRewardIndex, true);
	}
	
	private void OnShow(int page, bool bFirst)
	{
		ClearSlot();
		
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain playerProMain = player.m_property.m_mainPro;
		int cumulateDay = playerProMain.m_ContSign.m_CumulateNum;
		int cumulateRewardNum = playerProMain.m_ContSign.m_CumulateRewardNum;
		
		string strPath = "Common/CardIcon/";
		
		AccumulateLoginGiftData[] data = Globals.Instance.ActiveManager.m_AccuLoginGiftData;
		// i is the absolute day index into data and j the slot on this page, so page 2 shows
		// entries 10-14.
		for (int i = page*5, j = 0; i < 30 && j < 5; i++, j++)
		{
			// Silver wins over gold, and gold over a card, so each slot shows one reward. The
			// label is language string 23 followed by the amount.
			if (data[i].silver > 0)
			{
				GameObject AccuLoginIcon = Globals.Instance.IconManager.GetHeadIcon(data[i].rewardIcon, -1);
				AccuLoginIcon.name = "cardicon";
				AccuLoginIcon.transform.parent = m_Slots[j].transform;
				AccuLoginIcon.transform.localPosition = new Vector3(0, 0, -1);
				
				UILabel number = NGUITools.AddWidget<UILabel>(m_Slots[j].gameObject);
				if (number != null)
				{
					number.name = "text";
					number.font = m_Font;
					number.effectStyle = UILabel.Effect.Outline;
					number.text = Globals.Instance.LangManager.GetString(23) + data[i].silver;
					number.MakePixelPerfect();
					number.transform.parent = m_Slots[j].transform;
					number.transform.localPosition = new Vector3(0,-50, -1.5f);
				}
			}
			else if (data[i].gold > 0)
			{
				GameObject AccuLoginIcon = Globals.Instance.IconManager.GetHeadIcon(data[i].rewardIcon, -1);
				AccuLoginIcon.name = "cardicon";
				AccuLoginIcon.transform.parent = m_Slots[j].transform;
				AccuLoginIcon.transform.localPosition = new Vector3(0, 0, -1);
				
				UILabel number = NGUITools.AddWidget<UILabel>(m_Slots[j].gameObject);
				if (number != null)
				{
					number.name = "text";
					number.font = m_Font;
					number.effectStyle = UILabel.Effect.Outline;
					number.text = Globals.Instance.LangManager.GetString(24) + data[i].gold;
					number.MakePixelPerfect();
					number.transform.parent = m_Slots[j].transform;
					number.transform.localPosition = new Vector3(0,-50, -1.5f);
				}
			}
			else if (data[i].rewardCard.id > 0)
			{
				int color;
				string AccuLoginIdImage;
				string AccuLoginIdLevel;
				if (data[i].rewardCard.type == 1)
				{
					// rewardIcon is read from its end: the last character is the level, the third
					// from last is parsed as a one-digit color, and everything before that is the
					// image name. Both branches do the same work. A shorter string or a non-digit
					// there makes Substring or Parse throw.
					AccuLoginIdLevel = data[i].rewardIcon.Substring(data[i].rewardIcon.Length-1);
					color = System.Int32.Parse(data[i].rewardIcon.Substring(data[i].rewardIcon.Length-3, 1));
					AccuLoginIdImage = data[i].rewardIcon.Substring(0, data[i].rewardIcon.Length-3);;
				}
				else
				{
					AccuLoginIdLevel = data[i].rewardIcon.Substring(data[i].rewardIcon.Length-1);
					color = System.Int32.Parse(data[i].rewardIcon.Substring(data[i].rewardIcon.Length-3, 1));
					AccuLoginIdImage = data[i].rewardIcon.Substring(0, data[i].rewardIcon.Length-3);
				}
				
				GameObject AccuLoginIcon = Globals.Instance.CreateCardHelper.CreateCardIcon(AccuLoginIdImage, color, AccuLoginIdLevel);
				if (AccuLoginIcon != null)
				{
					AccuLoginIcon.name = "cardicon";
					AccuLoginIcon.transform.parent =  m_Slots[j].transform;
					AccuLoginIcon.transform.localPosition = new Vector3(0, 0, 0);
					AccuLoginIcon.transform.localScale *= 0.8f;
					
					Globals.Instance.GUIListener.ClearCardFresh(m_Slots[j].transform);
					// The same last character, the level, is parsed again as the fresh value for
					// the card-fresh effect.
					int fresh = Int32.Parse(data[i].rewardIcon.Substring(data[i].rewardIcon.Length-1));
					Globals.Instance.GUIListener.InstantiateCardFresh(data[i].rewardIcon, fresh, 
						m_Slots[j].transform, Vector3.zero, new Vector3(0.8f,0.8f,1.0f));
					
					// Only hero cards get a collider, drag forwarding so touches on them still
					// scroll the panel, and a CardHeadInfo holding the card id and level.
					if (data[i].rewardCard.type == (int)EquipmentType.E_EquipmentType_Hero)
					{
						BoxCollider cardCC = AccuLoginIcon.AddComponent<BoxCollider>();
						if (cardCC)
						{
							cardCC.size = new Vector3(192, 192, 2);
						}
						AccuLoginIcon.AddComponent<UIDragPanelContents>();
						
						CardHeadInfo cardINFO = AccuLoginIcon.AddComponent<CardHeadInfo>();
						if (cardINFO != null)
						{
							cardINFO.m_HeadIcon = string.Empty;
							cardINFO.m_CardID = data[i].rewardCard.id;
							cardINFO.m_Level = data[i].rewardCard.level;
						}
					}
				}
			}
			
			// Indexes below cumulateDay are days already logged in.
			if (i < cumulateDay)
			{
				UISprite ScrollBorder = null;
				// Only the first cumulateDay - cumulateRewardNum days count as claimed and get the
				// mark. With 7 days and 2 pending rewards, indexes 0-4 are marked and 5-6 are not.
				if (i < (cumulateDay- cumulateRewardNum))
				{
					ScrollBorder = NGUITools.AddSprite(m_Slots[j].gameObject, LoginAtlas, LoginAtlas.spriteList[15].name);
					if (ScrollBorder)
					{
						ScrollBorder.name = "mark";
						ScrollBorder.MakePixelPerfect();
						ScrollBorder.transform.localPosition = new Vector3(0, 0, -2);
					}
				}
				
				// Only on the first show, and only when the latest day is already claimed, its
				// mark fades in and shrinks from a large scale.
				if (i== cumulateDay-1 && bFirst)
				{
					if (ScrollBorder)
					{
						StartCoroutine(DoSpriteFadeIn(ScrollBorder.gameObject, 2));
						iTween.ScaleFrom(ScrollBorder.gameObject, iTween.Hash(
							"scale", new Vector3(410, 224, - 2),
							"islocal",true,
							"easetype",iTween.EaseType.easeInBounce,
							"time",0.4f));
					}
				}
			}
			
			UISprite Day = NGUITools.AddSprite(m_Slots[j].gameObject, LoginAtlas, LoginAtlas.spriteList[16].name);
			if (Day)
			{
				Day.name = "day";
				Day.MakePixelPerfect();
				Day.transform.localPosition = new Vector3(6, -110, -1);
			}
			
			// Shows day i+1. Days 1-9 use one digit icon. Later days use a tens icon and a units
			// icon, so i = 14 gives 1 and 5, and the day sprite shifts right to make room.
			if (i < 9)
			{
				GameObject battleNumberIcon = Globals.Instance.IconManager.GetBattleNumberIcon(i+1);
				if (battleNumberIcon != null)
				{
					battleNumberIcon.name = "num1";
					battleNumberIcon.transform.parent = m_Slots[j].transform;
					battleNumberIcon.transform.localPosition = new Vector3(-45, -103, -1);
				}
			}
			else
			{
				GameObject battleNumberIcon1 = Globals.Instance.IconManager.GetBattleNumberIcon((i+1)/10);
				if (battleNumberIcon1 != null)
				{
					battleNumberIcon1.name = "num1";
					battleNumberIcon1.transform.parent = m_Slots[j].transform;
					battleNumberIcon1.transform.localPosition = new Vector3(-45, -103, -1);
				}
				GameObject battleNumberIcon2 = Globals.Instance.IconManager.GetBattleNumberIcon((i+1)%10);
				if (battleNumberIcon2 != null)
				{
					battleNumberIcon2.name = "num2";
					battleNumberIcon2.transform.parent = m_Slots[j].transform;
					battleNumberIcon2.transform.localPosition = new Vector3(0, -103, -1);
				}
				Day.transform.localPosition = new Vector3(50, -110, -1);
			}
		}
		
		// Stored after the rebuild so OnDragFinish turns pages from the page now shown.
		m_Page = page;
		
		// Every OnShow with pending rewards schedules a claim, including page turns.
		if (cumulateRewardNum > 0)
		{
			StartCoroutine(DoGetAccumulateLoginReward());
		}
	}
	
	IEnumerator DoGetAccumulateLoginReward()
	{
		yield return new WaitForSeconds(0.5f);
		NetSender.Instance.SendAccumulateLoginReward();
	}	
	
	/// <summary>
	/// Raises alpha from 0 by deltaTime*speed each frame until it reaches 1, so speed 2 takes about
	/// half a second. It stops early if the sprite is gone.
	/// </summary>
	IEnumerator  DoSpriteFadeIn(GameObject go, float speed)
	{
		if (go == null)
		{
			yield break;
		}
		
		UISprite sp = go.GetComponentInChildren<UISprite>();
		float alpha = 0f;
		while(true)
		{
			alpha += Time.deltaTime * speed;
			if (sp)
			{
				sp.alpha = alpha;
				if (alpha >= 1f)
					break;
			}
			else
			{
				yield break;
			}
			
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Claims pending rewards if there are any; otherwise switches to the continuous-sign UI.
	/// </summary>
	private void OnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain playerProMain = player.m_property.m_mainPro;
		int cumulateRewardNum = playerProMain.m_ContSign.m_CumulateRewardNum;
		
		if (cumulateRewardNum > 0)
		{
			NetSender.Instance.SendAccumulateLoginReward();
		}
		else
		{
			StartCoroutine(DoShowSignUI());
		}
		
	}
	
    /// <summary>
    /// Requests the active UI, then checks each frame until GUIListener.activeUI is set before
    /// initialising the sign view. This window is destroyed 0.1 seconds later.
    /// </summary>
    IEnumerator DoShowSignUI()
    {
		Globals.Instance.GUIListener.OnActiveUIShow(null, false);
		
        while(true)
        {
            if (Globals.Instance.GUIListener.activeUI != null)
			{
                break;
            }
            yield return 0;
        }

        Globals.Instance.GUIListener.activeUI.InitContSign();
		
		GameObject.DestroyObject(gameObject, 0.1f);
    }
	
	public void CloseThis()
	{
		// Uses the same 0.1-second delayed destroy as DoShowSignUI.
		GameObject.DestroyObject(gameObject, 0.1f);
	}
	
}
