/*
 * Shows one remembered login ID and marks the current one with the token sprite. Clicks pass the
 * stored ID and password, or just the ID for deletion, to the owning panel.
 */
using UnityEngine;

public class ItemReacentLogin : MonoBehaviour
{
	public UILabel IDLabel;

	public UISprite curToken;

	public PanelReacentLogin panelReacent;

	private string userID;

	private string userPassword;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setData(string id, string password, bool isCurID)
	{
		this.userID = id;
		this.userPassword = password;
		this.IDLabel.text = this.userID;
		this.curToken.enabled = isCurID;
	}

	public void onItemClick()
	{
		this.panelReacent.DoItemClick(this.userID, this.userPassword);
	}

	public void onDeleteItemClick()
	{
		this.panelReacent.DoItemDeleteClick(this.userID);
	}
}
