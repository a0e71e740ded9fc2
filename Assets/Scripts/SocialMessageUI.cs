/*
 * Lists the main player's pending social messages as scroll rows and shows the player's own ID.
 * Start registers this UI as an observer of the main player and OnDestroy unregisters it, and
 * every Refresh rebuilds the list through Init. Init clears the rows, and DoInit builds one row
 * per message a moment later. Each row's callback removes its message and triggers a full rebuild.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using myth;


public class SocialMessageUI : CommonUI, IObserver {
		
	public UILabel m_MyIdStr;	
	
	public UILabel m_MyId;	
	
	public UIGrid PanelScrollList;
	
	public GameObject DragPanel;
	public GameObject ParentWnd;
	
	public GameObject ItemSoicalMsgPrefab;
	
	/// <summary>
	/// Init marks the third button pressed, so at least three entries are needed.
	/// </summary>
	public List<ImageButtonController> m_BtnGroup = new List<ImageButtonController>();
	
	private MySerializer m_MySerializer = new MySerializer();
	
	// Use this for initialization
	void Start () 
	{
	    Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
	    mainPlayer.Register(this);
		
		ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);		
		PanelScrollList.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
		
		UIPanel panel = DragPanel.GetComponent<UIPanel>();
		Vector4 cr = panel.clipRange;
		cr.z *= Globals.Instance.WidthScale;
		panel.clipRange = cr;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Tag this observer reports to the observable player.
	/// </summary>
	public ObserverType GetType()
    {
        return ObserverType.OT_SocialMessageUI;
    }
	
	public void Refresh(IObservable obs, int id)
	{
		Init();
	}
	
	void ClearScrollList()
	{
		int count = PanelScrollList.transform.GetChildCount();
		for(int i = 0; i < count; ++i)
		{
           Transform t = PanelScrollList.transform.GetChild(i);
           if( t )
             GameObject.Destroy(t.gameObject);
		}
	}
	
	/// <summary>
	/// The ID labels fill at once, while the rows are built afterwards in a coroutine.
	/// </summary>
	public void Init()
	{
		m_BtnGroup[0].isPressed = false;
		m_BtnGroup[1].isPressed = false;
		m_BtnGroup[2].isPressed = true;
    	ClearScrollList();		
		
		StartCoroutine(DoInit());

		SetIDInfo();
	}
	
	IEnumerator DoInit() 
	{
	    // Destroy is deferred to the end of the frame, so this wait lets the rows removed by
	    // ClearScrollList disappear before new rows are added and the grid repositions.
	    yield return new WaitForSeconds(0.1f);
		
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
	    PlayerPropertyFriend pf = mainPlayer.m_property.m_FriendPro;
		
		LangManager lMgr = Globals.Instance.LangManager;
		
		int count = pf.m_MsgList.Count;
		for(int i = 0; i < count; ++i)
        {
            GameObject prefab = GameObject.Instantiate(ItemSoicalMsgPrefab) as GameObject;
            prefab.transform.parent = PanelScrollList.transform;
            prefab.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            prefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			   
		    string name = string.Empty;
		    string desc = string.Empty;
			int instID = -1;
			  
			NoteProto info = pf.m_MsgList[i];
			   
			int type = info.type;
		    switch(type)
		    {
			     // Type 11 carries a protobuf BeAddFriendNoteProto in its data bytes. Any other
			     // type, or a failed decode, gives a row with empty text and an instance ID of -1.
			     case 11:
				     MemoryStream recvMS = new MemoryStream(info.data, false);
			    	 BeAddFriendNoteProto beAddInfo = m_MySerializer.Deserialize(recvMS, null, typeof(BeAddFriendNoteProto)) as BeAddFriendNoteProto;
			         if( beAddInfo != null )
			         {
			             name = beAddInfo.name;
						 desc = lMgr.GetString(12);
						 instID = beAddInfo.id;
			         }
				     break;
			     default:
			         break;
		    }
			
			ItemSocialMessage socialMsg = prefab.GetComponent<ItemSocialMessage>();
			// The row index is its position in m_MsgList, so the callback can remove exactly that
			// entry.
			socialMsg.SetData(name, desc, instID, i);
			socialMsg.m_SocialMessageUpdate = delegate(int index) { OnSocialMessageUpdate(index); };
        }
		
		UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
		if(grid)
		{
		    grid.repositionNow = true;
		}
	}
	
	void SetIDInfo()
	{
		LangManager lMgr = Globals.Instance.LangManager;
		m_MyIdStr.text = lMgr.GetString(166);
		
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
	    PlayerPropertyMain mainPro = mainPlayer.m_property.m_mainPro;
		m_MyId.text = mainPro.m_id.ToString();
	}
	
	void OnSocialMessageUpdate(int index)
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
	    PlayerPropertyFriend pf = mainPlayer.m_property.m_FriendPro;
		// Removing a message shifts the later ones down, so every row is rebuilt and renumbered
		// instead of one row being deleted.
		pf.RemoveMessage(index);
		
		Init();
	}
	
	public void OnReturnBtnClick()
	{
	    Globals.Instance.GUIListener.OnSocialUIShow(true);
	}
	
	public override void OnClose()
	{
	    // Reports the close with true to whichever handler the CommonUI callback holds.
	    if( m_OnCommonUIClose != null )
	        m_OnCommonUIClose(true);
	}
	
	public void OnDestroy()
	{
	    Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
	    mainPlayer.Unregister(this);	
	}
	
	/// <summary>
	/// Same call as OnReturnBtnClick; the add-friend button passes false instead.
	/// </summary>
	public void OnMyFriendBtnClicked()
	{
	    Globals.Instance.GUIListener.OnSocialUIShow(true);
	}
	
	public void OnAddFriendBtnClicked()
	{
	    Globals.Instance.GUIListener.OnSocialUIShow(false);
	}

}
