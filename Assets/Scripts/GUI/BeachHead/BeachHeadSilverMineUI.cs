/*
 * Empty MonoBehaviour; its Start and Update hooks both do nothing.
 */
using UnityEngine;

public class BeachHeadSilverMineUI : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
