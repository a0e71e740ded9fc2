/*
 * Lists the player's composed items in a scrolling panel. It registers as an observer of the main
 * player, so every Refresh calls Init. Init restarts DoInit, which first runs ClearPanelList to
 * destroy the old rows with short delays. DoInit then creates one ItemBox per item, one every 0.03
 * s, and repositions the grid. Init also records a timestamp, and the transform button uses it to
 * ignore clicks that arrive too soon after a reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemUI : CommonUI, IObserver
{
	public GameObject PanelScrollList;

	public GameObject ParentWnd;

	public GameObject DraggablePanel;

	public GameObject ItemBoxPrefab;

	public ItemCrackInfoUI m_ItemCrackInfoUI;

	public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();

	private double initTime;

	private void Start()
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		mainPlayer.Register(this);
		// Stretches the window, list and clip width horizontally by WidthScale. This keeps the
		// clip range in step with the scaled content.
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1f, 1f);
		UIPanel component = DraggablePanel.GetComponent<UIPanel>();
		Vector4 clipRange = component.clipRange;
		clipRange.z *= Globals.Instance.WidthScale;
		component.clipRange = clipRange;
	}

	private void Update()
	{
	}

	public ObserverType GetType()
	{
		return ObserverType.OT_ItemUI;
	}

	public void Refresh(IObservable obs, int id)
	{
		Init();
	}

	private IEnumerator ClearPanelList()
	{
		// The child count is read once, then the coroutine waits 0.03 s per existing child. After
		// another 0.1 s every child is destroyed.
		int count = PanelScrollList.transform.GetChildCount();
		for (int i = 0; i < count; i++)
		{
			Transform child = PanelScrollList.transform.GetChild(i);
			if ((bool)child)
			{
				yield return new WaitForSeconds(0.03f);
			}
		}
		yield return new WaitForSeconds(0.1f);
		for (int j = 0; j < count; j++)
		{
			Transform child2 = PanelScrollList.transform.GetChild(j);
			if ((bool)child2)
			{
				Object.Destroy(child2.gameObject);
			}
		}
	}

	public void Init()
	{
		m_BtnGroup[0].isPressed = false;
		m_BtnGroup[1].isPressed = true;
		m_ItemCrackInfoUI.gameObject.SetActiveRecursively(state: false);
		// Stopping by name only affects coroutines started by name. That applies to DoInit here
		// and to the ClearPanelList that DoInit starts.
		StopCoroutine("DoInit");
		StopCoroutine("ClearPanelList");
		StartCoroutine("DoInit");
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		// Later compared with the current time in OnTransBtnClick.
		initTime = mainPro.CurTimeMillisecond;
	}

	private IEnumerator DoInit()
	{
		yield return StartCoroutine("ClearPanelList");
		yield return new WaitForSeconds(0.1f);
		ItemManager iMgr = Globals.Instance.ItemManager;
		List<ItemData> itemDatas = iMgr.GetComposedItemData();
		int count = itemDatas.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject go = Object.Instantiate(ItemBoxPrefab) as GameObject;
			if (go != null)
			{
				go.transform.parent = PanelScrollList.transform;
				// Each row is placed 290 units below the one before it before the grid repositions
				// them.
				go.transform.localPosition = new Vector3(0f, -i * 290, 0f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				yield return new WaitForSeconds(0.03f);
				ItemBox comp = go.GetComponent<ItemBox>();
				if (comp != null)
				{
					comp.SetData(itemDatas[i], m_ItemCrackInfoUI);
				}
			}
		}
		// Grid repositioning runs only after all rows have been created.
		UIGrid component = PanelScrollList.GetComponent<UIGrid>();
		if ((bool)component)
		{
			component.repositionNow = true;
		}
	}

	public void OnReturnBtnClick()
	{
		StartCoroutine(DoClose());
	}

	private IEnumerator DoClose()
	{
		// The list is cleared before the main page is shown.
		yield return StartCoroutine(ClearPanelList());
		Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
	}

	public void OnDestroy()
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		// Balances the Register call in Start.
		mainPlayer.Unregister(this);
	}

	public override void OnClose()
	{
		if (m_OnCommonUIClose != null)
		{
			m_OnCommonUIClose(true);
		}
	}

	public void OnTransBtnClick()
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		// Clicks within 1000 ms of Init are ignored. For example, with Init at 5000, a click at
		// 5600 is dropped and a click at 6200 opens the transform screen.
		if (!(mainPro.CurTimeMillisecond - initTime < 1000.0))
		{
			Globals.Instance.GUIListener.OnCardZhuanUIShow(-1);
		}
	}

	public void OnTreasureBtnClick()
	{
	}

	public void OnExplodeBtnClick()
	{
		Globals.Instance.GUIListener.OnCardBagUIShow(CardBagUI.BagType.BT_ExplodeCard, false);
	}
}
