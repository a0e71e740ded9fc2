/*
 * Shows one stage entry with labels and a head icon. A click opens either the big or the normal
 * battle list for m_SectionID, which SetData does not set, so it must be assigned before a click.
 */
using UnityEngine;

public class ItemMu : MonoBehaviour
{
	public UILabel StageNameLabel;

	public UILabel NameLabel;

	public UILabel StateLabel;

	public GameObject IconSlot;

	public int m_SectionID;

	public int m_State;

	private bool m_bBig;

	public ItemMu.OnNewGuideClick m_OnNewGuideClick;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(string stageName, string name, string sIcon, string statestr, int state, bool bBig)
	{
		this.NameLabel.text = name;
		this.StateLabel.text = statestr;
		this.StageNameLabel.text = stageName;
		this.m_State = state;
		GameObject headIcon = Globals.Instance.IconManager.GetHeadIcon(sIcon, -1);
		if (headIcon)
		{
			headIcon.transform.parent = this.IconSlot.transform;
			headIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
			UISprite component = headIcon.GetComponent<UISprite>();
			if (component != null)
			{
				component.MakePixelPerfect();
			}
		}
		this.m_bBig = bBig;
	}

	public void OnClick()
	{
		if (this.m_OnNewGuideClick != null)
		{
			this.m_OnNewGuideClick();
			return;
		}
		// State 1 makes the entry ignore clicks. A guide callback, when set, replaces all normal
		// handling.
		if (this.m_State == 1)
		{
			return;
		}
		if (this.m_bBig)
		{
			Globals.Instance.GUIListener.battleUI.InitBigBattleList(this.m_SectionID);
		}
		else
		{
			Globals.Instance.GUIListener.battleUI.InitBattleList(this.m_SectionID, false);
			// Only the normal list records the section for auto battle.
			Globals.Instance.AutoBattleManager.sectionID = this.m_SectionID;
			Utility.DebugLog(">>>>auto battle save sectionid:" + this.m_SectionID, this);
		}
	}

	public delegate void OnNewGuideClick();
}
