/*
 * Fills the rank panel from a PVPData entry: its title, silver, gold, and the attack and life
 * bonuses shown as percentages. It also draws the rank as icons loaded from Common/RankIcon,
 * removing the old icons before each redraw.
 */
using UnityEngine;

public class RankShowInfo : MonoBehaviour {
	public GameObject RankIconSlot;
	public UILabel TitleLabel;
	public UILabel SilverLabel;
	public UILabel GoldLabel;
	public UILabel AttackLabel;
	public UILabel LifeLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetData(int ranklvl, PVPData data) {
		TitleLabel.text = data.m_title.ToString ();
		SilverLabel.text = data.m_silver.ToString ();
		GoldLabel.text = data.m_gold.ToString ();
		// A bonus of 0.25 is shown as 25%.
		AttackLabel.text = (data.m_upAttack * 100) + "%";
		LifeLabel.text = (data.m_upLife * 100) + "%";
		ShowRankIcon (ranklvl);
	}

	void ClearRankIcon() {
		for (int len = RankIconSlot.transform.childCount, i = 0; i < len; i ++) {
			Transform child = RankIconSlot.transform.GetChild(i);
			if (child) {
				// Destroy is deferred, so childCount taken before the loop still matches the
				// children visited.
				Destroy(child.gameObject);
			}
		}
	}

	void ShowRankIcon(int rank) {
		ClearRankIcon ();
		// A rank of zero or below leaves the slot empty.
		if (rank <= 0) {
			return;
		}
		string path = "Common/RankIcon/";
		if (rank == 151) {		//无限领主
			GameObject starObj = Instantiate(Resources.Load(path + "30")) as GameObject;
			if (starObj) {
				starObj.transform.parent = RankIconSlot.transform;
				starObj.transform.localPosition = new Vector3(60, 0, 0);
			}
		} else {
			// Ranks 1 to 5 draw that many copies of icon 0, placed 34 units apart.
			if (rank <= 5) {
				for (int i = 0; i < rank; i ++) {
					GameObject starObj = Instantiate(Resources.Load(path + "0")) as GameObject;
					if (starObj) {
						starObj.name = i.ToString();
						starObj.transform.parent = RankIconSlot.transform;
						starObj.transform.localPosition = new Vector3(i * 34, 0, 0);
					}
				}
			} else {
				// Above 5, five icons are always drawn: the first rank % 5 use icon rank / 5 and
				// the rest use icon rank / 5 - 1. Rank 12 gives two of icon 2 then three of icon
				// 1, and rank 10 gives five of icon 1.
				int shooting = rank / 5;
				int star = rank % 5;
				for (int i = 0; i < star; i++) {
					GameObject starObj = Instantiate(Resources.Load(path + shooting)) as GameObject;
					if (starObj) {
						starObj.name = i.ToString();
						starObj.transform.parent = RankIconSlot.transform;
						starObj.transform.localPosition = new Vector3(i * 34, 0, 0);
					}
				}
				for (int j = star; j < 5; j ++) {
					GameObject starObj = Instantiate(Resources.Load(path + (shooting - 1))) as GameObject;
					if (starObj) {
						starObj.name = j.ToString();
						starObj.transform.parent = RankIconSlot.transform;
						starObj.transform.localPosition = new Vector3(j * 34, 0, 0);
					}
				}
			}
		}
	}
}
