/*
 * Shows one social message with a name and description. If the sender is already the player's
 * friend, the description is replaced with a highlighted text. Both buttons report the row's list
 * index through m_SocialMessageUpdate.
 */
using UnityEngine;

public class ItemSocialMessage : MonoBehaviour
{
	/// <summary>
	/// Called with the row's list index, m_Index, not with the instance id.
	/// </summary>
	public delegate void SocialMessageUpdate(int instid);

	public UILabel NameLabel;

	public UILabel DescLabel;

	public UILabel TipLabel;

	public GameObject IconSlot;

	private string m_Name;

	private int m_InstID = -1;

	private int m_Index = -1;

	public SocialMessageUpdate m_SocialMessageUpdate;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(string name, string desc, int instID, int index)
	{
		NameLabel.text = name;
		DescLabel.text = desc;
		m_InstID = instID;
		m_Name = name;
		m_Index = index;
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyFriend friendPro = mainPlayer.m_property.m_FriendPro;
		LangManager langManager = Globals.Instance.LangManager;
		if (friendPro.IsFriend(instID))
		{
			DescLabel.text = "[fff9b3]" + langManager.GetString(13);
		}
	}

	public void OnConcernBtnClick()
	{
		// Nothing happens until SetData has given the row an instance id.
		if (m_InstID != -1)
		{
			// The add-concern command is sent before the listener is told. The listener is only
			// told when it is set and the row has an index.
			NetSender.Instance.SendAddConcernCmd(m_InstID);
			if (m_SocialMessageUpdate != null && m_Index != -1)
			{
				m_SocialMessageUpdate(m_Index);
			}
		}
	}

	public void OnConcernCancelClick()
	{
		// Cancelling sends no command; it only reports the row's index.
		if (m_SocialMessageUpdate != null && m_Index != -1)
		{
			m_SocialMessageUpdate(m_Index);
		}
	}
}
