/*
 * Builds one selectable row in a list of cards offered for sacrifice. SetData fills the labels,
 * places the card's head icon, works out the experience the card gives and the cost of using it,
 * and decides whether the row can be picked. Rows in a sandbox or beachhead, or flagged as the
 * player's own, get their checkbox hidden and their background greyed through DisableBackground.
 * OnClick then toggles the checkbox and reports the instance id, the new state, the experience and
 * the cost through m_FoodCardSelectUpdate. Cards with a transform level show a badge in
 * TransformSlot that DoTransformLevelTwinkle keeps fading out and in.
 */
using System.Collections;
using UnityEngine;

public class ItemSelectScarifice : MonoBehaviour
{
	/// <summary>
	/// Called with bAdd true when the row becomes checked and false when it is unchecked, so the
	/// listener can keep running totals of exp and cost.
	/// </summary>
	public delegate void FoodCardSelectUpdate(int instid, bool bAdd, int exp, int cost);

	public UILabel LevelLabel;

	public UILabel NameLabel;

	public UILabel ExpLabel;

	public UILabel TipLabel;

	public UILabel ExpStrLabel;

	public UICheckbox SelectCheckbox;

	public GameObject IconSlot;

	public GameObject TransformSlot;

	public UIImageButton Background;

	public UIAtlas m_MainPageAtlas;

	public FoodCardSelectUpdate m_FoodCardSelectUpdate;

	/// <summary>
	/// Cached by SetData so OnClick can report the values without working them out again.
	/// </summary>
	private int m_Exp;

	private int m_Cost;

	/// <summary>
	/// Written only by DisableBackground; OnClick ignores clicks while it is false.
	/// </summary>
	private bool m_IsEnable;

	public bool m_IsInSandbox;

	public bool m_ISInBeachHead;

	/// <summary>
	/// Stays -1 until SetData runs.
	/// </summary>
	public int m_InstID = -1;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(CardInfo info, CardData cd, bool bSel, bool bInSandbox, bool bInBeachHead, bool bSelf)
	{
		m_IsInSandbox = bInSandbox;
		m_ISInBeachHead = bInBeachHead;
		LevelLabel.text = info.level.ToString();
		NameLabel.text = cd.m_CardName;
		ExpStrLabel.text = Globals.Instance.LangManager.GetString(26);
		CardExpData cardExpData = Globals.Instance.CardExpManager.GetCardExpData(info.level);
		if (cardExpData != null)
		{
			// A quarter of the total experience for the card's level plus its current experience,
			// truncated toward zero. For example, a total of 1000 and an exp of 200 give 300. If
			// no level row is found, m_Exp keeps its previous value and the label is left
			// unchanged.
			m_Exp = (int)((float)(cardExpData.m_TotalExp + info.exp) * 0.25f);
			ExpLabel.text = m_Exp.ToString();
		}
		int otherData = (int)Globals.Instance.OtherDataManager.GetOtherData(9).m_Value;
		// (1 + star) * star / 2 is the triangular number of the star level. It divides exactly
		// because the product of two consecutive integers is even. For example, star 3 gives 6,
		// and with 100 from other-data entry 9 the cost is 600.
		m_Cost = (1 + cd.m_StarLevel) * cd.m_StarLevel / 2 * otherData;
		m_InstID = info.instId;
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if ((bool)headIcon)
		{
			headIcon.transform.parent = IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
			UISprite component = headIcon.GetComponent<UISprite>();
			if (component != null)
			{
				component.MakePixelPerfect();
			}
			// Only cards with an id below 100000 get a collider and a CardHeadInfo on the head
			// icon.
			if (cd.m_CardID < 100000)
			{
				BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
				if ((bool)boxCollider)
				{
					boxCollider.size = new Vector3(1f, 1f, 1f);
				}
				CardHeadInfo cardHeadInfo = headIcon.GetComponent<CardHeadInfo>();
				if (cardHeadInfo == null)
				{
					cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
				}
				cardHeadInfo.m_CardID = cd.m_CardID;
				cardHeadInfo.m_Level = info.level;
			}
		}
		SelectCheckbox.isChecked = bSel;
		// Checked in order: sandbox or beachhead rows get a red tip, then the player's own card
		// gets no tip, and only the remaining rows are selectable.
		if (bInSandbox || bInBeachHead)
		{
			if (bInSandbox)
			{
				TipLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(60);
			}
			else
			{
				TipLabel.text = "[ff0000]" + Globals.Instance.LangManager.GetString(85);
			}
			SelectCheckbox.gameObject.active = false;
			SelectCheckbox.gameObject.SetActiveRecursively(state: false);
			DisableBackground(bEnable: false);
		}
		else if (bSelf)
		{
			TipLabel.text = string.Empty;
			SelectCheckbox.gameObject.active = false;
			SelectCheckbox.gameObject.SetActiveRecursively(state: false);
			DisableBackground(bEnable: false);
		}
		else
		{
			TipLabel.text = string.Empty;
			SelectCheckbox.gameObject.active = true;
			SelectCheckbox.gameObject.SetActiveRecursively(state: true);
			DisableBackground(bEnable: true);
		}
		ShowTransformLevel(cd.m_ZhuanVal);
		if (cd.m_ZhuanVal > 0)
		{
			StartCoroutine(DoTransformLevelTwinkle());
		}
	}

