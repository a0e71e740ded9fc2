/*
 * Drives the login form: on start it fills the ID and password fields from PlayerPrefs, on login
 * it checks and saves them, and then it hands the request to a LoginUI coroutine. It also opens
 * the sign-in and recent-login panels as children of the LoginUI object and passes itself to them,
 * so they can write chosen credentials back through setLoginData. Those panels find and destroy
 * themselves by the names given to them here.
 */
using UnityEngine;

/// <summary>
/// Panel login.
/// </summary>
public class PanelLogin : MonoBehaviour {
	public UILabel IDLabel;
	public UILabel PWLabel;
	public LoginUI loginui;
	private string sUserName;
	private string sPassword;
	public UILabel IDStr;
	public UILabel PWStr;

	public void Start() {
		IDStr.text = Globals.Instance.LangManager.GetString(211);
		PWStr.text = Globals.Instance.LangManager.GetString(212);

		sUserName = PlayerPrefs.GetString("UserName", string.Empty);
		sPassword = PlayerPrefs.GetString("Password", string.Empty);

		// The fields are prefilled only when both values were saved, and PWLabel.password masks
		// the shown text.
		if (sUserName != string.Empty && sPassword != string.Empty) {
			IDLabel.text = sUserName;
			PWLabel.text = sPassword;
			PWLabel.password = true;
		}
	}

	private void Awake() {
	}

	private void Update() {
	}

	private void OnCloseBtnClick() {
		GameObject delGameObject = GameObject.Find("PanelLogin");
		Destroy(delGameObject);
	}

	private void OnSignInBtnClick() {
		var SignInPrefab = Instantiate(Resources.Load("GUI/Panel-SignIn")) as GameObject;
		PanelSignIn panelsignin = SignInPrefab.GetComponent<PanelSignIn>();
		panelsignin.panelLogin = this;
		// PanelSignIn.OnBackBtnClick looks this instance up by this name in order to destroy it.
		SignInPrefab.name = "PanelSignIn";
		SignInPrefab.transform.parent = GameObject.Find("LoginUI").transform;
		SignInPrefab.transform.localPosition = new Vector3(0, 0, -25);
	}

	private void OnLoginBtnClick() {
		sUserName = IDLabel.text;
		sPassword = PWLabel.text;

		if (sUserName == string.Empty || sPassword == string.Empty) {
			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.NameOrPwEmpty);
			return;
		}

		// The credentials are stored before the request is sent, so the next start prefills them
		// even if this login fails.
		PlayerPrefs.SetString("UserName", sUserName);
		PlayerPrefs.SetString("Password", sPassword);

		loginui.showPanelLoading();
		// The coroutine runs on this component, so it stops if this panel's GameObject is
		// destroyed.
		StartCoroutine(loginui.DoDctLogin(loginui.dctBaseUrl + loginui.dct_Loginurl, sUserName, sPassword, true));
	}

	private void OnForgetPWBtnClick() {
		sUserName = IDLabel.text;
		sPassword = PWLabel.text;
		loginui.addReacentLogin(sUserName, sPassword);
	}

	void OnReacentLoginClick() {
		var prefab = Instantiate(Resources.Load("GUI/Panel-RecentLogin")) as GameObject;
		PanelReacentLogin ReacentLoginPanel = prefab.GetComponent<PanelReacentLogin>();
		ReacentLoginPanel.panellogin = this;

		string curid = IDLabel.text;
		// setData runs before the new panel's Start, so DoRefreshItems already knows which entry
		// is current.
		ReacentLoginPanel.setData(curid);

		prefab.name = "Panel-RecentLogin";
		prefab.transform.parent = GameObject.Find("LoginUI").transform;
		prefab.transform.localPosition = new Vector3(0, 0, -25);
	}

	private void SetMainPlayerSessionID(string ip, int port, string sessionID, long expireTime) {
		Actor m_player = Globals.Instance.PlayerManager.GetMainPlayer();
		m_player.m_property.m_mainPro.SetReconnectInfo(ip, port, sessionID, expireTime);
	}

	public void setLoginData(string id, string password) {
		IDLabel.text = id;
		PWLabel.text = password;
	}
}
