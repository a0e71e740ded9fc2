/*
 * Shows floating combat feedback on the GUI layer: text labels that rise and expire, and signed
 * numbers built from digit sprites that pop in scale and are then destroyed. Text labels enter
 * through AddElement(posType, text), are kept in m_vElements, and are moved by the UpdateElements
 * coroutine that Start launches after finding guiCamera. Numbers enter through
 * AddElement(goAttach, number, big): GetCombinationNumberGO makes the sign and digit objects,
 * GetPerfectElement lays them out in a centred row under one parent, and DoShowNumber animates and
 * destroys that parent. NotifyMissing pops a single atlas sprite the same way and sets the battle
 * manager's skill-finished flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PopupNumberManager : MonoBehaviour {
	public UIFont m_BigFont;
	public GameObject m_CritBasePerfab;
	/// <summary>
	/// Found by the object name "Camera" in Start; GetGUIPos reads it on every call, so text labels
	/// can only be added once Start has run.
	/// </summary>
	private Camera guiCamera;

	/// <summary>
	/// Copied into each new text label. Each coroutine pass subtracts Time.fixedDeltaTime, so at a
	/// fixedDeltaTime of 0.02 the default 2.0 lasts 100 passes.
	/// </summary>
	public float fLivingTime = 2.0f;
	/// <summary>
	/// Added to a label's vertical offset once per pass, scaled by Time.timeScale, so labels stop
	/// rising while the game is paused at timeScale 0.
	/// </summary>
	public float fUpSpeed = 1.0f;
	
	/// <summary>
	/// Active text labels in creation order; AddElement appends and only UpdateElements removes, so
	/// the last entry is always the newest.
	/// </summary>
	List<ElementProperty> m_vElements = new List<ElementProperty>();

	void Start () {
		GameObject camera = GameObject.Find("Camera");
		if (camera != null)
		{
			guiCamera = camera.GetComponent<Camera>();
		}
	
		StartCoroutine("UpdateElements");
	}

	IEnumerator UpdateElements()
	{	
		while(true)
		{
			// Removals are gathered here and applied after the loop, so the index loop over
			// m_vElements never skips an entry.
			List<ElementProperty> removeEleList = new List<ElementProperty>();

			for (int i = 0; i < m_vElements.Count; ++i)
			{
				ElementProperty ep = m_vElements[i];
				// A label whose anchor or label object was destroyed elsewhere is dropped without
				// being moved.
				if ((ep.goAttach != null) && (ep.goElement != null))
				{
					//  delay time
					if (ep.fLivingTime <= 0.0f)
					{
						Destroy(ep.goElement);
						removeEleList.Add(ep);
					}
					else
					{
						// The position is rebuilt from the anchor on every pass, so a label
						// follows its anchor, plus the fixed 50-unit side shift and the
						// accumulated rise.
						Vector3 guiPos = GetGUIPos(ep.goAttach);

						if (ep.ePosType == ElementProperty.ElePos.EP_Left)
						{
							guiPos.x -= 50;
						}
						else if (ep.ePosType == ElementProperty.ElePos.EP_Right)
						{
							guiPos.x += 50;
						}
						guiPos.y += ep.fDeltaY;
						ep.goElement.transform.position = guiPos;

						// With fUpSpeed 1 and timeScale 1, a label sits 60 units above its start
						// after 60 passes.
						ep.fDeltaY += fUpSpeed * Time.timeScale;
						ep.fLivingTime -= Time.fixedDeltaTime;
					}
				}
				else
				{
					removeEleList.Add(ep);
				}
			}

			foreach (ElementProperty ele in removeEleList)
			{
				Destroy(ele.goElement);
				m_vElements.Remove(ele);
			}

			// Yielding 0 resumes the loop on the next frame.
			yield return 0;
		}
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void AddElement(ElementProperty.ElePos posType, string sDesc)
	{
		// The anchor is a child of this object at its origin, so text labels start at the
		// manager's own position.
		GameObject goAttach = new GameObject("attach");
		goAttach.transform.parent = this.transform;
		goAttach.transform.localPosition = new Vector3(0, 0, 0);
		
        UILabel label = NGUITools.AddWidget<UILabel>(goAttach);
		if (label != null)
		{
			label.font = this.m_BigFont;
			label.effectStyle = UILabel.Effect.Shadow;
			label.text = sDesc;
            label.MakePixelPerfect();
            label.transform.parent = goAttach.transform;
			label.transform.localPosition = new Vector3(20, -28, -1);
		}

		Vector3 guiPos = GetGUIPos(goAttach);

        float fHeight = 30.0f;
		ElementProperty newElement = new ElementProperty();
		newElement.ePosType = posType;
		newElement.goAttach = goAttach;
		newElement.goElement = label.gameObject;
		newElement.fLivingTime = fLivingTime;
		newElement.fHeight = fHeight;
		newElement.goElement.transform.position = guiPos;
		
		// This shift changes only the local guiPos, which the stacking loop below uses as the base
		// position for moved labels.
		if (newElement.ePosType == ElementProperty.ElePos.EP_Left)
		{
			guiPos.x -= 50;
		}
		else if (newElement.ePosType == ElementProperty.ElePos.EP_Right)
		{
			guiPos.x += 50;
		}
		m_vElements.Add(newElement);

		List<ElementProperty> delEles = new List<ElementProperty>();

		ElementProperty prev = new ElementProperty();
		float prevPos = 1000000.0f;
		int i = m_vElements.Count;
		// Walks from the newest label to the oldest. When an older neighbour's offset is within
		// fHeight of the next one's, it is pushed up by fHeight, placed with its y set to that raw
		// offset, and its lifetime is shortened slightly. Example: new label at 0 and the previous
		// one at 10 give a gap of 10, under 30, so the previous one moves to 40, and the next
		// older one is then compared against 40.
		for (int pos = i-1; pos >= 0; --pos)
		{
			if (pos>0)
			{
				float diff = Mathf.Abs(m_vElements[pos-1].fDeltaY-m_vElements[pos].fDeltaY);
				if (diff < fHeight)
				{
					ElementProperty node = m_vElements[pos-1];
					Vector3 v = guiPos;
					node.fDeltaY += fHeight;
					v.y = node.fDeltaY;
					node.goElement.transform.position = v;
					node.fLivingTime -= Time.smoothDeltaTime;
				}
				
			}
		}
	}

	/// <summary>
	/// Projects the anchor to screen space and back through guiCamera; the screen z keeps the
	/// depth, so the returned point lies on the same camera ray.
	/// </summary>
	Vector3 GetGUIPos(GameObject goAttach)
	{
		Vector3 v = guiCamera.WorldToScreenPoint(goAttach.transform.position);
		return guiCamera.ScreenToWorldPoint(v);
	}

	public void NotifyMissing(GameObject goAttach)
	{
		// The temporary node sits 5 units in front of the target, which is the same z offset the
		// number popups use.
		GameObject tempObj = new GameObject();		
		tempObj.name = "tempNode";
		tempObj.transform.parent = goAttach.transform;		
		tempObj.transform.localPosition = new Vector3(0, 0, -5);
		
		int id = 7;
		
		UISprite icon;
		GameObject atlasObj = (GameObject)Instantiate( Resources.Load("Atlases/BattleScene Atlas", typeof(GameObject)));
        if (atlasObj != null)
        {
            atlasObj.name = "BattleSceneAtlas";
            atlasObj.transform.parent = tempObj.transform;
            UIAtlas atlas = atlasObj.GetComponent<UIAtlas>();
            // The sprite is taken by list index from the atlas prefab's sprite list.
            icon = NGUITools.AddSprite(tempObj, atlas, atlas.spriteList[id].name);
            if (icon)
            {
                icon.MakePixelPerfect();
            }
			StartCoroutine(DoShowNumber(tempObj, false));
        }
		// Set even when the atlas prefab fails to load.
		Globals.Instance.BattleManager.m_bSkillFinish = true;
	}
		
	public void AddElement(GameObject goAttach, int number, bool big)
	{
		List<GameObject> eleList = new List<GameObject>();
		eleList.AddRange (GetCombinationNumberGO (number));
		if (eleList.Count <= 0) return;

		float height;
		GameObject goElement = GetPerfectElement(eleList, out height);
		if (goElement)
		{
			goElement.transform.position = goAttach.transform.position + new Vector3(0, 0, -5);
			
			// Random.Range with int bounds excludes the upper bound, so this is 0 to 4; 0 keeps
			// the centred offset and 1 to 4 nudge the number up, down, right, or left and slightly
			// up by 30 units.
			int posType = UnityEngine.Random.Range(0, 5);
			if (posType == 1)
			{
				goElement.transform.position = goAttach.transform.position + new Vector3(0, 30, -5);
			}
			else if (posType == 2)
			{
				goElement.transform.position = goAttach.transform.position + new Vector3(0, -30, -5);
			}
			else if (posType == 3)
			{
				goElement.transform.position = goAttach.transform.position + new Vector3(30, 0, -5);
			}
			else if (posType == 4)
			{
				goElement.transform.position = goAttach.transform.position + new Vector3(-30, 10, -5);
			}
			if (big)
			{
				// A critical hit adds the crit backing prefab under the number, 30 units below it
				// and 2 units behind.
				GameObject criBase = (GameObject)Instantiate(m_CritBasePerfab);
				criBase.transform.parent = goElement.transform;
				criBase.transform.localPosition = new Vector3(0, -30, 2);
				criBase.transform.localRotation = new Quaternion(0, 0, 0, 0);
				UISprite sprite = criBase.GetComponent<UISprite>();
				if (sprite)
				{
					sprite.MakePixelPerfect();
				}
			}
		}
		
		StartCoroutine(DoShowNumber(goElement, big));
	}
	
	/// <summary>
	/// DoScale waits only 0.1 s before returning, so each 0.2 s tween starts before the previous
	/// one ends. The object is destroyed about 0.7 s after the call, 0.1 s into the 0.5 s shrink.
	/// </summary>
	IEnumerator DoShowNumber(GameObject go, bool big)
	{
		yield return StartCoroutine(DoScale(go, big ? 2.5f : 1.3f, 0.2f));	
		yield return StartCoroutine(DoScale(go, 1.0f, 0.2f));
		yield return new WaitForSeconds(0.4f);

		iTween.ScaleTo (go, new Vector3 (0.4f, 0.4f, 0.4f), 0.5f);
		yield return new WaitForSeconds (0.1f);
		DestroyImmediate (go.gameObject);
	}
	
	IEnumerator DoScale(GameObject go, float scale, float time)
	{
		iTween.ScaleTo(go, new Vector3(scale, scale, 1), time);
		yield return new WaitForSeconds(0.1f);
	}
 		
	/// <summary>
	/// Returns the sign object first, then one object per digit from most to least significant. A
	/// negative number gets a red minus sign and is negated; zero and positive numbers get a green
	/// plus sign.
	/// </summary>
	List<GameObject> GetCombinationNumberGO(int number)
	{
		List<GameObject> eleList = new List<GameObject>();
		List<int> numList = new List<int>();

		int temp = number;
		if (temp < 0)
		{
			GameObject iconRed = (GameObject)Instantiate(Resources.Load("Common/BattleNumber/Red/-"));
			eleList.Add(iconRed);
			temp = -temp;
		}
		else
		{
			GameObject iconGreen = (GameObject)Instantiate(Resources.Load("Common/BattleNumber/Green/+"));
			eleList.Add(iconGreen);
		}
		// Digits are collected least significant first and read back in reverse. Example: 305
		// gives 5, 0, 3, which are added as 3, 0, 5.
		while (temp / 10 > 0)
		{
			numList.Add(temp%10);
			temp /= 10;
		}
		numList.Add(temp % 10);
		
		for (int i=numList.Count-1; i>=0; i--)
		{
			GameObject iconNum = null;
			// Red digits are used for number <= 0, so zero shows a green plus sign followed by a
			// red 0.
			if (number <= 0)
			{
				iconNum = Globals.Instance.IconManager.GetBattleNumberIcon(numList[i]);
			}
			else
			{
				iconNum = Globals.Instance.IconManager.GetBattleGreenNumberIcon(numList[i]);
			}
			if (iconNum != null)
			{
				eleList.Add(iconNum);
			}
		}
		return eleList;
	}

	/// <summary>
	/// Every element must carry a UISprite, because the layout reads each one without a check. Each
	/// slot is 0.8 of the sprite's x scale wide, and the row is centred on the new parent. Example:
	/// three sprites with x scale 20 give slots of 16 and a total of 48, so their centres are -16,
	/// 0 and 16. height returns the largest y scale.
	/// </summary>
	public GameObject GetPerfectElement(List<GameObject> eleList, out float height)
	{
		GameObject go = new GameObject("BattleNumberElement");

		float sum = 0;
		foreach (GameObject ele in eleList)
		{
			UISprite sprite = ele.GetComponent<UISprite>();
			if (sprite != null)
			{
				sum += sprite.transform.localScale.x * 0.8f;
			}
		}

		float pos = -sum / 2;

		GameObject goSign = eleList[0];
		UISprite spriteSign = goSign.GetComponent<UISprite>();
		height = spriteSign.transform.localScale.y;

		pos += spriteSign.transform.localScale.x * 0.8f / 2;
		goSign.transform.parent = go.transform;
		goSign.transform.localPosition = new Vector3(pos, 0, 0);

		for (int i = 1; i < eleList.Count; ++i)
		{
			GameObject goNumber = eleList[i];
			UISprite spriteNum = goNumber.GetComponent<UISprite>();

			if (spriteNum.transform.localScale.y > height)
			{
				height = spriteNum.transform.localScale.y;
			}

			// Each centre is the previous centre plus half the previous slot and half this slot.
			pos = pos + spriteNum.transform.localScale.x * 0.8f / 2 + spriteSign.transform.localScale.x * 0.8f / 2;
			goNumber.transform.parent = go.transform;
			goNumber.transform.localPosition = new Vector3(pos, 0, 0);

			spriteSign = spriteNum;
		}

		return go;
	}
}
