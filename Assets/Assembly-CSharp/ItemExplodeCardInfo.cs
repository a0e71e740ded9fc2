// The game's own ItemExplodeCardInfo (missing from the first commit): one card of the explode list in CardBagUI.
// Exploding a card yields star-many fragments, item 1000..1003 by star (as the server stand-in does).
using UnityEngine;

public class ItemExplodeCardInfo : MonoBehaviour
{
	public delegate void OnCardSelect(int instID, bool bAdd, int itemID, int num);

	public UILabel NameLabel;

	public UILabel LevelLabel;

	public UILabel ItemLabel;

	public UILabel TipsLabel;

	public GameObject IconSlot;

	public UICheckbox checkBox;

	public OnCardSelect m_OnCardSelect;

	private int m_CardInstID = -1;

	private int m_ItemID;

	private int m_ItemNum;

	private bool m_IsEnable = true;

	// state: 0 in the team, 1 in a beach-head building, else free
	public void SetData(CardData cd, int level, int instID, int state, bool bSelect)
	{
		m_CardInstID = instID;
		// Fragment item follows the star level, capped at 4: 2 stars give item 1001, 4 or more
		// stars give 1003. The count equals the uncapped star level, so 6 stars give 6 of item
		// 1003.
		m_ItemID = 1000 + Mathf.Min(cd.m_StarLevel, 4) - 1;
		m_ItemNum = cd.m_StarLevel;
		NameLabel.text = cd.m_CardName;
		LevelLabel.text = level.ToString();
		ItemData itemData = Globals.Instance.ItemManager.GetItemData(m_ItemID);
		ItemLabel.text = (itemData != null ? itemData.m_itemName : string.Empty) + " x" + m_ItemNum;
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		// With no icon returned, the slot is left as it is.
		if (headIcon != null)
		{
			headIcon.transform.parent = IconSlot.transform;
			headIcon.transform.localPosition = Vector3.zero;
		}
		// Only free cards can be picked. Cards in the team or in a building get a hidden,
		// unchecked box and a red tip.
		m_IsEnable = state != 0 && state != 1;
		checkBox.gameObject.SetActiveRecursively(m_IsEnable);
		checkBox.isChecked = m_IsEnable && bSelect;
		TipsLabel.text = state == 0 ? "[ff0000]" + Globals.Instance.LangManager.GetString(60)
			: state == 1 ? "[ff0000]" + Globals.Instance.LangManager.GetString(85) : string.Empty;
	}

	public void OnClick()
	{
		// Locked cards never reach the callback, so the selection can only ever hold free cards.
		if (!m_IsEnable)
		{
			return;
		}
		checkBox.isChecked = !checkBox.isChecked;
		if (m_OnCardSelect != null)
		{
			// bAdd is the checkbox state after the toggle. The item and count let the listener add
			// or remove this card's fragments.
			m_OnCardSelect(m_CardInstID, checkBox.isChecked, m_ItemID, m_ItemNum);
		}
	}
}
