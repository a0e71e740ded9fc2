using UnityEngine;

// Drives the actor's UnityEngine.Animation: plays a named clip with a wrap mode, and after a one-shot clip goes back to "Idle".
public class MyAnimController : MonoBehaviour
{
    private Animation m_Anim;
    private string m_Current;
    private WrapMode m_Mode;

    public void InitAnim()
    {
        m_Anim = GetComponentInChildren<Animation>();
        PlayAnim("Idle", WrapMode.Loop);
    }

    public void PlayAnim(string name, WrapMode mode)
    {
        if (m_Anim == null)
            return; // an actor without a model (the main player's state holder)
        AnimationState state = m_Anim[name];
        state.wrapMode = mode;
        // Setting time to 0 restarts a clip that is already playing.
        state.time = 0;
        if (state.clip != null)
            m_Anim.clip = state.clip;
        m_Anim.Play();
        m_Current = name;
        m_Mode = mode;
    }

    public void Stop()
    {
        if (m_Anim != null)
            m_Anim.Stop();
        m_Current = null;
    }

    void Update()
    {
        // m_Current is null before InitAnim, after Stop, and when there is no Animation.
        if (m_Current == null)
            return;
        AnimationState state = m_Anim[m_Current];
        // A Once clip ends when its time passes its length or it stops playing, and then Idle
        // loops again. Loop clips never switch back by themselves.
        if (m_Mode == WrapMode.Once && (state.time >= state.length || !m_Anim.IsPlaying(m_Current)))
            PlayAnim("Idle", WrapMode.Loop);
    }
}
