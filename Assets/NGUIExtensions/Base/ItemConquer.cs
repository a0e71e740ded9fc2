/*
 * Shows one conquest target in a list and opens the PVP screen for it on click. SetData stores the
 * slot and target that OnClick later passes on, so clicks before SetData do nothing.
 */
using UnityEngine;

public class ItemConquer : MonoBehaviour {

	
	public UILabel NameLabel; // 玩家姓名
	public UILabel LevelLabel; // 玩家战士等级
	public UILabel DescLabel; // 玩家称号+国战等级
	public UILabel TipLabel; // tip

	public GameObject IconSlot;

	private BeachHeadTargetInfo m_TargetInfo = null;
	private int m_Slot = -1;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void SetData(int slot, BeachHeadTargetInfo target)
	{
		m_Slot = slot;
		m_TargetInfo = target;

		NameLabel.text = target.name;
		LevelLabel.text = target.leaderCardLevel.ToString();

		// rank is 1-based, and GetPvpData is asked for rank - 1, so rank 1 reads entry 0. When no
		// entry is found, DescLabel keeps its previous text.
		PVPData pvpdata = Globals.Instance.PVPManager.GetPvpData (target.rank - 1);
		if(pvpdata!=null)
		{
			DescLabel.text = pvpdata.m_title + " Lv" + target.level;
		}

		// The tip text is shown only when the target has a king; otherwise it is emptied.
		if (target.hasKing)
		{
			TipLabel.text = Globals.Instance.LangManager.GetString(109);
		}
		else
		{
			TipLabel.text = string.Empty;
		}

		CardData cd = Globals.Instance.CardManager.GetCardData(target.leaderCardID);
		if (cd != null)
		{
			GameObject icon = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
			if (icon != null)
			{
                icon.transform.parent = IconSlot.transform;
                icon.transform.localPosition = new Vector3(0f, 0f, -1f);
			}
		}
	}

	public void OnClick()
	{
		if (m_TargetInfo != null)
		{
			// Opens the PVP screen with the leader card, level, name, rank, slot and target ID,
			// then reports the target ID to data analysis.
			Globals.Instance.GUIListener.OnPvpUIShow(
				m_TargetInfo.leaderCardID, m_TargetInfo.leaderCardLevel, m_TargetInfo.name, m_TargetInfo.rank, m_Slot, m_TargetInfo.id, 2);
			Globals.Instance.DataAnalysisManager.CollectConquerTarget(m_TargetInfo.id);
		}
	}
}
