using UnityEngine;

public class BattleSandboxSlotInfo : MonoBehaviour {

	/// <summary>
	/// -1 is the default until an ID is assigned.
	/// </summary>
	public int m_InstID = -1;
	public int m_armID = -1;
	
	// 友方Y标记
	public bool bFriend = false;
	public bool bLeader = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
