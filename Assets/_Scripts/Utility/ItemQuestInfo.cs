/*
 * Shows one quest row: a name label, a reward label, a status sprite chosen by whether the quest
 * is finished, and a reward head icon. Clicking a finished quest sends its finish command. A guide
 * callback, when set, takes over the click instead.
 */
using UnityEngine;

public class ItemQuestInfo : MonoBehaviour
{
	public UILabel NameLabel;

	public UILabel RewardLabel;

	public GameObject IconSlot;

	private bool m_bFinish;

	public UIAtlas m_Atlas;

	/// <summary>
	/// Stays -1 until SetData stores the quest ID.
	/// </summary>
	private int m_QuestID = -1;

	public ItemQuestInfo.OnNewGuideClick m_OnNewGuideClick;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(int questid, string name, string reward, bool bFinish, string icon, int rewardType, int id)
	{
		LangManager langManager = Globals.Instance.LangManager;
		this.m_bFinish = bFinish;
		this.m_QuestID = questid;
		this.NameLabel.text = "[fff900]" + name;
		this.RewardLabel.text = reward;
		if (bFinish)
		{
			// Finished quests get atlas sprite 1 and unfinished ones sprite 2, both at the same
			// spot on the row itself.
			UISprite uISprite = NGUITools.AddSprite(base.gameObject, this.m_Atlas, this.m_Atlas.spriteList[1].name);
			if (uISprite)
			{
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3(180f, 20f, -2f);
			}
		}
		else
		{
			UISprite uISprite2 = NGUITools.AddSprite(base.gameObject, this.m_Atlas, this.m_Atlas.spriteList[2].name);
			if (uISprite2)
			{
				uISprite2.MakePixelPerfect();
				uISprite2.transform.localPosition = new Vector3(180f, 20f, -2f);
			}
		}
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(icon, -1);
		if (headIcon != null)
		{
			headIcon.transform.parent = this.IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
			UISprite component = headIcon.GetComponent<UISprite>();
			if (component != null)
			{
				component.MakePixelPerfect();
			}
			// Only reward type 0 makes the icon clickable, with CardHeadInfo holding the given id
			// at level 1.
			if (rewardType == 0)
			{
				BoxCollider boxCollider = headIcon.AddComponent<BoxCollider>();
				if (boxCollider)
				{
					boxCollider.size = new Vector3(1f, 1f, 1f);
				}
				CardHeadInfo cardHeadInfo = headIcon.GetComponent<CardHeadInfo>();
				if (cardHeadInfo == null)
				{
					cardHeadInfo = headIcon.AddComponent<CardHeadInfo>();
				}
				cardHeadInfo.m_CardID = id;
				cardHeadInfo.m_Level = 1;
			}
		}
	}

	public void OnClick()
	{
		if (this.m_OnNewGuideClick != null)
		{
			this.m_OnNewGuideClick();
			return;
		}
		// Unfinished quests ignore clicks.
		if (this.m_bFinish)
		{
			NetSender.Instance.SendQuestFinishCmd(this.m_QuestID);
		}
	}

	public delegate void OnNewGuideClick();
}
