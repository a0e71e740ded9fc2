/*
 * Plays this object's clip once at random intervals and turns on deferred lighting and hard
 * shadows each time it starts. Start prepares the clip and the first wait, Update counts time and
 * restarts it, and CloseShadow undoes OpenShadow using the intensity saved in Start.
 */
using UnityEngine;

public class AnimRandomLoop : MonoBehaviour
{
    public Camera mainCamera;
    public Light dLight;
    public float interval = 3f;

    private float dIntensity;
    private Animation anim;
    public float t=0f;
    public float realIval = 3f;

    void Start()
    {

        if (mainCamera == null)
        {
            mainCamera = GameObject.Find("Main Camera").camera;
        }
        if (dLight != null)
        {
            dIntensity = dLight.intensity;
        }

        anim = animation;
        anim.Stop();
        anim.playAutomatically = false;
        anim[anim.clip.name].wrapMode = WrapMode.Once;
        
        // The first wait covers the whole clip plus interval, e.g. 2 + 3 = 5 seconds; later waits
        // come from interval to 1.5 times interval only.
        realIval = interval + anim[anim.clip.name].length;
    }


    void Update()
    {
        if (t < realIval)
        {
            t += Time.deltaTime;
        }
        else
        {
            // Playback restarts at a random point within the first two thirds of the clip.
            anim[anim.clip.name].time = UnityEngine.Random.Range(0, anim[anim.clip.name].length * 2 / 3);
            realIval = UnityEngine.Random.Range(interval, 1.5f * interval);
            t = 0;
            anim.Play();
            OpenShadow();
        }
    }

    public void OpenShadow()
    {
        mainCamera.renderingPath = RenderingPath.DeferredLighting;
        light.shadows = LightShadows.Hard;
        if (dLight != null)
        {
            dLight.intensity = 0.6f;
        }
    }

    public void CloseShadow()
    {
        mainCamera.renderingPath = RenderingPath.Forward;
        light.shadows = LightShadows.None;
        if (dLight != null)
        {
            dLight.intensity = dIntensity;
        }
    }


    public void DoNothing()
    {

    }
}
