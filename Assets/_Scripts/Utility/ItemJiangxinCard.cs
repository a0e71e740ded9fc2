/*
 * Fills one card row from a CardData and a level. The labels show the name, the level and the
 * stats scaled by level. A flag sprite is picked from the group ID, the head icon is parented into
 * IconSlot, star slots are shown and filled, and a transform-level badge is built under
 * TransformSlot. Every call adds new child objects rather than replacing earlier ones. A positive
 * m_ZhuanVal also starts a coroutine that keeps fading that badge in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemJiangxinCard : MonoBehaviour
{
	public UILabel NameLabel;

	public UILabel LevelLabel;

	public UILabel AttackLabel;

	public UILabel LifeLabel;

	public GameObject FlagSlot;

	public GameObject IconSlot;

	public GameObject TransformSlot;

	public GameObject[] starSlots;

	public UIAtlas m_Atlas;

	public UIAtlas m_Atlas1;

	public UIAtlas m_MainPageAtlas;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitData(CardData cd, int level)
	{
		this.NameLabel.text = cd.m_CardName;
		this.LevelLabel.text = level.ToString();
		// Stats grow linearly with level, e.g. base 100, factor 5 and level 10 give 150.
		this.AttackLabel.text = (cd.m_BaseAttack + level * cd.m_AttackFactor).ToString();
		this.LifeLabel.text = (cd.m_BaseLife + level * cd.m_LifeFactor).ToString();
		int groupID = cd.m_GroupID;
		// -1 means no flag. Groups 0 to 4 map to sprite indices 3, 2, 4, 7 and 6 of m_Atlas1, and
		// any other group leaves the flag slot empty.
		int num = -1;
		if (groupID == 0)
		{
			num = 3;
		}
		else if (groupID == 1)
		{
			num = 2;
		}
		else if (groupID == 2)
		{
			num = 4;
		}
		else if (groupID == 3)
		{
			num = 7;
		}
		else if (groupID == 4)
		{
			num = 6;
		}
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if (headIcon)
		{
			headIcon.transform.parent = this.IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, -0.5f);
			// The collider and UIDragPanelContents make the icon take input and pass drags on to
			// its panel. CardHeadInfo gets the card ID and this row's level, not the card's star
			// level.
			BoxCollider component = headIcon.AddComponent<BoxCollider>();
			if (component)
			{
				component.size = new Vector3(560f, 100f, 2f);
				component.center = new Vector3(200f, 0f, 0f);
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
		if (num != -1)
		{
			UISprite uISprite = NGUITools.AddSprite(this.FlagSlot, this.m_Atlas1, this.m_Atlas1.spriteList[num].name);
			if (uISprite)
			{
				uISprite.MakePixelPerfect();
			}
		}
		int starLevel = cd.m_StarLevel;
		int maxStarLevel = cd.m_MaxStarLevel;
		// Seven slots are always walked, so starSlots needs at least seven entries. For example,
		// star level 3 and max 5 shows slots 0-4, fills 0-2 with sprite 3 and hides 5-6.
		for (int i = 0; i < 7; i++)
		{
			if (i < maxStarLevel)
			{
				this.starSlots[i].SetActiveRecursively(true);
				if (i < starLevel)
				{
					UISprite uISprite2 = NGUITools.AddSprite(this.starSlots[i], this.m_Atlas, this.m_Atlas.spriteList[3].name);
					if (uISprite2)
					{
						uISprite2.MakePixelPerfect();
					}
				}
			}
			else
			{
				this.starSlots[i].SetActiveRecursively(false);
			}
		}
		this.ShowTransformLevel(cd.m_ZhuanVal);
		if (cd.m_ZhuanVal > 0)
		{
			base.StartCoroutine(this.DoTransformLevelTwinkle());
		}
	}

	/// <summary>
	/// Zero adds nothing. Level 5 adds one sprite named max, and levels 1 to 4 add an add sprite at
	/// x 0 plus a number sprite at x 20. Any other non-zero value keeps index 0 and takes the
	/// add-plus-number path.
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
	/// After a 2-second wait, every UISprite child of TransformSlot fades from alpha 1 down at one
	/// unit per second to 0 or below, then back up to 1 or above. It then pauses 0.5 seconds and
	/// repeats. The loop has no exit, so it lasts as long as Unity keeps running the coroutine.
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
				// Alpha can pass 0 by up to one frame's delta before the direction flips, e.g.
				// 0.02 minus 0.033 gives -0.013.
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
}
