/*
 * Builds one row of a card-selling list. SetData shows the card's name, life, attack, price and
 * level, each derived from base values plus a per-level factor. It places a draggable, clickable
 * head icon, draws a group flag and a transform-level badge, and uses state to decide whether the
 * row can be picked. OnClick toggles the checkbox and reports the instance id, the new state and
 * the row's price through m_OnCardSelect, so the listener can sum the sale total. The badge fades
 * out and in through DoTransformLevelTwinkle, as in the sacrifice list rows.
 */
using System.Collections;
using UnityEngine;

public class ItemSellCardInfo : MonoBehaviour
{
	/// <summary>
	/// bAdd is true when the row becomes checked and false when it is unchecked.
	/// </summary>
	public delegate void OnCardSelect(int instID, bool bAdd, int price);

	public UILabel NameLabel;

	public UILabel LifeLabel;

	public UILabel PowerLabel;

	public UILabel PriceLabel;

	public UILabel LevelLabel;

	public UILabel TipsLabel;

	public GameObject FlagSlot;

	public GameObject IconSlot;

	public GameObject TransformSlot;

	public UIImageButton Background;

	public UICheckbox checkBox;

	public UIAtlas m_Atlas;

	public UIAtlas m_MainPageAtlas;

	/// <summary>
	/// Instance id and price are both stored at the end of SetData for use by OnClick.
	/// </summary>
	private int m_CardInstID = -1;

	private int m_CardPrice;

	/// <summary>
	/// Starts true and is set by EnabelBackground; OnClick does nothing while it is false.
	/// </summary>
	private bool m_IsEnable = true;

	public OnCardSelect m_OnCardSelect;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(CardData cd, int level, int instID, int state, bool bSelect)
	{
		NameLabel.text = cd.m_CardName;
		// Stats grow linearly with level. For example, a base life of 100, a factor of 10 and
		// level 5 give 150; attack and price follow the same pattern.
		LifeLabel.text = (cd.m_BaseLife + level * cd.m_LifeFactor).ToString();
		PowerLabel.text = (cd.m_BaseAttack + level * cd.m_AttackFactor).ToString();
		int num = cd.m_BasePrice + level * cd.m_PriceFactor;
		PriceLabel.text = num.ToString();
		LevelLabel.text = level.ToString();
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if (headIcon != null)
		{
			headIcon.transform.parent = IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
			UISprite component = headIcon.GetComponent<UISprite>();
			if (component != null)
			{
				component.MakePixelPerfect();
			}
			// Every head icon gets a 1x1x1 collider, so it can receive clicks, and a
			// UIDragPanelContents, so drags on the icon still scroll the surrounding NGUI panel.
			BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
			if ((bool)boxCollider)
			{
				boxCollider.size = new Vector3(1f, 1f, 1f);
			}
			headIcon.AddComponent<UIDragPanelContents>();
			CardHeadInfo cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
			if (cardHeadInfo != null)
			{
				// CardHeadInfo is filled with the card id and level, and its head icon name is
				// left empty.
				cardHeadInfo.m_HeadIcon = string.Empty;
				cardHeadInfo.m_CardID = cd.m_CardID;
				cardHeadInfo.m_Level = level;
			}
		}
		// State 0 and state 1 both lock the row, each with a different red tip text. Any other
		// state makes the row selectable and applies bSelect to the checkbox.
		if (state == 0)
		{
			checkBox.gameObject.active = false;
			checkBox.gameObject.SetActiveRecursively(state: false);
			EnabelBackground(isEnable: false);
			TipsLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(60);
		}
		else if (state == 1)
		{
			checkBox.gameObject.active = false;
			checkBox.gameObject.SetActiveRecursively(state: false);
			EnabelBackground(isEnable: false);
			TipsLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(85);
		}
		else
		{
			checkBox.gameObject.active = true;
			checkBox.gameObject.SetActiveRecursively(state: true);
			EnabelBackground(isEnable: true);
			TipsLabel.text = string.Empty;
			if (!bSelect)
			{
				checkBox.isChecked = false;
			}
			else
			{
				checkBox.isChecked = true;
			}
		}
		OnFlagIconShow(cd.m_GroupID);
		ShowTransformLevel(cd.m_ZhuanVal);
		if (cd.m_ZhuanVal > 0)
		{
			StartCoroutine(DoTransformLevelTwinkle());
		}
		m_CardInstID = instID;
		m_CardPrice = num;
	}

