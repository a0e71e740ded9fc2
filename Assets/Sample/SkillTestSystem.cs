/*
 * Plays the assigned particle prefab at the main player's effect origin when the click handler is
 * called.
 */
using UnityEngine;

public class SkillTestSystem : MonoBehaviour {
	
	public GameObject particle;

	public void onStartParticleClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain main = player.m_property.m_mainPro;

		player.m_effectSystem.PlayParticleEffect_Test(particle, new Vector3(0,0,0),Quaternion.identity);
	}
}
