/*
 * Gathers the player property components found on the same GameObject into public fields, so other
 * scripts can reach all of them through one object. A field stays null when its component is
 * absent.
 */
using UnityEngine;

public class PropertyManager : MonoBehaviour {
    public PlayerPropertyMain m_mainPro;
    public PlayerPropertyCard m_CardPro;
    public PlayerPropertyFriend m_FriendPro;
    public PlayerPropertyQuest m_QuestPro;
    public PlayerPropertyMail m_MailPro;
    public PlayerPropertyPvp m_PvpPro;
    public PlayerPropertyBeachHead m_BeachHeadPro;

	// Use this for initialization
	void Awake () {
        // Done in Awake, so the references exist before any Start method reads them.
        m_mainPro = this.GetComponent<PlayerPropertyMain>();
        m_CardPro = this.GetComponent<PlayerPropertyCard>();
        m_FriendPro = this.GetComponent<PlayerPropertyFriend>();
        m_QuestPro = this.GetComponent<PlayerPropertyQuest>();
        m_MailPro = this.GetComponent<PlayerPropertyMail>();
        m_PvpPro = this.GetComponent<PlayerPropertyPvp>();
        m_BeachHeadPro = this.GetComponent<PlayerPropertyBeachHead>();
	}
	
	void Start () {
	}
}
