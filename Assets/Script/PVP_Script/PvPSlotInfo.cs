/*
 * Shows one PvP target in a slot: its name, its level, a status icon, a background that matches
 * the status, and the head icon of the leader card. SetData first strips the icons left by an
 * earlier call, then rebuilds them and stores the target and slot index for OnClick. OnClick
 * passes these to m_OnSlotClick unless the status disabled the slot.
 */
using UnityEngine;

public class PvPSlotInfo : MonoBehaviour {
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UISprite m_NormalBG;
	public UISprite m_GrayBG;
	public UISprite m_GrayMask;
	public UIAtlas PvpAtlas;
	private HegemonyTargetInfo targetInfo;
	private int m_Slot;

	
	public delegate void OnSlotClick(HegemonyTargetInfo info, int slot);
	public OnSlotClick m_OnSlotClick = null;
	private bool m_bEnable = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// DestroyImmediate is used so that a later Find for these names in the same frame cannot
	/// return the old objects.
	/// </summary>
	void ClearSlot() {
		Transform top = transform.Find("Panel-top");
		if (top) {
			Transform icon = top.Find("icon");
			if (icon) {
				DestroyImmediate(icon.gameObject);
			}
			icon = top.Find("gray");
			if (icon) {
				DestroyImmediate(icon.gameObject);
			}
		} 

		Transform bottom = transform.Find("Panel-bottom");
		if (bottom) {
			Transform icon = bottom.Find("headicon");
			if (icon) {
				DestroyImmediate(icon.gameObject);
			}

		}
	}
	public void SetData(HegemonyTargetInfo info, int slot) {

		ClearSlot ();
		NameLabel.text = info.name;
		LevelLabel.text = info.level.ToString ();

		Transform top = transform.Find("Panel-top");
		// Status 1 picks atlas sprite 1, status 2 picks sprite 14, and any other status adds no
		// icon.
		int iconIndex = 0;

		if (info.status == 1) {
			iconIndex = 1;
		} else if (info.status == 2) {
			iconIndex = 14;
		}

		if (iconIndex != 0) {
			UISprite icon = NGUITools.AddSprite(top.gameObject, PvpAtlas, PvpAtlas.spriteList[iconIndex].name);
			if (icon != null) {
				icon.name = "icon";
				icon.MakePixelPerfect();
				icon.depth = 1;
				icon.transform.localPosition = new Vector3(0, 30, 0);
			}
		}

		// Status 1 turns clicks off and shows the gray background with the mask. Status 2 stays
		// clickable and shows the normal background under the mask. Any other status shows only
		// the normal background.
		if (info.status == 1) {
			m_bEnable = false;
			m_NormalBG.gameObject.SetActiveRecursively(false);
			m_GrayBG.gameObject.SetActiveRecursively(true);
			m_GrayMask.gameObject.SetActiveRecursively(true);
		} else if (info.status == 2) {
			m_bEnable = true;
			m_NormalBG.gameObject.SetActiveRecursively(true);
			m_GrayBG.gameObject.SetActiveRecursively(false);
			m_GrayMask.gameObject.SetActiveRecursively(true);
		} else {
			m_bEnable = true;
			m_NormalBG.gameObject.SetActiveRecursively(true);
			m_GrayBG.gameObject.SetActiveRecursively(false);
			m_GrayMask.gameObject.SetActiveRecursively(false);
		}

		Transform bottom = transform.Find("Panel-bottom");
		int leaderid = info.sandboxInfo.leader;
		// Only the first slot whose slotId equals the leader id is used; if none matches, or its
		// card data is missing, no head icon is added.
		foreach (TargetSandboxSlotInfo i in info.sandboxInfo.sandboxInfo) {
			if (i.slotId == leaderid) {
				int cardid = i.cardID;
				CardData card = Globals.Instance.CardManager.GetCardData(cardid);
				if (card != null) {
					GameObject icon = Globals.Instance.IconManager.GetHeadIcon(card.m_CardIcon, card.m_StarLevel);
					if (icon != null) {
						icon.name = "headicon";
						icon.transform.parent = bottom;
						icon.transform.localPosition = new Vector3(0, 20, -0.1f);
					}
				}

				break;
			}
		}

		m_Slot = slot;
		targetInfo = info;
	}

	public void OnClick() {
		if (m_bEnable == false) {
			return;
		}
		// targetInfo stays null until SetData runs, so clicks before then are ignored.
		if (m_OnSlotClick != null && targetInfo != null) {
			m_OnSlotClick.Invoke(targetInfo, m_Slot);
		}
	}
}
