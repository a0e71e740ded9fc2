using UnityEngine;
using Mario2D.Battle;

using Com.Proto;
using Com.Game.Module ;
using Com.Game.Data ;
using Mario2D.Battle.Logic;

public class UIBattleSlot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
