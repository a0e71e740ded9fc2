/*
 * Shows one player in a concern list: the level, the name and the leader card's head icon, then
 * one of two sub-windows. In my-concern mode the relation label, the tip label and the background
 * depend on whether the player is a friend and in game. Otherwise the add window is shown and both
 * labels are cleared. The stored BriefPlayersInfo feeds both button handlers, so SetData must run
 * before either is clicked.
 */
using UnityEngine;

public class ItemMyConcern : MonoBehaviour
{
	public UILabel LevelLabel;

	public UILabel NameLabel;

	public UILabel RelationLabel;

	public UILabel TipLabel;

	public GameObject MyConcernWnd;

	public GameObject AddConcernWnd;

	public GameObject IconSlot;

	public UIButton background;

	public UIAtlas m_Atlas;

	public UISprite m_NormalBackground;

	public UISprite m_GrayBackground;

	private BriefPlayersInfo m_PlayerInfo;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(BriefPlayersInfo info, bool bMyConcern)
	{
		LangManager langManager = Globals.Instance.LangManager;
		this.LevelLabel.text = info.leaderCardLevel.ToString();
		this.NameLabel.text = info.name;
		this.m_PlayerInfo = info;
		// An unknown leader card ID leaves the icon slot empty, but the rest of the row is still
		// filled.
		CardData cardData = Globals.Instance.CardManager.GetCardData(info.leaderCardID);
		if (cardData != null)
		{
			GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(cardData.m_CardIcon, cardData.m_StarLevel);
			if (headIcon)
			{
				headIcon.transform.parent = this.IconSlot.transform;
				headIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
				BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
				if (boxCollider)
				{
					boxCollider.size = new Vector3(1f, 1f, 0f);
				}
				// An existing CardHeadInfo on the icon is reused instead of adding a second one.
				CardHeadInfo cardHeadInfo = headIcon.GetComponent<CardHeadInfo>();
				if (cardHeadInfo == null)
				{
					cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
				}
				cardHeadInfo.m_CardID = info.leaderCardID;
				cardHeadInfo.m_Level = info.leaderCardLevel;
			}
		}
		if (bMyConcern)
		{
			this.AddConcernWnd.active = false;
			this.AddConcernWnd.SetActiveRecursively(false);
			if (info.isFriend)
			{
				this.RelationLabel.text = "[ffffff]" + langManager.GetString(7);
				// Only a friend who is in game gets the normal background and the concern window.
				// An offline friend or a non-friend gets the gray background with the window
				// hidden.
				if (info.inGame)
				{
					this.TipLabel.text = "[fff9b3]" + langManager.GetString(9);
					this.DisableBackground(true);
					this.MyConcernWnd.active = true;
					this.MyConcernWnd.SetActiveRecursively(true);
				}
				else
				{
					this.TipLabel.text = langManager.GetString(10);
					this.DisableBackground(false);
					this.MyConcernWnd.active = false;
					this.MyConcernWnd.SetActiveRecursively(false);
				}
			}
			else
			{
				this.RelationLabel.text = "[ffffff]" + langManager.GetString(8);
				this.TipLabel.text = "[ff3030]" + langManager.GetString(11);
				this.DisableBackground(false);
				this.MyConcernWnd.active = false;
				this.MyConcernWnd.SetActiveRecursively(false);
			}
		}
		else
		{
			this.MyConcernWnd.active = false;
			this.MyConcernWnd.SetActiveRecursively(false);
			this.AddConcernWnd.active = true;
			this.AddConcernWnd.SetActiveRecursively(true);
			this.RelationLabel.text = string.Empty;
			this.TipLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Whatever the name suggests, true shows the normal sprite and hides the gray one, and false
	/// does the reverse.
	/// </summary>
	private void DisableBackground(bool bEnable)
	{
		this.m_NormalBackground.gameObject.SetActiveRecursively(bEnable);
		this.m_GrayBackground.gameObject.SetActiveRecursively(!bEnable);
	}

	public void OnConcernBtnClick()
	{
		// Sends the add request and logs the invite for analytics, both keyed by the stored player
		// ID.
		NetSender.Instance.SendAddConcernCmd(this.m_PlayerInfo.id);
		Globals.Instance.DataAnalysisManager.CollectInviteFriendByList(this.m_PlayerInfo.id);
	}

	public void OnCheckFriendBtnClick()
	{
		Globals.Instance.GUIListener.OnFriendDetailShow(this.m_PlayerInfo);
	}
}
