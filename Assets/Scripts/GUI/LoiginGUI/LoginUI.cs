/*
 * Drives the login screen: it loads the server list, lets the player pick a server, gets a user
 * identity and opens the game session. Start calls DoOnStart, which runs the DoGetServiceList
 * coroutine. Once the list arrives, that coroutine sorts it, restores the last chosen server and
 * starts the AnySDK login. onUserLoginSuccess stores the SDK passport, and onEnterGameBtnClick
 * passes it to DoLogin. DoLogin asks the login server for a session and then connects NetSender.
 * DoFastLogin (device id) and DoDctLogin (username and password) reach DoLogin by their own
 * routes, and PlayerPrefs keeps the server choice, passport and recent-login list between runs.
 */
using UnityEngine;
using System.Collections;
using System;
using anysdk;

public class LoginUI : MonoBehaviour, ILoginCallbackInterface
{
    private bool m_bCreate = false;
    /// <summary>
    /// Progress of the latest DoLogin call: 0 while the request is pending, 1 once a reply arrives,
    /// 2 after the game server socket connects, and -1 on a network or connect failure.
    /// </summary>
    public int m_iLoginStep = 0;

	/// <summary>
	/// Decoded reply of the services request, with the "services" list sorted in place; it stays
	/// null until a reply with result 0 arrives, so the lookup methods below must not run before
	/// then.
	/// </summary>
	private Hashtable servicesTable;
	
	
	/// <summary>
	/// Copy of the selected server id; setService writes it, and DoLogin copies lastServiceID into
	/// it before sending it as "serverid".
	/// </summary>
	private int serviceid;
	private ArrayList reacentLoginArray;
	public UILabel serviceBtnLabel;
	
	/// <summary>
	/// Zero means no server is selected; the buttons that start a login check for it.
	/// </summary>
	int lastServiceID = 0;
	string lastServiceName;

    public UILabel nameLabel;
    public UIButton logoutBtn;
    public UIButton fasterGameBtn;
    public UIButton enterGameBtn;
    public UIButton loginBtn;
	
	string lastLoginID;
	string lastLoginPW;
	
	public UILabel quickGameLabel;
	public UILabel enterGameLabel;
	public UILabel loginSiglLabel;
    public UILabel logoutLabel;

    private string sUserName = String.Empty;
    private string sPassword = String.Empty;
    private bool m_bLogin = true;	
	private String m_sErrorInfo = String.Empty;
	
	public string url="127.0.0.1:8083";
    [HideInInspector]
    public string dctBaseUrl = "http://203.0.113.10:8686";
    [HideInInspector]
    public string dct_Loginurl = "login.php";
    string fast_LoginUrl = "fastlogin.php";
	
	
	public bool m_bNeedSelectService;//是否需要选择服务器
	public enum LoginType
	{
		LT_Auto = 0,
		LT_Account = 1,
	}
	LoginType m_LoginType;
	
	public GameObject m_cloud1; 
	public GameObject m_cloud2;
	
	GameObject m_FlowerAni;



	private void Awake()
	{
		Utility.DebugLog("LoginUI Awake()",null);
		
		//获取本机存储的上次登录的username或者accountid/password
		sUserName = PlayerPrefs.GetString("UserName", String.Empty);
		// The stored username and password are only loaded into fields here.
		sPassword = PlayerPrefs.GetString("Password", String.Empty);
		
		gameObject.SetActiveRecursively(true);
		
		m_LoginType = LoginType.LT_Account;
		
        Utility.DebugLog("url:" + dctBaseUrl + dct_Loginurl, null);
        // These labels read from Globals.Instance.LangManager, so the language manager must exist
        // before this component wakes.
        quickGameLabel.text = Globals.Instance.LangManager.GetString(207);
		enterGameLabel.text = Globals.Instance.LangManager.GetString(210);
		loginSiglLabel.text = Globals.Instance.LangManager.GetString(208);
        logoutLabel.text = Globals.Instance.LangManager.GetString(209);
	}

    
	void Start ()
	{
		Utility.DebugLog("LoginUI Start()",null);


        if (m_cloud1 != null)
        {
            //x轴负的640的方向缓慢移动
            iTween.MoveTo(m_cloud1, iTween.Hash("x", -640, "time", 20, "islocal", true,  "easetype", iTween.EaseType.linear,
                "looptype", iTween.LoopType.loop));
        }
        if (m_cloud2 != null)
		{
            //x轴正向0的方向缓慢移动
            iTween.MoveTo(m_cloud2, iTween.Hash("x", 0, "time", 20, "islocal", true,  "easetype", iTween.EaseType.linear,
               "looptype", iTween.LoopType.loop));
		}
        if (m_FlowerAni == null)		
        {
            m_FlowerAni = GameObject.Find("UI_Login_Particle");
        }

        // Start calls this, and since it is public, other code can call it again to reload the
        // server list and reset the buttons.
        DoOnStart();
	}
	
