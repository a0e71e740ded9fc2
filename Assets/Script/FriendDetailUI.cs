/*
 * Shows a friend's name, ID and leader-card stats. Init keeps the BriefPlayersInfo, fills the name
 * and ID labels, and passes the leader card ID and level to FillData. FillData looks the card up
 * in CardManager; if it is not found, all stat labels keep their earlier text. The kept info is
 * used by OnRemoveFriendConcern to send the remove-concern command, so Init must run before that
 * handler.
 */
using UnityEngine;

public class FriendDetailUI : CommonUI 
{	
	public UILabel m_NameVal = null;
	public UILabel m_PlayerID = null;	
	public UILabel m_MaxLevel = null;	
	public UILabel m_MaxZhuan = null;	
	public UILabel m_Wu = null;	
	public UILabel m_Int = null;	
	public UILabel m_Ti = null;	
	public UILabel m_AttackFactor = null;	
	public UILabel m_LifeFactor = null;	
	public UILabel m_LeaderShip = null;	
	public UILabel m_StrNickName = null;
	public UILabel m_StrAttack = null;
	public UILabel m_StrGradup = null;
	public UILabel m_StrInteligence = null;
	public UILabel m_StrLeaderShip = null;
	public UILabel m_StrLevel = null;
	public UILabel m_StrLife = null;
	public UILabel m_StrStrength = null;
	public UILabel m_StrTili = null;
	
	public GameObject m_Icon = null;
	
	// 好友信息
	private BriefPlayersInfo m_PlayerInfo = null;
	private CardData m_CardData = null;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Init(BriefPlayersInfo Info)
	{				
		m_PlayerInfo = Info;
		m_NameVal.text = Info.name;
		m_PlayerID.text = Info.id.ToString();
		
		// 队长
		FillData(Info.leaderCardID, Info.leaderCardLevel);
	}
	
	void FillData(int cardID, int level)
	{
		CardManager cMgr = Globals.Instance.CardManager;
		
		CardData cardData = cMgr.GetCardData(cardID);
		if(cardData != null)
		{
			LangManager lang = Globals.Instance.LangManager;
			// Caption texts come from LangManager by numeric key.
			m_StrNickName.text = lang.GetString(149);
			m_StrAttack.text = lang.GetString(146);
			m_StrGradup.text = lang.GetString(142);
			m_StrLeaderShip.text = lang.GetString(148);
			m_StrLevel.text = lang.GetString(141);
			m_StrLife.text = lang.GetString(147);
			
			m_MaxLevel.text = level + "/" + cardData.m_MaxLevel.ToString();
			// Shows m_ZhuanVal against the maximum star level minus 2; for example, a max star
			// level of 5 gives "x/3".
			m_MaxZhuan.text = cardData.m_ZhuanVal + "/" + (cardData.m_MaxStarLevel - 2).ToString();
			// The m_Wu label shows the sum of all three stats, not m_Wu alone.
			int wuInt = cardData.m_Wu + cardData.m_Int + cardData.m_Ti;
			m_Wu.text = (wuInt).ToString();
			// Values grow linearly with level: a base of 100, a factor of 5 and level 10 give 150.
			// Life below uses the same formula.
			m_AttackFactor.text = ((cardData.m_BaseAttack + level * cardData.m_AttackFactor)).ToString();
			m_LifeFactor.text = ((cardData.m_BaseLife + level * cardData.m_LifeFactor)).ToString();
			m_LeaderShip.text = cardData.m_LeaderShip.ToString();
			
			// The role card is created under m_Icon at the local origin with unit scale.
			Globals.Instance.GUIListener.InstantiateRoleCard(cardData.m_CardIcon, cardData.m_StarLevel, 
				cardData.m_CardTypeName, cardData.m_CardIcon, m_Icon.transform, Vector3.zero, Vector3.one, true);
		}
	}
	
	void OnReturnBtnClicked()
	{
		Globals.Instance.GUIListener.OnSocialUIShow(true);		
	}
	
	void OnRemoveFriendConcern()
	{
		NetSender.Instance.SendRemoveConcernCmd(m_PlayerInfo.id);
	}
}
