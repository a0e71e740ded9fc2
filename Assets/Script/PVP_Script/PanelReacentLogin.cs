/*
 * Lists the saved logins that LoginUI keeps as a scrollable grid, one item per Hashtable with ID
 * and Password keys. The entry whose ID matches the one passed to setData is marked. Picking an
 * item copies its values into the login panel and closes this panel; deleting one removes it
 * through LoginUI and rebuilds the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel reacent login.
/// </summary>
public class PanelReacentLogin : MonoBehaviour {
	public GameObject reacentLoginItemPerfab;
	public GameObject DraggablePanel;
	public PanelLogin panellogin;
	private string curID;
	public UIScrollBar scrollbar;
	public UIGrid PanelScrollList;

	// Use this for initialization
	private void Start() {
		StartCoroutine(DoRefreshItems());
	}

	// Update is called once per frame
	private void Update() {
	}

	private IEnumerator DoRefreshItems() {
		//清空scrollview item
		for (int i = 0; i < PanelScrollList.transform.childCount; i++) {
			GameObject go = PanelScrollList.transform.GetChild(i).gameObject;
			Utility.DebugLog("delete item name:" + go.name, this);
			Destroy(go);
		}

		Utility.DebugLog("refresh reacent login Items", this);

		ArrayList array = panellogin.loginui.getReacentLoginArray();

		for (int i = 0; i < array.Count; i++) {
			Hashtable t = (Hashtable)array[i];
			string userID = t["ID"].ToString();
			string userPassword = t["Password"].ToString();
			var go = Instantiate(reacentLoginItemPerfab) as GameObject;
			go.transform.parent = PanelScrollList.transform;
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localScale = new Vector3(1, 1, 1);
			go.name = userID;
			ItemReacentLogin itemObj = go.GetComponent<ItemReacentLogin>();
			bool bCurID = false;
			if (curID == userID) {
				bCurID = true;
			} else {
				bCurID = false;
			}
			itemObj.setData(userID, userPassword, bCurID);
			itemObj.panelReacent = this;
		}

		// The short wait lets the destroyed items disappear before the grid lays out its children
		// again.
		yield return new WaitForSeconds(0.01f);
		PanelScrollList.repositionNow = true;
	}

	public void onCloseBtnClick() {
		// This is the name PanelLogin gave this instance when it opened it.
		GameObject delGameObject = GameObject.Find("Panel-RecentLogin");
		Destroy(delGameObject);
	}

	public void DoItemClick(string id, string password) {
		panellogin.setLoginData(id, password);
		onCloseBtnClick();
	}

	/// <summary>
	/// The list is rebuilt from LoginUI's array after the delete, not patched in place.
	/// </summary>
	public void DoItemDeleteClick(string id) {
		Utility.DebugLog("Do Item delete Click:" + id, this);
		panellogin.loginui.deleteReacentLogin(id);
		StartCoroutine(DoRefreshItems());
	}

	public void setData(string curID) {
		this.curID = curID;
	}
}
