/*
 * Collects a new account's ID, password and email and posts them as a form to register.php under
 * the login base URL. The reply is JSON with a status field: 0 copies the new credentials into the
 * PanelLogin that opened this panel and closes this panel, -2 shows the name-taken tip, and -1 is
 * only logged. Each of these paths, and a network error, hide the loading panel that was shown
 * when OK was pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel sign in.
/// </summary>
public class PanelSignIn : MonoBehaviour {
	public UILabel IDLabel;
	public UILabel PWLabel;
	public UILabel EmailLabel;
	private string m_sID;
	private string m_sPW;
	private string m_sEmail;

	public PanelLogin panelLogin;

	public UILabel IDStr;
	public UILabel PWStr;
	public UILabel EmailStr;

	private string signinUrl = "register.php";
	private void Start() {
		IDStr.text = Globals.Instance.LangManager.GetString(211);
		PWStr.text = Globals.Instance.LangManager.GetString(212);
		EmailStr.text = Globals.Instance.LangManager.GetString(213);
	}

	private void Update() {
	}

	private void OnBackBtnClick() {
		GameObject delGameObject = GameObject.Find("PanelSignIn");
		Destroy(delGameObject);
	}

	private void OnOKClick() {
		m_sID = IDLabel.text;
		m_sPW = PWLabel.text;
		m_sEmail = EmailLabel.text;

		// The email is not checked, so an empty one is still sent.
		if (m_sID == string.Empty || m_sPW == string.Empty) {
			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.NameOrPwEmpty);

			return;
		}

		panelLogin.loginui.showPanelLoading();
		StartCoroutine(DoSignIn(m_sID, m_sPW, m_sEmail));
	}

	private IEnumerator DoSignIn(string name, string pw, string email) {
		Utility.DebugLog("DoSignIn", this);

		WWWForm wf = new WWWForm();
		wf.AddField("key", "YOUR_API_KEY");
		wf.AddField("username", name);
		wf.AddField("password", pw);
		wf.AddField("email", email);

		WWW www = new WWW(Globals.Instance.GUIListener.loginUI.dctBaseUrl + signinUrl, wf);

		// Completion is polled every half second instead of yielding on the request itself.
		while (!www.isDone) {
			yield return new WaitForSeconds(0.5f);
		}

		// Error?
		if (www.error != null) {
			Utility.DebugLog("signin error: " + www.error, this);
			panelLogin.loginui.showOffPanelLoading();
		} else {
			Utility.DebugLog("signin result: " + www.text, this);

			string retData = www.text;
			Hashtable t = (Hashtable)MiniJSON.JsonDecode(retData);

			// The status field is read as text and parsed, so a numeric or string value in the
			// JSON both work.
			int result = int.Parse(t["status"].ToString());

			if (result == 0) {
				Hashtable userTable = (Hashtable)t["user"];
				string userid = userTable["userid"].ToString();
				string username = userTable["username"].ToString();

				Utility.DebugLog("userid : " + userid, this);

				// The login form gets the values typed here, not the ones returned by the server.
				panelLogin.setLoginData(name, pw);
				// Destroy takes effect at the end of the frame, so the next line still runs.
				OnBackBtnClick();
				panelLogin.loginui.showOffPanelLoading();
			} else if (result == -2) {
				Utility.DebugLog("Username already existst", this);
				panelLogin.loginui.showOffPanelLoading();
				Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.SignInNameAlreadyExist);
			} else if (result == -1) {
				Utility.DebugLog("signin result = -1: ", this);
				panelLogin.loginui.showOffPanelLoading();
			}
		}
	}
}
