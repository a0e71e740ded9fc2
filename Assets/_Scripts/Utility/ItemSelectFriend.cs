/*
 * Shows one friend choice for a battle. On click it confirms the battle with that friend in the
 * way the stored battle stage selects, runs any guide callback, and records the friend for auto
 * battle.
 */
using UnityEngine;

public class ItemSelectFriend : MonoBehaviour
{
	public delegate void OnNewGuideClick();

	public UILabel NameLabel;

	public UILabel LevelLabel;

	public UILabel SkillDescLabel;

	public UILabel RelationLabel;

	public GameObject IconSlot;

	private int m_StageID;

	private BriefPlayersInfo m_PlayerInfo;

	private BattleUI.BattleStage m_BattleStage;

	public ItemSelectFriend.OnNewGuideClick m_OnNewGuideClick;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(BriefPlayersInfo playerInfo, CardData cd, string desc, int stageid, string relation, int cardlvl, BattleUI.BattleStage battleStage, bool bNewGuide = false)
	{
		this.NameLabel.text = playerInfo.name;
		this.LevelLabel.text = cardlvl.ToString();
		this.SkillDescLabel.text = desc;
		this.RelationLabel.text = "[00ff00]" + relation;
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
		if (headIcon)
		{
			headIcon.transform.parent = this.IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, -0.5f);
			// In guide mode the icon gets no collider, drag forwarding or CardHeadInfo, leaving it
			// inert.
			if (!bNewGuide)
			{
				BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
				if (boxCollider)
				{
					boxCollider.size = new Vector3(1f, 1f, 2f);
				}
				headIcon.AddComponent<UIDragPanelContents>();
				CardHeadInfo cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
				if (cardHeadInfo != null)
				{
					cardHeadInfo.m_HeadIcon = string.Empty;
					cardHeadInfo.m_CardID = cd.m_CardID;
					cardHeadInfo.m_Level = cardlvl;
				}
			}
		}
		this.m_StageID = stageid;
		this.m_PlayerInfo = playerInfo;
		this.m_BattleStage = battleStage;
	}

	public void OnClick()
	{
		// Any other stage confirms nothing, yet the guide callback and the friend ID save below
		// still run.
		if (this.m_BattleStage == BattleUI.BattleStage.BS_SelectFriend)
		{
			Globals.Instance.GUIListener.battleUI.OnBattleConfirm(this.m_StageID, this.m_PlayerInfo);
		}
		else if (this.m_BattleStage == BattleUI.BattleStage.BS_SelectFriendFromActive)
		{
			Globals.Instance.GUIListener.battleUI.OnBattleConfirmByActive(this.m_StageID, this.m_PlayerInfo);
		}
		if (this.m_OnNewGuideClick != null)
		{
			this.m_OnNewGuideClick();
		}
		// Reads m_PlayerInfo, so SetData must have run before a click.
		Globals.Instance.AutoBattleManager.friendID = this.m_PlayerInfo.id;
		Utility.DebugLog(">>>>auto battle save friendID:" + this.m_PlayerInfo.id, this);
	}
}
