/*
 * Panel that shows one item fragment. SetData fills the labels from the item data and spawns its
 * icon, named "item", under m_CrackIconTrans. The return button destroys that child by the same
 * name and hides the panel 0.1 s later. Spawning and closing rely on this shared name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 道具碎片信息数据结构
/// </summary>
public class ItemCrackInfo
{
	/// <summary>
	/// 道具基本信息.
	/// </summary>
	public ItemData m_ItemData = null;
	
	/// <summary>
	/// 碎片信息的名称
	/// </summary>
	public string m_CrackName = null;

	/// <summary>
	/// 碎片信息描述
	/// </summary>
	public string m_CrackDesc = null;
}

/// <summary>
/// 显示单件道具的碎片信息
/// </summary>
public class ItemCrackInfoUI : MonoBehaviour
{
	/// <summary>
	/// 碎片信息的图片
	/// </summary>
	public UnityEngine.Transform m_CrackIconTrans;

	/// <summary>
	/// 碎片信息的名称.
	/// </summary>
	public UILabel m_CrackName = null;

	/// <summary>
	/// 碎片信息描述
	/// </summary>
	public UILabel m_CrackDesc = null;

	/// <summary>
	/// 设置碎片信息
	/// </summary>
	public void SetData(ItemCrackInfo data)
	{
		// Both labels come from m_ItemData; the m_CrackName and m_CrackDesc fields of
		// ItemCrackInfo are not read here.
		m_CrackName.text = data.m_ItemData.m_itemName;
		m_CrackDesc.text = data.m_ItemData.m_itemDesc;

		spawnCrackIcon(data.m_ItemData);
	}

	// 根据数据创建碎片图片
	void spawnCrackIcon(ItemData data)
	{
		GameObject itemObject = Globals.Instance.IconManager.GetItemIcon(data.m_ItemIcon);
		if (itemObject)
		{
			itemObject.name = "item";
			itemObject.transform.parent = m_CrackIconTrans;
			itemObject.transform.localPosition = Vector3.zero;
			UISprite sprite = itemObject.GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.MakePixelPerfect();
			}
		}
	}

	//	关闭窗口
	public void OnReturnBtnClick()
	{
		// Removing the icon by its "item" name keeps the next SetData from stacking a second icon
		// in the slot.
		Transform obj = m_CrackIconTrans.FindChild("item");
		Destroy(obj.gameObject);
		StartCoroutine(CloseWnd());
	}

	IEnumerator CloseWnd()
	{
		yield return new WaitForSeconds(0.1f);
		gameObject.SetActiveRecursively(false);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
