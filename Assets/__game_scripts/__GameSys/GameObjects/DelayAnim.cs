/*
 * Loops this object's default clip at animSpeed, starting animStartTime seconds in;
 * DelayAnimStarter fills both fields before this Start runs.
 */
using UnityEngine;
using ProjectM;

public class DelayAnim : MonoBehaviour {

    public float animStartTime;
    public float animSpeed = 1f;

	void Start () {
        animation.Stop();
        animation.playAutomatically = false;
        animation[animation.clip.name].wrapMode = WrapMode.Loop;
        animation[animation.clip.name].speed = animSpeed;
        animation[animation.clip.name].time = animStartTime;
        animation.Play();
	}
}
