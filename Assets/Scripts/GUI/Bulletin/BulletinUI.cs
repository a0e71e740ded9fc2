/*
 * Bulletin window that Init sets up in one of two modes: PVP rules text or a rank comparison. The
 * know button destroys it, and OnDestroy then unloads unused assets.
 */
using UnityEngine;

public class BulletinUI : MonoBehaviour 
{
	public enum BulletinType
	{
		BT_PVPRuler = 0,
		BT_RankShow,
	}
	public UILabel	DescLabel;
	
	public GameObject RankShowWnd;
	public GameObject CurrentWnd;
	public GameObject NextWnd;
	
	
	void Start () 
	{
		transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
	}
	
	void Update () 
	{
	
	}
	
	public void Init(BulletinType type)
	{
        Actor player = (Actor)Globals.Instance.PlayerManager.GetMainPlayer();
		LangManager lMgr = Globals.Instance.LangManager;
		if (type == BulletinType.BT_PVPRuler)
		{
			RankShowWnd.SetActiveRecursively(false);
			DescLabel.text = lMgr.GetString((int)LangTable.LK.Bulletin_Title) + lMgr.GetString((int)LangTable.LK.PVP_Tip1);
			// A collider sized to the label lets the text take touches. Its centre at (x/2, -y/2)
			// makes the box reach right and down from the label's origin.
			BoxCollider com = DescLabel.GetComponent<BoxCollider>();
			if (com == null)
			{
				com = DescLabel.gameObject.AddComponent<BoxCollider>();
			}
			com.size = new Vector3(DescLabel.relativeSize.x, DescLabel.relativeSize.y, 1.0f);
			com.center = new Vector3(DescLabel.relativeSize.x / 2, -DescLabel.relativeSize.y / 2, 0);
			Utility.DebugLog("size:" + DescLabel.relativeSize, this);
		}
		else if (type == BulletinType.BT_RankShow)
		{
			RankShowWnd.SetActiveRecursively(true);
			PlayerPropertyPvp pvpPro = player.m_property.m_PvpPro;
			// The current rank reads entry m_RankLevel - 1 and the next rank reads entry
			// m_RankLevel, shown as level m_RankLevel + 1; a panel stays unchanged when its entry
			// is missing.
			PVPData oldPvpData = Globals.Instance.PVPManager.GetPvpData(pvpPro.m_RankLevel - 1);
			if (oldPvpData != null)
			{
				RankShowInfo com = CurrentWnd.GetComponent<RankShowInfo>();
				if (com != null)
				{
					com.SetData(pvpPro.m_RankLevel, oldPvpData);
				}
			}
			PVPData curPvpData = Globals.Instance.PVPManager.GetPvpData(pvpPro.m_RankLevel);
			if (curPvpData != null)
			{
				RankShowInfo com = NextWnd.GetComponent<RankShowInfo>();
				if (com != null)
				{
					com.SetData(pvpPro.m_RankLevel + 1, curPvpData);
				}
			}
		}
	}

	public void OnKnowBtnClick()
	{
        Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		Resources.UnloadUnusedAssets();
	}
}
