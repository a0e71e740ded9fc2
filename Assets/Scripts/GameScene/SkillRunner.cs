/*
 * Plays one skill between a caster and a target. On the caster it starts the action animation and
 * action particles. On the target it plays hit particles and shows the damage number and
 * health-bar change, then sets BattleManager.m_bSkillFinish. m_data must be set before Start. When
 * there is a target, Start begins either the hit path or, for area skills, the mass path, and
 * NotifyStartSkill runs the caster side. Update destroys the runner once every action particle has
 * played, every hit point is marked and more than 3 seconds have passed.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkillRunner : MonoBehaviour {
    public SkillDataBase m_data;
    public Actor m_actor;
    public Actor m_target;
    public int m_id;
    public BattleArgs m_BattleArgs;

    public SkillRunner.SkillFinishDelegate m_SkillFinishDelegate;
    /// <summary>
    /// Starts at -1; after the first Update it holds the seconds since that frame.
    /// </summary>
    protected float m_timer;
    /// <summary>
    /// Incremented once per action particle in DoNotifyStartSkill and compared with
    /// m_ActionParticle.Length in SkillEnd.
    /// </summary>
    protected int m_actionParticleCount;
    protected int m_hitParticleCount;
    protected int m_modelEffectCount;
    /// <summary>
    /// One flag per m_hitInfo entry, set when that hit point's effect plays.
    /// </summary>
    protected bool[] m_playedHitEffect;
    protected bool bStarted = false;

    // Use this for initialization
    protected virtual void Start()
    {
        this.m_timer = -1f;
        this.m_playedHitEffect = new bool[this.m_data.m_hitInfo.Length];
        for (int i = 0; i < this.m_playedHitEffect.Length; i++)
        {
            this.m_playedHitEffect[i] = false;
        }
        // Without a target only the caster side runs. Hit particles take priority. The mass path
        // runs only when there are no hit particles and at least one action particle has a
        // skillType other than None.
        if (this.m_target != null)
        {
            if (this.m_data.m_HitParticle.Length > 0)
            {
                this.m_target.m_animController.PlayAnim("Hurt", WrapMode.Once);
                // m_BattleArgs.hitPoint selects the m_hitInfo entry to play.
                this.NotifyHitEffect(this.m_BattleArgs.hitPoint, this.m_target);
            }
            else if (this.m_data.m_ActionParticle.Length > 0)
            {
                bool mass = false;
                for (int j = 0; j < this.m_data.m_ActionParticle.Length; j++)
                {
                    if (this.m_data.m_ActionParticle[j].skillType != MassSkillType.None)
                    {
                        mass |= true;
                    }
                }
                if (mass)
                {
                    this.m_target.m_animController.PlayAnim("Hurt", WrapMode.Once);
                    this.NotifyMassEffect(this.m_target);
                }
            }
        }
        this.bStarted = true;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Destroy takes effect at the end of the frame, so the timer below still advances this
        // frame.
        if (this.SkillEnd)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        float t = this.m_timer;
        // The first Update lifts -1 to 0 before adding deltaTime, so the timer counts from the
        // first frame rather than from -1.
        if (this.m_timer < 0f)
        {
            this.m_timer = 0f;
        }
        this.m_timer += Time.deltaTime;
    }

    /// <summary>
    /// True when all action particles are counted, every hit flag is set and m_timer exceeds 3.
    /// With an empty m_hitInfo the flag check passes at once, so two played action particles end
    /// the runner after 3 seconds.
    /// </summary>
    protected virtual bool SkillEnd
    {
        get {
            bool bDone = true;
            for (int i = 0; i < this.m_playedHitEffect.Length; i++ )
            {
                if (!m_playedHitEffect[i])
                {
                    bDone = false;
                }
            }
            return this.m_actionParticleCount >= this.m_data.m_ActionParticle.Length && bDone && this.m_timer > 3f;            
        }
    }

    /// <summary>
    /// Never waits, so the whole body runs in the frame the coroutine starts. It marks the hit
    /// point, plays each listed hit particle on the target, shows the number, updates the health
    /// bar, then reports the skill finished either now or after a delay.
    /// </summary>
    IEnumerator PlayEffectWaitforStarted(int hitPoint, Actor target)
    {
        // A null array means Start has not run; the skill is still reported finished, with no
        // effects.
        if (m_playedHitEffect == null)
        {
            Utility.DebugLog("HitEffect is Null", this);
            Globals.Instance.BattleManager.m_bSkillFinish = true;
            yield break;
        }
        // An out-of-range hit point also reports the skill finished without effects.
        if (hitPoint >= m_playedHitEffect.Length)
        {
            Globals.Instance.BattleManager.m_bSkillFinish = true;
            yield break;
        }
        if (m_data.end_Clip != null)
        {
            Globals.Instance.SoundManager.PlayAudioClip(m_data.end_Clip, null, 1f, false);
        }

        m_playedHitEffect[hitPoint] = true;
        EffectSystem.ParticleEffect pEffect = null;

        float fDuration = 0f;
        // Each entry of m_hitEffects indexes m_HitParticle, placed at z -10 from the target, so
        // {0, 2} plays m_HitParticle[0] and [2]. fDuration ends as the longest duration among
        // them, and pEffect keeps the last one played.
        for (int i = 0; i < m_data.m_hitInfo[hitPoint].m_hitEffects.Length; ++i)
        {
            ParticleData pd =  m_data.m_HitParticle[m_data.m_hitInfo[hitPoint].m_hitEffects[i]];
            pEffect = target.m_effectSystem.PlayParticleEffect(pd, new Vector3(0f, 0f, -10f), Quaternion.identity, false);
            if (pd.duration > fDuration)
            {
                fDuration = pd.duration;
            }
        }

        // Type 2 shows a miss. Any other type shows changeHp, and type 1 sets the flag passed to
        // AddElement.
        if (m_BattleArgs.type == 2)
        {
            Globals.Instance.PopupNumberManager.NotifyMissing(target.gameObject);
        }
        else
        {
            Globals.Instance.PopupNumberManager.AddElement(target.gameObject, m_BattleArgs.changeHp, ((int)m_BattleArgs.type) == 1 ? true : false);
        }

        // Type 3 also plays the first hit particle of skillDataArg, if it has one.
        if (this.m_BattleArgs.type == 3)
        {
            SkillDataBase sdBase = this.m_BattleArgs.skillDataArg;
            if(sdBase != null && sdBase.m_HitParticle.Length > 0)
                target.m_effectSystem.PlayParticleEffect(sdBase.m_HitParticle[0], new Vector3(0f, 0f, -10f), Quaternion.identity, false);
        }
        Globals.Instance.GUIListener.battleSceneUI.SetBloodbar(m_BattleArgs.slot, m_BattleArgs.hp, m_BattleArgs.reward);

        // If the last hit particle has a ParticleSystem, the finish waits for the longest hit
        // duration, or 0.5 seconds for cures; otherwise it is reported immediately.
        if (pEffect != null && pEffect.m_particleSystem != null)
        {
            float delay = fDuration;
            if (this.m_BattleArgs.bCure)
            {
                delay = 0.5f;
            }
            StartCoroutine(DoSkillFinish(delay));
        }
        else
        {
            Globals.Instance.BattleManager.m_bSkillFinish = true;
        }
    }

    public void NotifyHitEffect(int hitPoint, Actor target)
    {
        StartCoroutine(PlayEffectWaitforStarted(hitPoint, target));
    }

    public void NotifyMassEffect(Actor target)
    {
        StartCoroutine(DoNotifyMassEffect(target));
    }
    /// <summary>
    /// Mass path: end sound, a 0.5-second wait, then the number, the health bar and the finish
    /// flag. No hit particle plays and no m_playedHitEffect flag is set here.
    /// </summary>
    IEnumerator DoNotifyMassEffect(Actor target)
    {
        if (m_data.end_Clip != null)
        {
            Globals.Instance.SoundManager.PlayAudioClip(m_data.end_Clip, null, 1f, false);
        }
        yield return new WaitForSeconds(0.5f);

        if (m_BattleArgs.type == 2)
        {
            Globals.Instance.PopupNumberManager.NotifyMissing(target.gameObject);
        }
        else
        {
            Globals.Instance.PopupNumberManager.AddElement(target.gameObject, m_BattleArgs.changeHp, ((int)m_BattleArgs.type) == 1 ? true : false);
        }
        Globals.Instance.GUIListener.battleSceneUI.SetBloodbar(m_BattleArgs.slot, m_BattleArgs.hp, m_BattleArgs.reward);
        Globals.Instance.BattleManager.m_bSkillFinish = true;
    }

    public void NotifyStartSkill(bool bBottom)
    {
        StartCoroutine( DoNotifyStartSkill(bBottom) );
    }

    /// <summary>
    /// Waits only the first action particle's time, then starts the caster's action animation and
    /// plays every action particle together. Each one is counted for SkillEnd.
    /// </summary>
    IEnumerator DoNotifyStartSkill(bool bBottom)
    {
        if (this.m_data.m_ActionParticle != null
            && this.m_data.m_ActionParticle.Length > 0)
        {
            float delay = this.m_data.m_ActionParticle[0].time;
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
        }

        this.m_actor.m_animController.PlayAnim(this.m_data.m_Action.actionName, WrapMode.Once);
        if (this.m_data.m_ActionParticle != null
            && this.m_data.m_ActionParticle.Length > 0)
        {
            int count = this.m_data.m_ActionParticle.Length;
            for (int i = 0; i < count; ++i)
            {
                MassSkillType skillType = m_data.m_ActionParticle[i].skillType;
                if (skillType == MassSkillType.None)
                {
                    // Placed relative to the caster because attach is false here. The y offset is
                    // +30 when bBottom and -30 otherwise, in front by z -10.
                    EffectSystem.ParticleEffect pEffect = this.m_actor.m_effectSystem.PlayParticleEffect(m_data.m_ActionParticle[i], bBottom ? new Vector3(0f, 30f, -10f) : new Vector3(0f, -30f, -10f), Quaternion.identity, false);
                    if (pEffect != null)
                    {
                        Quaternion rot = Quaternion.identity;
                        if (bBottom) {
                            rot.eulerAngles = new Vector3(0f, 0f, 180f);
                        }
                        else {
                            rot.eulerAngles = new Vector3(0f, 0f, 0f);
                        }
                        // Overrides the identity rotation passed above: bBottom turns the particle
                        // 180° about z.
                        pEffect.m_particleSystem.transform.localRotation = rot;
                    }
                }
                else if (skillType == MassSkillType.MassSkill_Enemy)
                {
                    // Area particles sit 255 units from the caster at z +20. With bBottom, Enemy
                    // goes to +y and Mate to -y, and without it the two swap; Middle stays level
                    // with the caster.
                    this.m_actor.m_effectSystem.PlayParticleEffect(m_data.m_ActionParticle[i], bBottom ? new Vector3(0f, 255f, 20f) : new Vector3(0f, -255f, 20f), Quaternion.identity, false);
                }
                else if (skillType == MassSkillType.MassSkill_Mate)
                {
                    this.m_actor.m_effectSystem.PlayParticleEffect(m_data.m_ActionParticle[i], bBottom ? new Vector3(0f, -255f, 20f) : new Vector3(0f, 255f, 20f), Quaternion.identity, false);
                }
                else if (skillType == MassSkillType.MassSkill_Middle)
                {
                    this.m_actor.m_effectSystem.PlayParticleEffect(m_data.m_ActionParticle[i], new Vector3(0f, 0f, 20f), Quaternion.identity, false);
                }
                
                // Counted for every entry, including skill types that none of the branches above
                // place.
                m_actionParticleCount++;
            }

            // The start sound plays only when the skill has action particles.
            if (m_data.start_Clip != null)
            {
                Globals.Instance.SoundManager.PlayAudioClip(m_data.start_Clip, null, 1f, false);
            }
        }
    }

    /// <summary>
    /// Sets m_bSkillFinish after delay seconds. The hit path uses it to hold the finish until its
    /// particles have played.
    /// </summary>
    public IEnumerator DoSkillFinish(float delay)
    {
        Utility.DebugLog("DoSkillFinish delay:" + delay, this);
        yield return new WaitForSeconds(delay);
        Globals.Instance.BattleManager.m_bSkillFinish = true;
        Utility.DebugLogWarning("DoSkillFinish set skillfinfsh true", this);
    }

    public delegate void SkillFinishDelegate(bool bFinish);
}
