/*
 * Opens the screen for its building type when clicked. The four card buildings share the build
 * screen, while mine and occupy each open their own screen and then request fresh data from the
 * server.
 */
using UnityEngine;

public class BeachHeadMainSlot : MonoBehaviour
{
	public BeachHeadBuildUI.BuildType m_BuildType;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	void OnClick()
	{
		if(m_BuildType == BeachHeadBuildUI.BuildType.BT_Barrack ||
		   m_BuildType == BeachHeadBuildUI.BuildType.BT_Council ||
		   m_BuildType == BeachHeadBuildUI.BuildType.BT_Ordnance ||
		   m_BuildType == BeachHeadBuildUI.BuildType.BT_Training)
		{			
			Globals.Instance.GUIListener.OnBeachHeadBuildUIShow(m_BuildType);
		}
		else if(m_BuildType == BeachHeadBuildUI.BuildType.BT_Mine)
		{
			Globals.Instance.GUIListener.OnBeachHeadMineUIShow();
			NetSender.Instance.SendGetMineIncomeInfo();
		}
		else if(m_BuildType == BeachHeadBuildUI.BuildType.BT_Occupy)
		{
			Globals.Instance.GUIListener.OnBeachHeadOccupyUIShow(false);
			NetSender.Instance.SendGetOccupyInfo();
		}
	}
}
