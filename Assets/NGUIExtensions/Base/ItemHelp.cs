/*
 * Help list entry that shows a title and icon. A click reports a help read to data analysis and
 * passes the help data ID to m_OnItemClick, but only once SetData has stored an ID other than -1
 * and a listener is set.
 */
using UnityEngine;

public class ItemHelp : MonoBehaviour
{
	public GameObject IconSlot;
	public UILabel NameLabel;

	public delegate void OnItemClick(int index);
	public OnItemClick m_OnItemClick = null;

	private int m_Index = -1;
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	public void SetData(HelpData data)
	{
		NameLabel.text = data.m_title;
		GameObject go = Globals.Instance.IconManager.GetHeadIcon(data.m_icon, -1);
		if (go != null)
		{
			go.transform.parent = IconSlot.transform;
			go.transform.localPosition = new Vector3(0, 0, -1);
		}
		m_Index = data.m_id;
	}
	
	public void OnClick()
	{
		if (m_OnItemClick != null && m_Index != -1)
		{
			Globals.Instance.DataAnalysisManager.CollectReadHelpTimes();
			m_OnItemClick(m_Index);
		}
	}
}