	private void EnabelBackground(bool isEnable)
	{
		// Set first, so OnClick sees the new state even if the Background lookups below find
		// nothing.
		m_IsEnable = isEnable;
		if (isEnable)
		{
			BoxCollider component = Background.GetComponent<BoxCollider>();
			if ((bool)component)
			{
				component.enabled = true;
			}
			Transform transform = Background.transform.Find("Background");
			if ((bool)transform)
			{
				UISprite component2 = transform.GetComponent<UISprite>();
				component2.color = new Color(1f, 1f, 1f, 1f);
			}
			return;
		}
		BoxCollider component3 = Background.GetComponent<BoxCollider>();
		if ((bool)component3)
		{
			component3.enabled = false;
		}
		// Locked rows tint the child named "Background" to half brightness; selectable rows
		// restore it to white.
		Transform transform2 = Background.transform.Find("Background");
		if ((bool)transform2)
		{
			UISprite component4 = transform2.GetComponent<UISprite>();
			component4.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	private void OnFlagIconShow(int id)
	{
		// Maps group ids 0 to 4 to sprite indices in m_Atlas. Any other id keeps -1, and no flag
		// is drawn.
		int num = -1;
		if (id == 0)
		{
			num = 3;
		}
		else if (id == 1)
		{
			num = 2;
		}
		else if (id == 2)
		{
			num = 4;
		}
		else if (id == 3)
		{
			num = 7;
		}
		else if (id == 4)
		{
			num = 6;
		}
		if (num != -1)
		{
			UISprite uISprite = NGUITools.AddSprite(FlagSlot, m_Atlas, m_Atlas.spriteList[num].name);
			uISprite.MakePixelPerfect();
		}
	}

	private void ShowTransformLevel(int zhuanVal)
	{
		// Zero means no transform level, so no badge is drawn.
		if (zhuanVal == 0)
		{
			return;
		}
		int num = 0;
		switch (zhuanVal)
		{
		case 1:
			num = 7;
			break;
		case 2:
			num = 12;
			break;
		case 3:
			num = 11;
			break;
		case 4:
			num = 9;
			break;
		case 5:
			num = 8;
			break;
		}
		// Level 5 draws a single "max" sprite. Other levels draw an "add" sprite from index 10
		// with the number sprite 20 units to its right; a value outside 1 to 5 keeps index 0.
		if (zhuanVal == 5)
		{
			UISprite uISprite = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[num].name);
			if ((bool)uISprite)
			{
				uISprite.name = "max";
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			return;
		}
		UISprite uISprite2 = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[10].name);
		if ((bool)uISprite2)
		{
			uISprite2.name = "add";
			uISprite2.MakePixelPerfect();
			uISprite2.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		uISprite2 = NGUITools.AddSprite(TransformSlot, m_MainPageAtlas, m_MainPageAtlas.spriteList[num].name);
		if ((bool)uISprite2)
		{
			uISprite2.name = "number";
			uISprite2.MakePixelPerfect();
			uISprite2.transform.localPosition = new Vector3(20f, 0f, 0f);
		}
	}

	private IEnumerator DoTransformLevelTwinkle()
	{
		// After 2 s, alpha on every sprite under TransformSlot falls from 1 to 0 at one unit per
		// second. It then climbs back to 1, holds for 0.5 s and repeats for as long as the
		// coroutine runs.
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
			int count = TransformSlot.transform.GetChildCount();
			for (int i = 0; i < count; i++)
			{
				UISprite component = TransformSlot.transform.GetChild(i).GetComponent<UISprite>();
				if ((bool)component)
				{
					component.alpha = alpha;
				}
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

	public void OnClick()
	{
		Utility.DebugLog("1", this);
		if (!m_IsEnable)
		{
			return;
		}
		// Flips the checkbox and reports the new state with the price. The delegate call is
		// skipped if no listener is set.
		if (checkBox.isChecked)
		{
			checkBox.isChecked = false;
			if (m_OnCardSelect != null)
			{
				m_OnCardSelect(m_CardInstID, bAdd: false, m_CardPrice);
			}
			Utility.DebugLog("2", this);
		}
		else
		{
			checkBox.isChecked = true;
			if (m_OnCardSelect != null)
			{
				m_OnCardSelect(m_CardInstID, bAdd: true, m_CardPrice);
			}
			Utility.DebugLog("3", this);
		}
	}
}
