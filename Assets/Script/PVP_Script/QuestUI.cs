/*
 * Shows the main player's quest list as scrolling items, each with a reward text, and rebuilds it
 * whenever the player notifies this observer. Start registers with the player and OnDestroy
 * unregisters. Refresh tells Init whether a new-player guide step is active, and Init restarts the
 * DoInit coroutine. DoInit clears the old items, creates one item per quest and slides each one in
 * unless the guide is active. Closing clears the list before calling the CommonUI close callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quest UI.
/// </summary>
[AddComponentMenu("Game/UI/Common/QuestUI")]
public class QuestUI : CommonUI, IObserver {
	public GameObject PanelScrollList;
	public GameObject ParentWnd;
	public GameObject DraggablePanel;
	public GameObject ItemQuestPrefab;

	private System.DateTime enterTime;

	private void Start() {
		Actor m_player = Globals.Instance.PlayerManager.GetMainPlayer();
		m_player.Register(this);

		//scale dynamically
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		// Only x is scaled, and the clip range width (z) is scaled by the same factor so the
		// visible area matches the stretched list.
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);

		UIPanel p = DraggablePanel.GetComponent<UIPanel>();

		Vector4 v = p.clipRange;
		v.z = v.z * Globals.Instance.WidthScale;
		p.clipRange = v;
	}

	private void Update() {
	}

	public ObserverType GetType() {
		return ObserverType.OT_QuestUI;
	}

	public void Refresh(IObservable obs, int id) {
		Actor m_player = Globals.Instance.PlayerManager.GetMainPlayer();

		bool bNewGuide = false;
		if (m_player.m_property.m_mainPro.m_NewGuideStep != 0) {
			bNewGuide = true;
		}
		Init(bNewGuide);
	}

	private IEnumerator DoClearPanelList() {
		//清空scrollview item
		for (int i = 0; i < PanelScrollList.transform.childCount; i++) {
			Transform t = PanelScrollList.transform.GetChild(i);
			if (t) {
				Destroy(t.gameObject);
			}
		}

		yield return 0;
	}

	public void Init(bool bNewGuide) {
		// OnReturnBtnClick compares against enterTime and ignores clicks that come within 500 ms
		// of this call.
		enterTime = System.DateTime.Now;
		// The string form of StartCoroutine is what lets StopCoroutine by name cancel a build that
		// is still running.
		StopCoroutine("DoInit");
		StartCoroutine("DoInit", bNewGuide);
	}

	private IEnumerator DoInit(bool bNewGuide) {
		yield return StartCoroutine(DoClearPanelList());
		// The wait lets the Destroy calls from the clear take effect before new items are added.
		yield return new WaitForSeconds(0.2f);
		Actor m_player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyQuest pq = m_player.m_property.m_QuestPro;
		QuestManager qMgr = Globals.Instance.QuestManager;
		LangManager lMgr = Globals.Instance.LangManager;
		UIDraggablePanel dpanel = DraggablePanel.GetComponent<UIDraggablePanel>();

		if (dpanel != null) {
			// Restriction stays off while items are added and animated, and is switched back on
			// after the last one.
			dpanel.restrictWithinPanel = false;
		}

		int index = 0;
		// The loop runs over a copy, so changes to m_QuestList during the yields inside it cannot
		// break the enumeration.
		foreach (KeyValuePair<int, bool> quest in new List<KeyValuePair<int, bool>>(pq.m_QuestList)) {
			GameObject go = Instantiate(ItemQuestPrefab) as GameObject;
			if (go) {
				go.transform.parent = PanelScrollList.transform;
				// Items are stacked 135 units apart, so index 2 sits at y -270; the grid
				// reposition at the end lays them out again.
				go.transform.localPosition = new Vector3(0f, -index * 135, 0);
				go.transform.localScale = new Vector3(1, 1, 1);

				if (!bNewGuide) {
					// Each item slides from local x 600 over 0.1 s, and the 0.03 s pause staggers
					// the items.
					iTween.MoveFrom(go, iTween.Hash("x", 600, "time", 0.1f, "islocal", true));
					yield return new WaitForSeconds(0.03f);
				}

				QuestData qd = qMgr.GetQuestData(quest.Key);
				if (qd != null) {
					// The reward text starts with string 27 and adds a label and an amount for
					// each nonzero reward; with only silver and exp set, it gets those two in that
					// order.
					string rewardstr = lMgr.GetString(27);
					if (qd.m_RewardSilver != 0) {
						rewardstr = rewardstr + lMgr.GetString(23) + qd.m_RewardSilver.ToString();
					}

					if (qd.m_RewardGold != 0) {
						rewardstr = rewardstr + lMgr.GetString(24) + qd.m_RewardGold.ToString();
					}

					if (qd.m_RewardEnergy != 0) {
						rewardstr = rewardstr + lMgr.GetString(25) + qd.m_RewardEnergy.ToString();
					}

					if (qd.m_RewardExp != 0) {
						rewardstr = rewardstr + lMgr.GetString(26) + qd.m_RewardExp.ToString();
					}

					int rewardType = -1;
					int cardID = -1;
					// Type 0 entries are cards and type 1 entries are items; rewardType and cardID
					// keep the last card found and stay -1 when there is none.
					if (qd.m_RewardItems.Length > 0) {
						for (int i = 0; i < qd.m_RewardItems.Length; i++) {
							if (qd.m_RewardItems[i].rewardType == 0) {
								CardData cd = Globals.Instance.CardManager.GetCardData(qd.m_RewardItems[i].id);
								if (cd != null) {
									rewardstr = rewardstr + lMgr.GetString(51) + cd.m_CardName + "X" + qd.m_RewardItems[i].num;
									rewardType = 0;
									cardID = qd.m_RewardItems[i].id;
								}
							} else if (qd.m_RewardItems[i].rewardType == 1) {
								ItemData itemData = Globals.Instance.ItemManager.GetItemData(qd.m_RewardItems[i].id);
								if (itemData != null) {
									rewardstr = rewardstr + lMgr.GetString(51) + itemData.m_itemName + "X" + qd.m_RewardItems[i].num;
								}
							}
						}
					}

					ItemQuestInfo questInfo = go.GetComponent<ItemQuestInfo>();

					if (questInfo != null) {
						questInfo.SetData(quest.Key, qd.m_QuestName, rewardstr, quest.Value, qd.m_RewardIcon, rewardType, cardID);
					}
				}

				index++;
			}
		}

		yield return new WaitForSeconds(0.2f);
		if (dpanel != null) {
			dpanel.restrictWithinPanel = true;
		}

		UIGrid grid = PanelScrollList.GetComponent<UIGrid>();

		if (grid) {
			grid.repositionNow = true;
		}
	}

	public void OnReturnBtnClick() {
		if ((System.DateTime.Now - enterTime).TotalMilliseconds > 500.0) {
			Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
		}
	}

	private IEnumerator DoClose() {
		yield return StartCoroutine(DoClearPanelList());
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}

	public void OnDestroy() {
		Actor m_player = Globals.Instance.PlayerManager.GetMainPlayer();
		m_player.Unregister(this);
	}

	public override void OnClose() {
		StartCoroutine(DoOnClose());
	}

	private IEnumerator DoOnClose() {
		yield return StartCoroutine(DoClearPanelList());

		if (m_OnCommonUIClose != null) {
			m_OnCommonUIClose.Invoke(true);
		}
	}
}