	public void DisableBackground(bool bEnable)
	{
		// Stored before the early return below, so a sandbox or beachhead row asked to enable is
		// still marked enabled. OnClick's own sandbox check then blocks its clicks.
		m_IsEnable = bEnable;
		if (bEnable)
		{
			// Sandbox and beachhead rows keep whatever collider and tint they already have.
			if (m_IsInSandbox || m_ISInBeachHead)
			{
				return;
			}
			Utility.DebugLogWarning("if( bEnable)", null);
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
		Utility.DebugLogWarning("else", null);
		BoxCollider component3 = Background.GetComponent<BoxCollider>();
		if ((bool)component3)
		{
			component3.enabled = false;
		}
		// Disabled rows tint the child named "Background" to half brightness; enabled rows restore
		// it to white.
		Transform transform2 = Background.transform.Find("Background");
		if ((bool)transform2)
		{
			UISprite component4 = transform2.GetComponent<UISprite>();
			component4.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	private void ShowTransformLevel(int zhuanVal)
	{
		// Zero means no transform level, so the slot is left empty.
		if (zhuanVal == 0)
		{
			return;
		}
		int num = 0;
		// Maps levels 1 to 5 to sprite indices in m_MainPageAtlas. Any other non-zero value keeps
		// index 0.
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
		// Level 5 draws a single sprite named "max". Other levels draw an "add" sprite from index
		// 10, with the number sprite 20 units to its right.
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
		// After a 2 s delay, alpha falls by deltaTime each frame until it reaches 0, which takes
		// about one second. It then rises back to 1, holds for 0.5 s and repeats without end.
		// Alpha can pass 0 or 1 by up to one frame's step before the direction flips.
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
			// The children are read again each frame, so every badge sprite, whether "add",
			// "number" or "max", fades together.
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
		if (!m_IsEnable)
		{
			return;
		}
		if (m_IsInSandbox || m_ISInBeachHead)
		{
			return;
		}
		// The checkbox is flipped here, and the delegate receives bAdd equal to the new checked
		// state.
		if (SelectCheckbox.isChecked)
		{
			SelectCheckbox.isChecked = false;
			m_FoodCardSelectUpdate(m_InstID, bAdd: false, m_Exp, m_Cost);
		}
		else
		{
			SelectCheckbox.isChecked = true;
			m_FoodCardSelectUpdate(m_InstID, bAdd: true, m_Exp, m_Cost);
		}
	}
}