	public void DoOnStart()
	{

		Utility.DebugLog("Get services list!", this);
		nameLabel.text = string.Empty;
		
		// This runs asynchronously, so the recent-login and button setup below finish before the
		// server list arrives.
		StartCoroutine (DoGetServiceList ());
		
		initReacentLoginArray ();
		initLastLogin ();
	}

	private void Update ()
	{
	}

	public Hashtable getServices()
	{
		return servicesTable;
	}
	
	public string getServiceNameWithID(int aID)
	{

		// This reads the table through the global listener's loginUI rather than through this
		// instance, and it throws if the list has not loaded yet. It returns an empty string when
		// no entry matches aID.
		Hashtable dic = Globals.Instance.GUIListener.loginUI.getServices ();
		//服务器列表
		System.Collections.ArrayList services = (System.Collections.ArrayList)dic ["services"];
		for (int i = 0; i < services.Count; ++i) {		
			Hashtable server = (Hashtable)services [i];
			int id = int.Parse (server ["id"].ToString ());
			string name = server ["name"].ToString ();
			
			if (id == aID) {
				return name;
			}

		}
		
		return string.Empty;
	}
	
	public string getServiceStatusWithID(int aID)
	{
		
		Hashtable dic = Globals.Instance.GUIListener.loginUI.getServices ();
		//服务器列表
		System.Collections.ArrayList services = (System.Collections.ArrayList)dic ["services"];
		for (int i = 0; i < services.Count; ++i) {		
			Hashtable server = (Hashtable)services [i];
			// Each entry's id is parsed before it is compared, so a non-numeric id in any earlier
			// entry throws.
			int id = int.Parse (server ["id"].ToString ());
			string status = server ["status"].ToString ();
			
			if (id == aID) {
				return status;
			}
			
		}
		
		return string.Empty;
	}
    
    public int getServicesStateFlagWithID(int aID)
    {

        Hashtable dic = Globals.Instance.GUIListener.loginUI.getServices();
        //服务器列表
        System.Collections.ArrayList services = (System.Collections.ArrayList)dic["services"];
        for (int i = 0; i < services.Count; ++i)
        {
            Hashtable server = (Hashtable)services[i];
            int id = int.Parse(server["id"].ToString()); 
            // The stateflag is parsed for every entry visited, not only the match, so each visited
            // entry needs a numeric stateflag.
            int stateflag = int.Parse(server["stateflag"].ToString());
            if (id == aID)
            {
                return stateflag;
            }

        }

        // 2 is returned when no server has the given id.
        return 2;
    }

	/// <summary>
	/// Orders servers by descending key, where servers with stateflag 1 get 10000 added to their
	/// id. For example, id 3 with flag 1 gets key 10003 and id 7 with flag 0 gets key 7, so id 3
	/// sorts first. Two flag-0 servers with ids 5 and 9 come out as 9, then 5. This grouping holds
	/// only while ids stay below 10000.
	/// </summary>
	private class MySortCompare : IComparer 
	{
		
