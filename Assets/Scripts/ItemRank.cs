/*
 * Fills one ranking row: the level and name labels, a head icon from the card data, the PVP level
 * title, a top-three badge or rank text, and a row of rank icons loaded from "Common/RankIcon/"
 * prefabs. SetData drives the whole row. ShowRankIcon clears the old icons before adding new ones,
 * so SetData can be called again on the same row.
 */
using UnityEngine;

public class ItemRank : MonoBehaviour
{	
	public UILabel m_userLV;
	public UILabel m_pvpLV;
	public UILabel m_name;
	public UILabel m_PVPLVTitle;    
    public UILabel m_rankLabel;

    public GameObject m_rankSlot;
    public GameObject m_iconSlot;

    public GameObject m_rankTitleSlot;
    public GameObject m_rankTitleSp1;
    public GameObject m_rankTitleSp2;
    public GameObject m_rankTitleSp3;
	void Start () 
	{
	
	}
	
	void Update ()
	{
		
	}
    public void SetData(int userLV, int pvpLV, string name, CardData cd, bool bNewGuide, int rank)
    {
		m_userLV.text = userLV.ToString();
		m_name.text   = name;
        // The icon is parented under m_iconSlot and moved slightly forward on z.
        GameObject obj = Globals.Instance.IconManager.GetHeadIcon(cd.m_CardIcon, cd.m_StarLevel);
        if (obj)
        {
            obj.transform.parent = m_iconSlot.transform;
            obj.transform.localPosition = new Vector3(0, 0, -0.5f);
        }

        ShowRankIcon(pvpLV);
        // The PVP table is queried with pvpLV - 1; a null result leaves the title label as it was.
        PVPData pd = Globals.Instance.PVPManager.GetPvpData(pvpLV-1);
        if (pd != null)
        {
            m_PVPLVTitle.text = pd.m_title;
        }

        // Ranks 1 to 3 add a badge prefab. Any other rank, including 0 or a negative value, writes
        // localized string 214 formatted with the rank number.
        if (rank == 1)
        {
            GameObject obj1 = Instantiate(m_rankTitleSp1) as GameObject;
            obj1.transform.parent = m_rankTitleSlot.transform;
            obj1.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (rank == 2)
        {
            GameObject obj1 = Instantiate(m_rankTitleSp2) as GameObject;
            obj1.transform.parent = m_rankTitleSlot.transform;
            obj1.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (rank == 3)
        {
            GameObject obj1 = Instantiate(m_rankTitleSp3) as GameObject;
            obj1.transform.parent = m_rankTitleSlot.transform;
            obj1.transform.localPosition = new Vector3(0, 0, -1);
        }
        else
        {
            m_rankLabel.text = Globals.Instance.LangManager.GetStringWithArgs(214, rank.ToString());
        }
    }

    void ClearRankIcon()
    {
        int count = 0;
        count = m_rankSlot.transform.childCount;
        // Destroy takes effect at the end of the frame, so the child count and indexes stay valid
        // throughout this loop.
        for (int i = 0; i < count; ++i)
        {
            Transform child = null;
            child = m_rankSlot.transform.GetChild(i);

            if (child)
            {
                Destroy(child.gameObject);
            }
        }
    }

    void ShowRankIcon(int rank)
    {
        ClearRankIcon();
        // A value of 0 or less leaves the slot empty after it is cleared.
        if (rank <= 0)
        {
            return;
        }
        string prefabpath = "Common/RankIcon/";
        // Exactly 151 shows a single prefab named "30" at x 60.
        if (rank == 151)
        {
            GameObject crown = Instantiate(Resources.Load(prefabpath + "30")) as GameObject;
            if (crown)
            {
                crown.transform.parent = m_rankSlot.transform;
                crown.transform.localPosition = new Vector3(60, 0, -2);
            }
        }
        else if (rank <= 5)
        {
            // Values from 1 to 5 place that many copies of prefab "0", 34 units apart starting at
            // x 20.
            for (int i = 0; i < rank; ++i)
            {
                GameObject star = Instantiate(Resources.Load(prefabpath + "0")) as GameObject;
                if (star)
                {
                    star.name = i.ToString();
                    star.transform.parent = m_rankSlot.transform;
                    star.transform.localPosition = new Vector3(i * 34 + 20, 0, -2);
                }
            }
        }
        else
        {
            // There are always five icons. For example, 12 gives level 2 and leftStar 2: two
            // copies of prefab "2" at x 20 and 54, then three copies of prefab "1" at x 88, 122
            // and 156. A value of 10 gives five copies of prefab "1".
            int level = rank / 5;
            int leftStar = rank % 5;
            for (int i = 0; i < leftStar; ++i)
            {
                GameObject star = Instantiate(Resources.Load(prefabpath + level)) as GameObject;
                if (star)
                {
                    star.name = i.ToString();
                    star.transform.parent = m_rankSlot.transform;
                    star.transform.localPosition = new Vector3(i * 34 + 20, 0, -2);
                }
            }

            for (int i = leftStar; i < 5; ++i)
            {
                GameObject star = Instantiate(Resources.Load(prefabpath + (level - 1))) as GameObject;
                if (star)
                {
                    star.name = i.ToString();
                    star.transform.parent = m_rankSlot.transform;
                    star.transform.localPosition = new Vector3(i * 34 + 20, 0, -2);
                }
            }
        }
    }

    public void OnClick()
    {
		
    }
}
