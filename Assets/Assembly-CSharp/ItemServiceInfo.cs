/*
 * Shows one server entry in a server-selection list: its id, its name and a status badge. Clicks
 * are forwarded to the owning ServiceSelectUI.
 */
using UnityEngine;

public class ItemServiceInfo : MonoBehaviour
{
	public UILabel idLabel;

	public UILabel nameLabel;

	public UILabel statusLabel;

	public ServiceSelectUI serviceSelectUI;

	public GameObject token;

	public UIAtlas atlas;

	private int id;

	private string name;

	private string status;

	private int statusFlag;

	public int indexOfServiceArray;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setData(int id, string name, string status, int iFlag)
	{
		idLabel.text = string.Empty + id;
		nameLabel.text = name;
		this.id = id;
		this.name = name;
		this.status = status;
		statusFlag = iFlag;
		setStatus(this.status, statusFlag);
	}

	private void setStatus(string status, int falg)
	{
		// Flag 1 and flag 2 pick two specific sprites from the atlas; every other flag uses the
		// sprite named "0".
		string spriteName = "0";
		if (falg == 1)
		{
			spriteName = "新";
		}
		else if (falg == 2)
		{
			spriteName = "满";
		}
		// The sprite is created on this object, then moved under token. Its scale of 77 by 60 sets
		// its on-screen size.
		UISprite uISprite = NGUITools.AddSprite(base.gameObject, atlas, spriteName);
		uISprite.transform.parent = token.transform;
		uISprite.transform.localPosition = new Vector3(0f, 0f, 0f);
		uISprite.transform.localScale = new Vector3(77f, 60f, 0f);
		// A "shutdown" server keeps its row visible, but its UIButton is disabled.
		if (status == "shutdown")
		{
			UIButton component = GetComponent<UIButton>();
			component.isEnabled = false;
		}
	}

	private void onClick()
	{
		// Passes this row, its stored name and its id to the selector.
		serviceSelectUI.onServiceSelected(this, name, id);
	}
}