		int IComparer.Compare(System.Object x, System.Object y) 
		{
			Hashtable at = (Hashtable)x;
			Hashtable bt = (Hashtable)y;
			
			
			int serverid = int.Parse(at["id"].ToString());
			
			int stateflag = int.Parse(at["stateflag"].ToString());
			
			
			int ser_otherid = int.Parse(bt["id"].ToString());
			
			int stateflag_other = int.Parse(bt["stateflag"].ToString());

			int a = stateflag == 1 ? serverid + 10000: serverid; 
			int b = stateflag_other == 1 ? ser_otherid + 10000 : ser_otherid;
			if (a < b) 
			{
				return 1;
			}
			else if (a > b) 
			{
				return -1;
			}
			else 
			{
				return 0;
			}

		}
		
	}
	
	//获取服务器列表
	private IEnumerator DoGetServiceList()
	{
        showPanelLoading();
		string getServicesUrl = string.Format("http://{0}/services",url);
        // The "regionid" text asset must exist and hold JSON with a "regionid" key; the value is
        // also saved to PlayerPrefs for other code to read.
        TextAsset region = (TextAsset)Resources.Load("regionid", typeof(TextAsset));
        Hashtable regionTable = (Hashtable)MiniJSON.JsonDecode(region.text);
        string regionid = regionTable["regionid"].ToString();
        PlayerPrefs.SetString("regionid", regionid);
		WWWForm wf = new WWWForm();

		wf.AddField("regionid", regionid);
		wf.AddField("version", "0.8");
        Utility.DebugLogWarning("regionid:" + regionid, null);
		
		Utility.DebugLog("Get serives error: " + getServicesUrl,this);
		WWW www = new WWW(getServicesUrl,wf);
		// The request is polled every half second, so completion is noticed up to 0.5 seconds
		// late.
		while (!www.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		} 
		
		if (www.error != null) {
			Utility.DebugLog("Get serives error: " + www.error,this);
			showOffPanelLoading();

			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);


			// Assigning the handler replaces any earlier one, so pressing return on the tip
			// restarts this whole coroutine, loading panel included.
			Globals.Instance.GUIListener.tipsUI.m_OnReturnClick = () =>
			{
				StartCoroutine (DoGetServiceList ());
			};
			
		}
		else
		{
			Utility.DebugLog("Get serives result: " + www.text, this);
			string retData = www.text;
			
			Hashtable table = (Hashtable)MiniJSON.JsonDecode(retData);
			
			int result = int.Parse(table["result"].ToString());
			
			// When result is neither 0 nor -1, the loading panel stays up and nothing else
			// happens.
			if (result == 0)
			{	
				
				// A second decode gives servicesTable its own object, separate from the table read
				// above.
				servicesTable = (Hashtable)MiniJSON.JsonDecode(retData);
				System.Collections.ArrayList services = (System.Collections.ArrayList)servicesTable["services"];
				
				string billingBaseUrl = table["billingBaseUrl"].ToString();

                PlayerPrefs.SetString("billingBaseUrl",billingBaseUrl);
				
				dctBaseUrl = table["loginBaseUrl"].ToString();


				MySortCompare sc = new MySortCompare();
				// Sorting happens in place inside servicesTable, so later lookups and the fallback
				// to the first entry in initLastService see the sorted order.
				services.Sort (sc);

				
				string res = MiniJSON.JsonEncode(servicesTable);

				Utility.DebugLog("Get serives sort result: " + res, this);
				initLastService ();
				// If no server was saved, lastServiceID is still 0, and setService only shows the
				// prompt text.
				setService (lastServiceID, lastServiceName);

				showOffPanelLoading();

                // The SDK login starts only after a list has loaded; its result comes back through
                // the ILoginCallbackInterface methods below.
                DoAnySDKLogin();
			}
			else if (result == -1)
			{
				//regioniderror
				Utility.DebugLog("Get serives result = -1: ",this);
				showOffPanelLoading();
				Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
				Globals.Instance.GUIListener.tipsUI.m_OnReturnClick = () =>
				{
					StartCoroutine (DoGetServiceList ());
				};

			}
			
		}
	}
    #region anysdk

    public void DoAnySDKLogin()
    {
        // The callback holder must know this object before login() runs, or the result callbacks
        // would have nowhere to go.
        anysdk.AnySDKCallbackHolder.setLoginCallback(this);
        // 执行SDK的login操作。
        // 对于单机游戏，login接口直接返回用户登录成功，不需要与CP服务器对接。对于网络游戏而言，用户登录成功之后，还需要应用与CP的服务器确认用户登录信息的有效性。
        anysdk.AnySDKUser.login();
    }

    /// <summary>
    /// 用户登出，调用退出登录接口。
    /// </summary>
    public void DoAnySDKLogout()
    {
        // Channels that do not report a "logout" function are skipped silently.
        if (anysdk.AnySDKUser.isSupportFunction("logout"))
        {
            anysdk.AnySDKUser.callFunction("logout");
        }
    }

    #endregion
    private void onQuickStarBtnClick()
    {
		if (lastServiceID == 0) {
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectService);
            //tipUI放到最前方

            Vector3 position = Globals.Instance.GUIListener.tipsUI.transform.localPosition;
            // The tip is pulled to z -20 so it draws in front of the login panel.
            Globals.Instance.GUIListener.tipsUI.transform.localPosition = new Vector3(position.x,position.y,-20);

			return;
		}

		// The loading panel is shown here and hidden by DoFastLogin on failure. On success it
		// stays up, because the login continues in DoLogin.
		showPanelLoading();
		StartCoroutine (DoFastLogin ());

    }
	
	//打开选服界面
    private void onShowServicesListBtnClick()
    {
		UnityEngine.GameObject loginPanelClone = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("GUI/ServiceSelectUI")) as UnityEngine.GameObject;
        ServiceSelectUI serviceSelectUI = loginPanelClone.GetComponent<ServiceSelectUI>();
		loginPanelClone.name = "ServiceChoiceUI";
		// The selection UI is parented under the object named "Anchor", which must exist in the
		// scene.
		loginPanelClone.transform.parent = UnityEngine.GameObject.Find ("Anchor").transform;
        loginPanelClone.transform.localPosition = new Vector3(0,0,-20);
    }
	

	//UI LoginBtnClick
    private void onLoginBtnClick()
    {
		// This handler only blocks when no server is chosen and does nothing further otherwise.
		if (lastServiceID == 0) {
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectService);
            //tipUI放到最前方

            Vector3 position = Globals.Instance.GUIListener.tipsUI.transform.localPosition;
            Globals.Instance.GUIListener.tipsUI.transform.localPosition = new Vector3(position.x,position.y,-20);
			return;
		}
	}
	
	public void SetErrorInfo(String sInfo)
	{
		m_sErrorInfo = sInfo;
	}

	/// <summary>
	/// Sets the flags and re-enables this component; nothing in this class reads m_bLogin or
	/// m_bCreate afterwards.
	/// </summary>
	public void CreateChar()
	{						
		m_bLogin   = false;
		m_bCreate = true;		
		enabled = true;
	}	


	private IEnumerator DoFastLogin()
	{
		// The device's unique identifier is the account key for fast login, so the same device
		// maps to the same account.
		string uuid = SystemInfo.deviceUniqueIdentifier;
		Utility.DebugLogWarning("DoFastLogin android  uuid:" + uuid , null);
		
		Utility.DebugLog("DoFastLogin", this);
		
		WWWForm wf = new WWWForm();
		
		wf.AddField("key", "YOUR_LOGIN_KEY");
		wf.AddField("deviceid", uuid);
		
		WWW www = new WWW(dctBaseUrl+fast_LoginUrl,wf);
		while (!www.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}   
		
		if (www.error != null) {
			Utility.DebugLog("fast login error: " + www.error,this);
			
			showOffPanelLoading();
			
		}
		else
		{
			Utility.DebugLog("fast login result: " + www.text, this);
			string retData = www.text;
			
			Hashtable table = (Hashtable)MiniJSON.JsonDecode(retData);
			
			int result = int.Parse(table["status"].ToString());
			
			if (result == 0)
			{
				Hashtable userTable = (Hashtable)table["user"];

				string userid = userTable["userid"].ToString();
				string username = userTable["username"].ToString();

				Utility.DebugLog("userid : "+userid, this);

				
				// No name or password is passed, so the recent-login list is not touched.
				StartCoroutine (DoLogin (string.Format ("http://{0}/session/get", url), userid, false, null, null));
			}
			else if (result == -1)
			{
				//error
				Utility.DebugLog("fast login result = -1: ",this);
				showOffPanelLoading();
				
			}
			
		}

		
	}
	
	
	//用户登陆
	public IEnumerator DoLogin(string url, string name,bool add2ReacentLogin,string reacentLoginName,string reacentLoginPw)
	{ 

		            // The url parameter hides the url field in this method, so every caller must
		            // pass the full session address.
		            Utility.DebugLog("DoLogin serviceid " + lastServiceID + " url:" + url + " name:" + name 
		                + " add2ReacentLogin:" + add2ReacentLogin+"  reacentloginname:"+reacentLoginName, this);

        // The server id is fixed when the request is built, so changing the selection afterwards
        // does not affect this login.
        serviceid = lastServiceID;
		

		WWWForm wf = new WWWForm();

		wf.AddField("passport", name);
		wf.AddField("serverid", serviceid);
        wf.AddField("auth", 0);
		
		WWW www = new WWW(url,wf);
		
		
		m_iLoginStep = 0;
		
		
		while (!www.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}   
		
		if (www.error != null) {
			Utility.DebugLog("Login error: " + www.error,this);
			
			showOffPanelLoading();
			m_iLoginStep = -1;
			
		}
		else
		{
			Utility.DebugLog("Login result: " + www.text,this);
			string retData = www.text;
            
                m_iLoginStep = 1;
			
			Hashtable t = (Hashtable)MiniJSON.JsonDecode(retData);
			
			int result = int.Parse(t["result"].ToString());
			
			if (result == 0)
			{
				string ip = (string)t["serverip"];
				Utility.DebugLog("ip:"+ip, this);
				int port = int.Parse(t["serverport"].ToString());
				Utility.DebugLog("port:"+port.ToString(), this);
				string sessionID = (string)t["sessionid"];
				
				long expireTime = long.Parse(t["expiretime"].ToString());
				Utility.DebugLogWarning("######## expiretime:"+ expireTime, this);
				
				// Any previous connection is closed before the new connect, so a repeated login
				// never leaves two sockets open.
				NetSender.Instance.Close();
				
				if (NetSender.Instance.Connect(ip, port))
				{
                    m_iLoginStep = 2;
					// The main player must already exist in PlayerManager, because the reconnect
					// details are stored on it.
					SetMainPlayerSessionID(ip, port, sessionID, expireTime);

					Utility.DebugLog("Send Session", this);
					NetSender.Instance.SendCheckSessionID(sessionID);
					
					//服务器ID存储到本机
					Utility.DebugLog("set string passport:" + name, this);
					PlayerPrefs.SetString("passport", name);
					PlayerPrefs.SetInt("serverid", serviceid);

					
				// Only account logins ask for this; addReacentLogin ignores an ID that is already
				// in the list.
				if (add2ReacentLogin == true) 
					{
						
						addReacentLogin(reacentLoginName,reacentLoginPw);
					}
					
					
					// These are written on every successful connect, even when the caller passed
					// null.
					PlayerPrefs.SetString ("LastLoginID", reacentLoginName);
					PlayerPrefs.SetString ("LastLoginPW", reacentLoginPw);

					Utility.DebugLog("save to playerprefs "+reacentLoginName,this);
					
				}
				else
				{
					Utility.DebugLogWarning("NetSender.Instance.Connect fail",this);
					
					showOffPanelLoading();
					Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
					m_iLoginStep = -1;
				}
			}
			else if (result == -1)
			{
				// With result -1 the loading panel is not removed here, unlike the other failure
				// branches.
				Globals.Instance.GUIListener.OnReconnectUIShow(false);
				Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle,
                    Globals.Instance.LangManager.GetString(132));
			}
			
		}
	}
	
	private void SetMainPlayerSessionID(string ip, int port, string sessionID, long expireTime)
	{
		Actor mainPlayer = Globals.Instance.PlayerManager.GetMainPlayer();
		mainPlayer.m_property.m_mainPro.SetReconnectInfo(ip, port, sessionID, expireTime);
	}
	
	
	
	//***本地最近登陆列表 Data Format[begin]
	
	//添加一个登陆信息到最近登陆列表
	public void addReacentLogin(string id ,string passward)
	{
		// Entries are matched by ID only, so an existing ID returns early and its stored password
		// is not updated.
		for(int i = 0; i < reacentLoginArray.Count; i++)
		{
			Hashtable dic = (Hashtable)reacentLoginArray[i];
			string _id = dic["ID"].ToString();
			string _password = dic["Password"].ToString();
			if(_id == id)
			{
				return;
			}
			
			
		}
		
		Hashtable tb = new Hashtable();
		tb.Add("ID",id);
		tb.Add("Password",passward);
		reacentLoginArray.Add(tb);
		
		
		
		string json = MiniJSON.JsonEncode(reacentLoginArray);
		// The whole list is saved as JSON after every change, so it survives restarts and
		// initReacentLoginArray can read it back.
		PlayerPrefs.SetString("ReacentLoginArray",json);
		
	}
	
	//获取本地最近登陆列表
	public ArrayList getReacentLoginArray()
	{
		return reacentLoginArray;
	}
	
	//从最近登陆列表删除一个的
	public void deleteReacentLogin(string id )
	{
		
		
		int deleteIndex = -1;
		// The loop does not stop at the first match, so if an ID appears twice, the last matching
		// entry is removed.
		for(int i = 0; i < reacentLoginArray.Count; i++)
		{
			Hashtable dic = (Hashtable)reacentLoginArray[i];
			string _id = dic["ID"].ToString();
			string _password = dic["Password"].ToString();
			if(_id == id)
			{
				deleteIndex = i;
				
			}
			
			
		}
		
		if(deleteIndex != -1)
		{
			reacentLoginArray.RemoveAt(deleteIndex);
			
			string json = MiniJSON.JsonEncode(reacentLoginArray);
			PlayerPrefs.SetString("ReacentLoginArray",json);
		}
		
	}
	
	//初始化本地最近登陆列表
	private void initReacentLoginArray()
	{
		
		string Aarry = PlayerPrefs.GetString("ReacentLoginArray");
        Utility.DebugLog("initReacentLoginArray", this);
		// An empty or missing preference gives a new empty list, so addReacentLogin and
		// deleteReacentLogin can always index into it.
		if(Aarry != string.Empty)
		{
			reacentLoginArray = (ArrayList) MiniJSON.JsonDecode(Aarry);
			Utility.DebugLog("read reacentLoginArray:",this);
		}
		
		else
		{
			
			reacentLoginArray = new ArrayList();
			
			Utility.DebugLog("new reacentLoginArray:",this);
			
		}
		
	}
	
	//***本地最近登陆列表 Data Format[end]
	
	
	//提示/开启/关闭读取菊花动画
	public void showPanelLoading()
	{
		// Each call adds another panel named "panelLoading" under "LoginUI", and
		// showOffPanelLoading removes only the one that Find returns, so show and hide calls need
		// to be paired.
		UnityEngine.GameObject loginPanelClone = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("GUI/Panel-Loading")) as UnityEngine.GameObject;
		loginPanelClone.name = "panelLoading";
		loginPanelClone.transform.parent = GameObject.Find ("LoginUI").transform;
		loginPanelClone.transform.localPosition = new Vector3(0,0,-30);
	}
	public void showOffPanelLoading()
	{
		UnityEngine.GameObject panelLoading = GameObject.Find("panelLoading");
		if (panelLoading != null)
			Destroy (panelLoading);
	}
	
	//设置当前所选择的服务器
	public void setService(int serviceID ,string serviceName)
	{
		// An id of 0 only shows the "select a server" prompt and leaves the current selection and
		// stored prefs unchanged.
		if (serviceID == 0) {
			serviceBtnLabel.text = "[fff000]" + Globals.Instance.LangManager.GetString (222) + "   [ffffff]" + Globals.Instance.LangManager.GetString (223);
		} else {
			lastServiceID = serviceID;
			lastServiceName = serviceName;
			
			serviceid = serviceID;
			
			serviceBtnLabel.text = "[fff000]" + serviceName + "   [ffffff]" + Globals.Instance.LangManager.GetString (223);
		
			// The id is stored as a string, and initLastService reads it back the same way.
			PlayerPrefs.SetString ("LastServiceID", lastServiceID.ToString ());
			PlayerPrefs.SetString ("LastServiceName", lastServiceName);
			
			Utility.DebugLog(" LastServiceID:"+lastServiceID, null);
		}
	}
	
	private void initLastService()
	{
		string lastServiceIDStr = PlayerPrefs.GetString ("LastServiceID").ToString ();
		
		// With no saved id, lastServiceID stays 0 and no server is preselected.
		if (lastServiceIDStr == string.Empty) {
			
		} else {
			lastServiceID = int.Parse (lastServiceIDStr);
			
			Hashtable dic = Globals.Instance.GUIListener.loginUI.getServices();
			System.Collections.ArrayList services = (System.Collections.ArrayList)dic["services"];
			
			// The first entry, which after sorting is the top-ranked server, is the fallback. An
			// empty list throws here.
			string defaultLastServiceName = ((Hashtable)services[0])["name"].ToString();
			int defaultLastserviceID = int.Parse(((Hashtable)services[0])["id"].ToString());
			
			
			foreach(Hashtable server in services)
			{
				int id = int.Parse(server["id"].ToString());
				
				if(id == lastServiceID)
				{
					lastServiceName = server["name"].ToString();
					PlayerPrefs.SetString("LastServiceName", lastServiceName);
				}
			}
	
			// lastServiceName is still null only if nothing set it earlier and the saved id is no
			// longer in the list; the first server is then used instead.
			if(lastServiceName == null)
			{
				lastServiceName = defaultLastServiceName;
				lastServiceID = defaultLastserviceID;
			}

			Utility.DebugLog("read LastServiceID:" +lastServiceID+" LastServiceName:"+ lastServiceName, this);
		}
	}
	
	//登陆成功 移除登陆界面
	public void loginSuccessRemovePanelLogin()
	{

	    var panelLogin = GameObject.Find ("PanelLogin");
		if(panelLogin != null)
		Destroy (panelLogin);
	}
	
	//DCT用户登陆
	public IEnumerator DoDctLogin(string url, string name, string password,bool add2ReacentLogin)
	{
		Utility.DebugLog("DoDctLogin url:" + url + " name:" + name, this);
		
		WWWForm wf = new WWWForm();
		
		// Unlike DoLogin, this posts to the address it is given and then reaches the session
		// server through this.url, because the url parameter hides the field.
		wf.AddField("key", "YOUR_LOGIN_KEY");
		wf.AddField("username", name);
		wf.AddField("password", password);
		
		WWW www = new WWW(url,wf);
		while (!www.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}   
		
		if (www.error != null) {
			Utility.DebugLog("dctlogin error: " + www.error,this);
					showOffPanelLoading();
					Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
			
		}
		else
		{
			Utility.DebugLog("dctlogin result: " + www.text,this);
			string retData = www.text;
			
			Hashtable table = (Hashtable)MiniJSON.JsonDecode(retData);
			
			int result = int.Parse(table["status"].ToString());
			
			if (result == 0)
			{
				//{"status":0,"user":{"username":"111222","userid":"201"}}
				
				Hashtable userTable = (Hashtable)table["user"];
				
				string userid = userTable["userid"].ToString();
				
				StartCoroutine (DoLogin (string.Format ("http://{0}/session/get", this.url), userid, add2ReacentLogin, name, password));
			}
			else if (result == -1)
			{
				//error
				Utility.DebugLog("error  dctlogin result = -1: ",this);
				
				showOffPanelLoading();
				
			}
            else if (result == -2)
            {
				Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginError);
                showOffPanelLoading();
                
                Utility.DebugLog("demo_user dctlogin result = -1: ", this);
				
				string userid = string.Empty;
				if(name == "demo_user")
				{
					userid = name;
					
					StartCoroutine (DoLogin (string.Format ("http://{0}/session/get", this.url), userid, add2ReacentLogin, name, password));
				}
                
            }
			
		}
	}

	public void initLastLogin()
	{
		// All three buttons start hidden; enterGameBtn is left as it is.
		fasterGameBtn.gameObject.SetActiveRecursively(false);
		loginBtn.gameObject.SetActiveRecursively(false);
		logoutBtn.gameObject.SetActiveRecursively(false);
	}
	
	
	
	public void onEnterGameBtnClick()
	{
		string passport = PlayerPrefs.GetString ("ANYSDK_passport");
		
		// The passport is whatever onUserLoginSuccess saved. If the SDK login has not succeeded
		// yet, the stored value is sent as it is.
		StartCoroutine (DoLogin (string.Format ("http://{0}/session/get", url), passport, false, null, null));
	}
	
	public void onLogoutClick()
	{
		// The name and logout controls are hidden and the enter button is shown again before the
		// SDK logout runs.
		nameLabel.gameObject.SetActiveRecursively (false);
		logoutBtn.gameObject.SetActiveRecursively (false);
		enterGameBtn.gameObject.SetActiveRecursively (true);
		fasterGameBtn.gameObject.SetActiveRecursively (false);
		
		DoAnySDKLogout ();
	}

	#region ILoginCallbackInterface Members
	
	public string getPassportPrefix4Channel(string channel)
	{
		// The channel name is returned unchanged as the prefix.
		return channel;
	}

	/// <summary>
	/// 通知用户登录成功，返回用户信息和渠道信息的Json串。
	/// </summary>
	/// <param name="msg">Message</param>
	public void onUserLoginSuccess(string msg)
	{
		if (!String.IsNullOrEmpty(msg))
		{

			Hashtable info =  (Hashtable)MiniJSON.JsonDecode(msg);

			if (info != null)
			{
				
				string uid = info["uid"].ToString();
				string channel = info["channel"].ToString();
				string channelPrefix = getPassportPrefix4Channel(channel);
				// For example, channel "c1" and uid "42" give the passport "c1_42", which
				// onEnterGameBtnClick later sends to DoLogin.
				string key = channelPrefix + "_" + uid;
				PlayerPrefs.SetString ("ANYSDK_channel", channel);
				PlayerPrefs.SetString ("ANYSDK_passport", key);
            
				Debug.Log (@"parsed passport: " + key);
			}
		}
	}
	
	/// <summary>
	/// 通知网络错误引起的用户登录失败，返回NULL。
	/// </summary>
	/// <param name="msg">Message</param>
	public void onUserLoginNetworkError(string msg)
	{

	}
	
	/// <summary>
	/// 通知用户登录成功，无返回内容。
	/// </summary>
	/// <param name="msg">Message</param>
	public void onUserLoginNoNeed(string msg)
	{

	}
	
	/// <summary>
	/// 通知用户登录失败，返回失败原因的Json串。
	/// </summary>
	/// <param name="msg">Message</param>
	public void onUserLoginFailed(string msg)
	{
        // A failure is only logged; the login screen stays as it is.
        Debug.Log("onUserLoginFailed:" + msg);
	}
	
	#endregion
}
