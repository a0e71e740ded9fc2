/*
 * Fills one card row in a card bag and reacts to clicks according to the bag type. SetData writes
 * the labels, icon, group flag, leader badge, transform-level badge and availability. Availability
 * goes through EnabelBackground, whose stored flag later gates OnClick. In sandbox bags a click
 * either sends a new slot layout and leader or, when the card already leads, closes the bag and
 * shows the main page. In member selection a click asks cardBagUI.RefreshInfo to add or remove the
 * card, and the checkbox toggles only if it agrees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSelectCard : MonoBehaviour
{
	public delegate void OnNewGuideClick();

	public UILabel NameLabel;

	public UILabel LifeLabel;

	public UILabel PowerLabel;

	public UILabel LeadershipLabel;

	public UILabel LevelLabel;

	public UILabel TipsLabel;

	public UILabel LeaderShipTxtLabel;

	public GameObject FlagSlot;

	public GameObject IconSlot;

	public GameObject TransformSlot;

	public UICheckbox checkBox;

	public UIImageButton Background;

	public UIAtlas m_Atlas;

	public UIAtlas m_MainPageAtlas;

	public UIAtlas CommonAtlas;

	private bool m_IsEnable;

	public bool isSelect;

	public bool isLeader;

	public bool isInBeachHead;

	/// <summary>
	/// Leadership cost of the card, passed to RefreshInfo as plus or minus this value when
	/// toggling.
	/// </summary>
	public int m_LeaderShip = 10;

	public int m_InstID;

	public int m_CardID;

	/// <summary>
	/// Not set by SetData, so it must be assigned before clicks, since OnClick branches on it.
	/// </summary>
	public CardBagUI.BagType type;

	public ItemSelectCard.OnNewGuideClick m_OnNewGuideClick;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(int instID, int level, CardData cd, bool bSelect, bool bLeader, bool bNewGuide = false)
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyBeachHead beachHeadPro = mainPlayer.m_property.m_BeachHeadPro;
		this.LevelLabel.text = level.ToString();
		this.NameLabel.text = cd.m_CardName;
		this.LeadershipLabel.text = cd.m_LeaderShip.ToString();
		// Life and power scale linearly with level, e.g. base 200, factor 8 and level 5 give 240.
		this.LifeLabel.text = (cd.m_BaseLife + level * cd.m_LifeFactor).ToString();
		this.PowerLabel.text = (cd.m_BaseAttack + level * cd.m_AttackFactor).ToString();
		this.LeaderShipTxtLabel.text = Globals.Instance.LangManager.GetString(148);
		this.m_LeaderShip = cd.m_LeaderShip;
		this.checkBox.isChecked = bSelect;
		this.isSelect = bSelect;
		this.m_CardID = cd.m_CardID;
		this.m_InstID = instID;
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if (headIcon != null)
		{
			headIcon.transform.parent = this.IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
			UISprite component = headIcon.GetComponent<UISprite>();
			if (component != null)
			{
				component.MakePixelPerfect();
			}
			// Guide rows skip the collider, drag forwarding and CardHeadInfo, so the icon itself
			// takes no input.
			if (!bNewGuide)
			{
				BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
				if (boxCollider)
				{
					boxCollider.size = new Vector3(100f, 100f, 2f);
				}
				headIcon.AddComponent<UIDragPanelContents>();
				CardHeadInfo cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
				if (cardHeadInfo != null)
				{
					cardHeadInfo.m_HeadIcon = string.Empty;
					cardHeadInfo.m_CardID = cd.m_CardID;
					cardHeadInfo.m_Level = level;
				}
			}
		}
		this.OnFlagIconShow(cd.m_GroupID);
		if (bLeader)
		{
			UISprite uISprite = NGUITools.AddSprite(base.gameObject, this.CommonAtlas, this.CommonAtlas.spriteList[13].name);
			if (uISprite)
			{
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(120f, 32f, -1f);
			}
		}
		// Card IDs above 100000 are checked first and disabled. Otherwise a card placed in a
		// beach-head build is disabled and marked isInBeachHead. Anything else is enabled, with
		// its checkbox shown and no tip.
		if (cd.m_CardID > 100000)
		{
			this.EnabelBackground(false);
			this.checkBox.gameObject.active = false;
			this.checkBox.gameObject.SetActiveRecursively(false);
			this.TipsLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(59);
		}
		else if (beachHeadPro.HasCardInBuild(instID))
		{
			this.isInBeachHead = true;
			this.EnabelBackground(false);
			this.checkBox.gameObject.active = false;
			this.checkBox.gameObject.SetActiveRecursively(false);
			this.TipsLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(85);
		}
		else
		{
			this.EnabelBackground(true);
			this.checkBox.gameObject.active = true;
			this.checkBox.gameObject.SetActiveRecursively(true);
			this.TipsLabel.text = string.Empty;
		}
		this.ShowTransformLevel(cd.m_ZhuanVal);
		if (cd.m_ZhuanVal > 0)
		{
			base.StartCoroutine(this.DoTransformLevelTwinkle());
		}
	}

	/// <summary>
	/// Enabling turns the background collider on and tints the Background child white. Disabling
	/// turns the collider off and tints it half gray. m_IsEnable mirrors the argument for OnClick.
	/// </summary>
	public void EnabelBackground(bool isEnable)
	{
		this.m_IsEnable = isEnable;
		if (isEnable)
		{
			BoxCollider component = this.Background.GetComponent<BoxCollider>();
			if (component)
			{
				component.enabled = true;
			}
			Transform transform = this.Background.transform.Find("Background");
			if (transform)
			{
				UISprite component2 = transform.GetComponent<UISprite>();
				component2.color = new Color(1f, 1f, 1f, 1f);
			}
		}
		else
		{
			BoxCollider component3 = this.Background.GetComponent<BoxCollider>();
			if (component3)
			{
				component3.enabled = false;
			}
			Transform transform2 = this.Background.transform.Find("Background");
			if (transform2)
			{
				UISprite component4 = transform2.GetComponent<UISprite>();
				component4.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}

	/// <summary>
	/// Groups 0 to 4 map to sprite indices 3, 2, 4, 7 and 6 of m_Atlas, and any other group adds no
	/// flag.
	/// </summary>
	private void OnFlagIconShow(int id)
	{
		int index = -1;
		if (id == 0)
		{
			index = 3;
		}
		else if (id == 1)
		{
			index = 2;
		}
		else if (id == 2)
		{
			index = 4;
		}
		else if (id == 3)
		{
			index = 7;
		}
		else if (id == 4)
		{
			index = 6;
		}
		if (index != -1)
		{
			UISprite uISprite = NGUITools.AddSprite(this.FlagSlot, this.m_Atlas, this.m_Atlas.spriteList[index].name);
			uISprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Zero adds nothing. 5 adds one sprite named max, and 1 to 4 add an add sprite at x 0 and a
	/// number sprite at x 20. Any other non-zero value uses index 0 for the number.
	/// </summary>
	private void ShowTransformLevel(int zhuanVal)
	{
		if (zhuanVal == 0)
		{
			return;
		}
		int index = 0;
		switch (zhuanVal)
		{
		case 1:
			index = 7;
			break;
		case 2:
			index = 12;
			break;
		case 3:
			index = 11;
			break;
		case 4:
			index = 9;
			break;
		case 5:
			index = 8;
			break;
		}
		if (zhuanVal == 5)
		{
			UISprite uISprite = NGUITools.AddSprite(this.TransformSlot, this.m_MainPageAtlas, this.m_MainPageAtlas.spriteList[index].name);
			if (uISprite)
			{
				uISprite.name = "max";
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			UISprite uISprite = NGUITools.AddSprite(this.TransformSlot, this.m_MainPageAtlas, this.m_MainPageAtlas.spriteList[10].name);
			if (uISprite)
			{
				uISprite.name = "add";
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			uISprite = NGUITools.AddSprite(this.TransformSlot, this.m_MainPageAtlas, this.m_MainPageAtlas.spriteList[index].name);
			if (uISprite)
			{
				uISprite.name = "number";
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(20f, 0f, 0f);
			}
		}
	}

	/// <summary>
	/// After 2 seconds, every UISprite under TransformSlot fades to alpha 0 and back to 1 at one
	/// unit per second. It pauses 0.5 seconds at full alpha and repeats with no end.
	/// </summary>
	private IEnumerator DoTransformLevelTwinkle()
	{
		yield return new WaitForSeconds(2f);
		float alpha = 1f;
		bool bFlag = true;
		while (true)
		{
			if (bFlag)
			{
				alpha -= Time.deltaTime;
			}
			else
			{
				alpha += Time.deltaTime;
			}
			int count = this.TransformSlot.transform.GetChildCount();
			for (int i = 0; i < count; i++)
			{
				UISprite sp = this.TransformSlot.transform.GetChild(i).GetComponent<UISprite>();
				if (sp)
				{
					sp.alpha = alpha;
				}
			}
			if (bFlag)
			{
				if (alpha <= 0f)
				{
					bFlag = false;
				}
			}
			else if (alpha >= 1f)
			{
				bFlag = true;
				yield return new WaitForSeconds(0.5f);
			}
			yield return 0;
		}
	}

	public void OnClick()
	{
		if (this.type == CardBagUI.BagType.BT_SandBox)
		{
			if (!this.m_IsEnable)
			{
				return;
			}
			Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
			PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
			// num starts as the leader slot key and ends as the leader key sent to the server.
			int num = mainPro.m_SandboxInfo.leader;
			bool flag = true;
			Dictionary<int, long> dictionary = new Dictionary<int, long>();
			// When HasCard is true and the leader slot already holds this instance, nothing is
			// sent and the bag closes. Otherwise the slots are copied unchanged, and the leader
			// moves to whichever slot holds the instance, e.g. slots {0:11, 1:22}, leader 0 and a
			// click on 22 send leader 1. When HasCard is false, the leader slot's value is
			// replaced, e.g. a click on 44 sends {0:44, 1:22} with leader 0.
			if (mainPro.HasCard(this.m_InstID))
			{
				if (mainPro.m_SandboxInfo.slots[num] == this.m_InstID)
				{
					flag = false;
				}
				else
				{
					foreach (KeyValuePair<int, long> current in mainPro.m_SandboxInfo.slots)
					{
						if (current.Value == (long)this.m_InstID)
						{
							num = current.Key;
						}
						dictionary.Add(current.Key, current.Value);
					}
				}
			}
			else
			{
				foreach (KeyValuePair<int, long> current2 in mainPro.m_SandboxInfo.slots)
				{
					if (current2.Key == num)
					{
						dictionary.Add(num, (long)this.m_InstID);
					}
					else
					{
						dictionary.Add(current2.Key, current2.Value);
					}
				}
			}
			if (flag)
			{
				NetSender.Instance.SendSandboxChangeCmd(dictionary, num, mainPro.m_SandboxInfo.friend, false);
				Globals.Instance.GUIListener.mainPageUI.isSelectLeader = true;
			}
			else
			{
				UnityEngine.Object.Destroy(Globals.Instance.GUIListener.cardBagUI.gameObject);
				Globals.Instance.GUIListener.OnMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
			}
		}
		else if (this.type == CardBagUI.BagType.BT_SelectMember)
		{
			// The leader row and disabled rows ignore selection clicks.
			if (this.isLeader || !this.m_IsEnable)
			{
				return;
			}
			if (this.checkBox.isChecked)
			{
				// The checkbox and isSelect change only when RefreshInfo returns true, so the bag
				// decides whether the toggle happens.
				if (Globals.Instance.GUIListener.cardBagUI.RefreshInfo(-1, -this.m_LeaderShip, this.m_InstID))
				{
					this.checkBox.isChecked = false;
					this.isSelect = false;
				}
			}
			else if (Globals.Instance.GUIListener.cardBagUI.RefreshInfo(1, this.m_LeaderShip, this.m_InstID))
			{
				this.checkBox.isChecked = true;
				this.isSelect = true;
			}
		}
		// Runs after either branch, but not after an early return above.
		if (this.m_OnNewGuideClick != null)
		{
			this.m_OnNewGuideClick();
		}
	}
}
