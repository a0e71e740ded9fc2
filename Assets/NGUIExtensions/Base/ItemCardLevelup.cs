/*
 * Fills one entry of a card selection list for either the upgrade flow or the transform flow, and
 * routes clicks on it. SetData works out life and attack from the level. From the card ID, the
 * level cap and the transform target it picks a tip text, decides whether the entry can be
 * clicked, records the max-level and max-transform flags and the click-time baseline, and starts
 * the blinking transform badge. OnClick reads those flags and the stored instance ID to open a
 * tip, the level-up screen or the transform screen, so SetData must run before any click is
 * handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemCardLevelup : MonoBehaviour
{
	public UILabel LevelLabel;
	public UILabel NameLabel;
	public UILabel LifeLabel;
	public UILabel AttackLabel;
	public UILabel TipLabel;

	public GameObject IconSlot;
	public GameObject TransformSlot;

	public UIImageButton Background;

	public UIAtlas m_MainPageAtlas;

	public delegate void OnNewGuideClick();
	public OnNewGuideClick m_OnNewGuideClick = null;

	/// <summary>
	/// Instance ID of the shown card, -1 until SetData runs. It is handed to the screens OnClick
	/// opens and to GetCardNum in IsMatEnough.
	/// </summary>
	private int m_InstID = -1;
	private SelectCardLevelupUI.SelectCardFromType m_type;
	/// <summary>
	/// Gates OnClick. It is written only through DisableBackground, so the entry ignores clicks
	/// until SetData has chosen its state.
	/// </summary>
	private bool m_IsEnable = false;
	/// <summary>
	/// Set only to true, by SetData, when the card sits at max level and still has a transform
	/// target. OnClick then offers a jump to the transform screen.
	/// </summary>
	private bool m_bMaxLevel = false;
	/// <summary>
	/// Set only to true, by SetData, when the card has no transform target (-1). In both flows
	/// OnClick then shows the max-transform tip.
	/// </summary>
	private bool m_bMaxTransform = false;
	/// <summary>
	/// Main player's clock in milliseconds, captured at the end of SetData. OnClick drops clicks
	/// that come less than 1000 ms after it.
	/// </summary>
	private double initTime;

	void Start()
	{

	}

	void Update()
	{
	
	}

	/// <summary>
	/// Sets the labels, tip, clickability, icon, transform badge and click baseline for one card.
	/// type picks which rule set builds the tip. bNewGuide skips adding the collider and
	/// CardHeadInfo to the icon.
	/// </summary>
	public void SetData(int level, CardData cd, int instID, SelectCardLevelupUI.SelectCardFromType type, bool bNewGuide = false)
	{
		m_type = type;
		m_InstID = instID;

		LangManager lm = Globals.Instance.LangManager;

		LevelLabel.text = level.ToString();
		NameLabel.text = cd.m_CardName;
		// Stats grow linearly with level. For example, base life 100, life factor 12 and level 5
		// show 100 + 5 * 12 = 160.
		LifeLabel.text = (cd.m_BaseLife + (level * cd.m_LifeFactor)).ToString();
		AttackLabel.text = (cd.m_BaseAttack + level * cd.m_AttackFactor).ToString();

		if (type == SelectCardLevelupUI.SelectCardFromType.CardUpgrade)
		{
            // Cards with an ID above 100000 are greyed out and made unclickable, with a red tip.
            if (cd.m_CardID > 100000)
            {
                DisableBackground(false);
                TipLabel.text = "[ff0000]" + lm.GetString(61);
            }
            else
            {
                DisableBackground(true);
                // Below max level the card can be upgraded. At max level, a card with no transform
                // target (-1) is fully transformed; a card with a target sets m_bMaxLevel instead.
                if (level < cd.m_MaxLevel)
                {
                    TipLabel.text = "[00ff00]" + lm.GetString(64);
                }
                else
                {
                    if (cd.m_ZhuanTargetID == -1)
                    {
                        TipLabel.text = "[fff900]" + lm.GetString(56);
                        m_bMaxTransform = true;
                    }
                    else
                    {
                        m_bMaxLevel = true;
                        TipLabel.text = "[ff0000]" + lm.GetString(55);
                    }
                }
            }
		}
		else if (type == SelectCardLevelupUI.SelectCardFromType.CardZhuan)
		{
            if (cd.m_CardID > 100000)
            {
                DisableBackground(false);
                TipLabel.text = "[ff0000]" + lm.GetString(62);
            }
            else
            {
                DisableBackground(true);
                // The transform flow checks the target first, so a card with no target counts as
                // fully transformed at any level. Otherwise the level must reach the cap, or the
                // tip shows current/max. At the cap, IsMatEnough only picks a green or red tip;
                // the entry stays clickable either way.
                if (cd.m_ZhuanTargetID == -1)
                {
                    TipLabel.text = "[fff900]" + lm.GetString(56);
                    m_bMaxTransform = true;
                }
                else
                {
                    if (level < cd.m_MaxLevel)
                    {
                        TipLabel.text = "[ff0000]" + lm.GetString(63) + "\n" + level + "[-]/[ffffff]" + cd.m_MaxLevel;
                    }
                    else
                    {
                        if (IsMatEnough(cd))
                        {
                            TipLabel.text = "[00ff00]" + lm.GetString(14);
                        }
                        else
                        {
                            TipLabel.text = "[ff0000]" + lm.GetString(15);
                        }
                    }
                }
            }
		}

		// The icon is centred under IconSlot. Unless bNewGuide is set, it gets a unit box collider
		// and a CardHeadInfo holding the card ID and level; an existing CardHeadInfo is reused.
		GameObject cardIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if (cardIcon)
		{
			cardIcon.transform.parent = IconSlot.transform;
			cardIcon.transform.localPosition = new Vector3(0, 0, 0);
			UISprite sprite = cardIcon.GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.MakePixelPerfect();
			}
            if (!bNewGuide)
            {
                BoxCollider boxCollider = cardIcon.AddComponent<BoxCollider>();
                if (boxCollider)
                {
                    boxCollider.size = new Vector3(1, 1, 1);
                }
                CardHeadInfo chInfo = cardIcon.GetComponent<CardHeadInfo>();
                if (chInfo == null)
                {
                    chInfo = cardIcon.AddComponent<CardHeadInfo>();
                }
                chInfo.m_CardID = cd.m_CardID;
                chInfo.m_Level = level;
            }
		}

		// The blink coroutine starts even when zhuanVal is 0 and no badge sprites were added; its
		// loop then simply finds no children to fade.
		ShowTransformLevel(cd.m_ZhuanVal);
		StartCoroutine(DoTransformLevelTwinkle());

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		initTime = pm.CurTimeMillisecond;
	}

	/// <summary>
	/// With true, sets m_IsEnable, turns the Background collider on and gives the "Background"
	/// child sprite full colour. With false, clears m_IsEnable, turns the collider off and tints
	/// the sprite half grey.
	/// </summary>
	public void DisableBackground(bool bEnable)
	{
		m_IsEnable = bEnable;
		if (bEnable)
		{
			BoxCollider bc = Background.GetComponent<BoxCollider>();
			if (bc) bc.enabled = true;
			Transform sprBack = Background.transform.Find("Background");
			if (sprBack)
			{
				UISprite spr = sprBack.GetComponent<UISprite>();
				spr.color = new Color(1f, 1f, 1f, 1f);
			}
		}
		else
		{
			BoxCollider bc = Background.GetComponent<BoxCollider>();
			if (bc) bc.enabled = false;
			Transform sprBack = Background.transform.Find("Background");
			if (sprBack)
			{
				UISprite spr = sprBack.GetComponent<UISprite>();
				spr.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}
	}
	
	/// <summary>
	/// Returns true only when every requirement is met, stopping at the first shortfall.
	/// m_NeedCards is checked when it is non-empty, otherwise m_NeedItems; with both empty the
	/// result is true. For the card's own ID the owned count must exceed the requirement (needing 2
	/// means owning 3), while other cards and items need at least the required count.
	/// </summary>
	bool	IsMatEnough(CardData cd)
	{
		bool	flag = true;

        Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyCard pc = player.m_property.m_CardPro;
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		if (cd.m_NeedCards.Count > 0)
		{
			int num1;
			foreach (KeyValuePair<int, int> pair in cd.m_NeedCards)
			{
				int num0 = pc.GetCardNum(pair.Key, m_InstID, out num1);
				if (pair.Key == cd.m_CardID)
				{
					// target card
					if (num0 <= pair.Value)
					{
						flag = false;
						break;
					}
				}
				else
				{
					// material card
					if (num0 < pair.Value)
					{
						flag = false;
						break;
					}
				}
			}
		}
		else if (cd.m_NeedItems.Count > 0)
        {
			foreach (KeyValuePair<int, int> pair in cd.m_NeedItems)
			{
				int num0 = pm.GetItemNum(pair.Key);
				if (num0 < pair.Value)
				{
					flag = false;
					break;
				}
			}
		}

		return flag;
	}

	/// <summary>
	/// Checks run in order: the enabled gate, then the guide callback (which replaces normal
	/// handling), then the one-second guard, then the branch by flow type.
	/// </summary>
	public void OnClick()
	{
		if (!m_IsEnable) return;

		if (m_OnNewGuideClick != null)
		{
			m_OnNewGuideClick();
			return;
		}

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		// For example, with initTime 50000 a click at 50600 ms is ignored and a click at 51000 ms
		// goes through.
		if ((pm.CurTimeMillisecond - initTime) < 1000)
		{
			return;
		}

		if (m_type == SelectCardLevelupUI.SelectCardFromType.CardUpgrade)
		{
			if (m_bMaxTransform)
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardMaxTransform);
			}
			else if (m_bMaxLevel)
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardMaxLevelToTransform);
				// Confirming the tip opens the transform screen for the same instance and sets
				// GUIListener.isFromLevelup2Transfrom.
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
				{
					Globals.Instance.GUIListener.OnCardZhuanUIShow(m_InstID);
					Globals.Instance.GUIListener.isFromLevelup2Transfrom = true;
				};
			}
			else
			{
				Globals.Instance.GUIListener.OnCardLevelupUIShow(m_InstID);
			}
		}
		else if (m_type == SelectCardLevelupUI.SelectCardFromType.CardZhuan)
		{
			if (m_bMaxTransform)
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardMaxTransform);
			}
			else
			{
				Globals.Instance.GUIListener.OnCardZhuanUIShow(m_InstID);
			}
		}
	}


	/// <summary>
	/// 0 adds nothing. Values 1 to 4 add an "add" sprite from atlas entry 10 at the origin, plus a
	/// "number" sprite 20 units to its right. 5 adds one "max" sprite. Any other value keeps
	/// spriteIdx 0 and takes the two-sprite path.
	/// </summary>
	private void ShowTransformLevel(int zhuanVal)
	{
		if (zhuanVal == 0)
		{
			return;
		}

		int spriteIdx = 0;
		switch (zhuanVal)
		{
		case 1:spriteIdx = 7;break;
		case 2:spriteIdx = 12;break;
		case 3:spriteIdx = 11;break;
		case 4:spriteIdx = 9;break;
		case 5:spriteIdx = 8;break;
		}

		if(zhuanVal==5)
		{
			UISprite spr1 = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[spriteIdx].name);
			if(spr1)
			{
				spr1.name="max";
				spr1.MakePixelPerfect();
				spr1.transform.localPosition = new Vector3(0, 0, 0);
			}
		}
		else
		{
			UISprite spr1 = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[10].name);
			if(spr1)
			{
				spr1.name="add";
				spr1.MakePixelPerfect();
				spr1.transform.localPosition = new Vector3(0, 0, 0);
			}

			spr1 = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[spriteIdx].name);
			if(spr1)
			{
				spr1.name="number";
				spr1.MakePixelPerfect();
				spr1.transform.localPosition = new Vector3(20, 0, 0);
			}
		}
	}

	/// <summary>
	/// After 2 s, fades every UISprite under TransformSlot down to 0 at one alpha unit per second,
	/// back up to 1, then holds for 0.5 s, and repeats until the coroutine stops. Alpha is checked
	/// after it is applied, so it can overshoot slightly past 0 or 1 for one frame.
	/// </summary>
	IEnumerator DoTransformLevelTwinkle()
	{
		yield return new WaitForSeconds(2.0f);
		float alpha = 1f;
		bool bFlag = true;
		while (true)
		{
			if (bFlag)
				alpha -= Time.deltaTime;
			else
				alpha += Time.deltaTime;

            int count = TransformSlot.transform.GetChildCount();
			for (int i = 0; i < count; ++i)
			{
				UISprite sp = TransformSlot.transform.GetChild(i).GetComponent<UISprite>();
				if (sp)
					sp.alpha = alpha;
			}

			if (!bFlag)
			{
				if (alpha >= 1f)
				{
					bFlag = true;
					yield return new WaitForSeconds(0.5f);
				}
			}
			else if (alpha <= 0f)
			{
				bFlag = false;
			}
			yield return 0;
		}
	}
}
