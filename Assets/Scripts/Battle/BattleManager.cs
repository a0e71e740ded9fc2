/*
 * Plays back battle results received as protobuf messages, turning them into timed scene
 * animations for normal (including new-guide), PVP and beach-head battles. Each public Start
 * method prepares BattleSceneUI, passes fighter info flipped when the winner is 1, records
 * analytics and starts a coroutine. The coroutines walk rounds, then actions, then messages in
 * order, dispatching each message by type to NetReceiver handlers. Pacing comes from short waits
 * plus the public m_bSkillFinish flag, which is cleared before every message and must be true
 * again before the next action. UI steps are synchronised by assigning a callback on BattleSceneUI
 * and polling a local flag each frame until it fires.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ProjectM;
using myth;

// 战斗管理
public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Pacing gate polled by the coroutines before every action and cleared before every message.
    /// In this class only the Start methods and the round-30 check set it true, so moving to the
    /// next action depends on other code setting it once a skill has played.
    /// </summary>
    public bool m_bSkillFinish;

    /// <summary>
    /// Replaced wholesale with the list from TutorialBattleResult.Set by Start and
    /// SetTutorialBattleResult, not appended to.
    /// </summary>
    public List<BattleResultProto> m_BattleResult = new List<BattleResultProto>();

    [HideInInspector]
	public bool isInPVP;

    [HideInInspector]
	public int m_PVPSilverIncomes = -1;

    //------------是否是抵抗战斗	
    private bool isResistBattle;

	// Use this for initialization
	void Start () {
        // Reloads the result list from the id that SetTutorialBattleResult stored; without the key
        // the list keeps its initial empty contents.
        if(PlayerPrefs.HasKey("KDSG_LEADER_PARTY"))
        {
            int id = PlayerPrefs.GetInt("KDSG_LEADER_PARTY");
            TutorialBattleResult tutorialBattles = new TutorialBattleResult();
            m_BattleResult.Clear();
            m_BattleResult = tutorialBattles.Set(PlayerPrefs.GetInt("KDSG_LEADER_PARTY"));
        }
        else
        {
            Utility.DebugLogWarning(" no KDSG_LEADER_PARTY key ");
        }
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Stores the id in PlayerPrefs so a later Start rebuilds the same list, and rebuilds
    /// m_BattleResult immediately as well.
    /// </summary>
    public void SetTutorialBattleResult(int id) {

        Utility.DebugLogWarning("SetTutorialBattleResult id  "+id);
        PlayerPrefs.SetInt("KDSG_LEADER_PARTY", id);

        TutorialBattleResult tutorialBattles = new TutorialBattleResult();
        m_BattleResult.Clear();
        m_BattleResult = tutorialBattles.Set(id);
    }

    /// <summary>
    /// Both callers treat a null result as an unrecognised message.
    /// </summary>
    private ProtoBuf.IExtensible ParseMessage(BattleMessageProto msg)
    {
        return ProjectM.BattleMessageDeserializer.Instance.Deserialize(msg);
    }

    /// <summary>
    /// A null parse logs an error and returns before the switch, so no handler runs. Type 1 goes to
    /// the start-skill handler, type 2 to the attack handler and type 3 to the cure handler; the
    /// last two both cast to BeEffectProto. Any other type only logs a warning.
    /// </summary>
    private void ProcessMessage(BattleMessageProto msg)
    {
        ProtoBuf.IExtensible message = ParseMessage(msg);
        if (message == null)
        {
            UnityEngine.Debug.LogError("Unknow msg: " + msg.type);
            return;
        }
        switch (msg.type)
        {
            case 1:   
                StartSkillProto sitem = message as StartSkillProto;
                NetReceiver.Instance.ActBattleStartSkill(sitem);
                break;
            case 3:
                BeEffectProto bitem = message as BeEffectProto;
                NetReceiver.Instance.ActBattleBeCure(bitem);
                break;

            case 2:
                BeEffectProto eitem = message as BeEffectProto;
                NetReceiver.Instance.ActBattleBeAttack(eitem);
                break;

             default:
                 Utility.DebugLogWarning("Unknown msg type: " + msg.type, this);
                 break;
        }
    }

    /// <summary>
    /// Reports whether a start-skill message needs an extra wait after its action. For example, if
    /// the skill's first action particle has skillType 3 and duration 1.5, the method returns true
    /// with 1.5. No skill data, an empty particle array or skillType 0 returns false, and callers
    /// then ignore the default duration of 2.
    /// </summary>
    private bool IsMassSkill(myth.BattleMessageProto msg, out float duration)
    {
        duration = 2;
        ProtoBuf.IExtensible message = ParseMessage(msg);
        if (message == null)
        {
            return false;
        }
        StartSkillProto startSkill = message as StartSkillProto;
        bool isMass = false; 
        SkillDataBase skillData = Globals.Instance.SkillDataManager.GetSkillData(startSkill.skillId); 
        if (skillData != null)
        {
            if (skillData.m_ActionParticle != null && skillData.m_ActionParticle.Length > 0) 
            { 
                if (skillData.m_ActionParticle[0].skillType != 0)
                {
                    isMass = true;
                    duration = skillData.m_ActionParticle[0].duration;
                } 
            }
        }
        return isMass; 
    }

    IEnumerator DoBattleDetail(BattleResultProto br, bool bNewGuide, int num)
    {
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;

        // 变换卡牌
        bool bFinish = false;
        // The card change runs only when there are changes. Playback then waits until
        // m_OnChangeCardFinish reports true.
        if (br.changeCards != null && br.changeCards.Count > 0)
        {

            battleSceneUI.BattleChangeCard(br.changeCards);
            battleSceneUI.m_OnChangeCardFinish = (finish) => { bFinish = finish; };
            while (!bFinish)//Wait for card animation.
                yield return 0;
        }
       
        // ShowRound reuses the change-card callback as its done signal. bFinish is reset so that a
        // true left over from the card change does not skip this wait.
        bFinish = false;
        battleSceneUI.ShowRound(num);      
        battleSceneUI.m_OnChangeCardFinish = (finish) => { bFinish = finish; };

        while (!bFinish)
            yield return 0;

        int roundIndex = 0;
        foreach (BattleRoundProto round in br.battleRounds)
        {
            //Switch View
            roundIndex++;
            battleSceneUI.SetRoundCound(roundIndex);
            foreach (BattleActionProto action in round.battleActions)
            {
                // Each action waits until the previous action's skills report completion.
                while (!m_bSkillFinish)
                    yield return 0;

                yield return new WaitForSeconds(0.1f);
                
                float fMassDuration = 0;
                bool bMassSkill = false;

                Utility.DebugLog("battleMessages sizes:" + action.battleMessages.Count, this);
                // Example: an action holding one type-1 message and one type-2 message waits 0.1
                // s, processes both, and waits 0.2 s after the type-1 message. If that skill is a
                // mass skill, it then waits for the skill's duration.
                foreach (BattleMessageProto msg in action.battleMessages)
                {
                    m_bSkillFinish = false;
                    ProcessMessage(msg);

                    Utility.DebugLog("type:" + msg.type, this);
                    if (msg.type == 1)//StartSkillMsg
                    {
                        bMassSkill = IsMassSkill(msg, out fMassDuration);

                        yield return new WaitForSeconds(0.2f);
                    }
                }
                // bMassSkill and fMassDuration are overwritten by every type-1 message, so only
                // the last start skill in the action decides this wait.
                if (bMassSkill)
                {
                    yield return new WaitForSeconds(fMassDuration);
                }
            }
        }

        bool bEnd = false;

        // Only exactly 30 rounds forces the flag true, so the following wait passes at once; with
        // 29 rounds it still waits for the last skill.
        if (roundIndex == 30)//battle round is over 30 that losing while enemy still alive. 
        {
            m_bSkillFinish = true;
        }

        while (!m_bSkillFinish)
            yield return 0;

		//End View
        yield return new WaitForSeconds(0.5f); 
		// The callback is assigned before BattleOver, so a report made during that call is still
		// caught.
		battleSceneUI.m_OnBattleOver = (bOver) => { bEnd = bOver; };
		battleSceneUI.BattleOver(br.winner);
		while (!bEnd)
			yield return 0;

		// New-guide battles skip the continue and result screens and advance the guide step
		// instead.
		if (!bNewGuide)
		{
			if (br.winner == 0)
			{
				battleSceneUI.BattleContinue();
			}
			else
			{
				Globals.Instance.GUIListener.OnBattleResultUIShow(false, battleSceneUI.m_totalPrice);
			}
		}
		else 
		{
			Utility.DebugLogWarning(">>>>new guide battle over next step");
			Globals.Instance.GUIListener.newGuideUI.OnStep();      
		}

		Utility.DebugLog("battle over:", this);
	}
 
    /// <summary>
    /// Setting the flag true lets the first action start without waiting. New-guide battles report
    /// -1 to analytics instead of the winner.
    /// </summary>
    public void StartBattle(BattleResultProto br, bool bNewGuide, int num = -1)
    {
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
        
        m_bSkillFinish = true;  
        battleSceneUI.StartBattle();

        bool flipped = false;
        if (br.winner == 1)
        {
            flipped = true;
        }
        else
        {
            flipped = false;
        }
        battleSceneUI.SetFighterInfo(br.fighters, flipped);
        if(false == bNewGuide)
             Globals.Instance.DataAnalysisManager.CollectBattleResult(br.winner);
        else
             Globals.Instance.DataAnalysisManager.CollectBattleResult(-1);
        StartCoroutine(DoBattleDetail(br, bNewGuide, num));
    }


    /// <summary>
    /// If pvpUI is null, the coroutine exits before showing the battle scene.
    /// </summary>
    IEnumerator DoPVPBattleDetail(HegemonyBattleResultProto br)
    {
        PVPUI pvpUI = Globals.Instance.GUIListener.pvpUI;
        if (pvpUI == null)
        {
            yield break;
        }



		Globals.Instance.GUIListener.OnBattleSceneUIShow(true);
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;

        battleSceneUI.OnPVPBattleShow(pvpUI.m_TargetInfo.sandboxInfo.sandboxInfo, br.stimulated);

        // The two branches are exclusive: without stimulation playback waits for the card change,
        // and with it playback shows the stimulate animation and waits for that instead.
        if (!br.stimulated)
        {
            bool finishChangeCard = false;
            battleSceneUI.m_OnChangeCardFinish = (finish) => { finishChangeCard = finish; };
            
            while (!finishChangeCard)
                yield return 0;
        }

        if (br.stimulated)
        {
            bool bFinish = false;
            battleSceneUI.ShowStimulate();
            battleSceneUI.m_OnPVPStimulateFinish = (finish) => { bFinish = finish; };
            while (!bFinish)
                yield return 0;
        }
        
        yield return new WaitForSeconds(0.5f);
        int roundIndex = 0;
        foreach (BattleRoundProto round in br.battleResult.battleRounds)
        {
            //Switch View
            roundIndex++;
            battleSceneUI.SetRoundCound(roundIndex);
            foreach (BattleActionProto action in round.battleActions)
            {
                while (!m_bSkillFinish)
                    yield return 0;
                
                yield return new WaitForSeconds(0.1f);
                
                float fMassDuration = 0;
                bool bMassSkill = false;

                foreach (BattleMessageProto msg in action.battleMessages)
                {
                    m_bSkillFinish = false;
                    ProcessMessage(msg);                   

                    if (msg.type == 1)//StartSkillMsg
                    {
                        bMassSkill = IsMassSkill(msg, out fMassDuration);
                        yield return new WaitForSeconds(0.2f);       
                    }
                }
                if (bMassSkill)
                {
                    yield return new WaitForSeconds(fMassDuration);
                }
            }
        }

        while (!m_bSkillFinish)
            yield return 0;

        //End View
        yield return new WaitForSeconds(0.5f); 
        bool bEnd = false;

        // In PVP the music stops before BattleOver; the beach-head flow stops it afterwards.
        Globals.Instance.SoundManager.StopBattleMusic();

        battleSceneUI.m_OnBattleOver = (bOver) => { bEnd = bOver; };
        battleSceneUI.BattleOver(br.battleResult.winner);
        while (!bEnd)
            yield return 0;
      
        // Both branches pass the silver and rank experience from the PVP result; only the first
        // argument depends on the winner.
        if (br.battleResult.winner == 0)
        {
			Globals.Instance.GUIListener.OnBattleResultUIShow(true, br.silver, br.rankExp);
        }
        else
        {
			Globals.Instance.GUIListener.OnBattleResultUIShow(false, br.silver, br.rankExp);
        }

        while (Globals.Instance.GUIListener.pvpUI == null)	yield return 0;

        if (br.box != null)
            Globals.Instance.GUIListener.pvpUI.ShowPvPBattleBox(br.box);
    }

    /// <summary>
    /// Enters the battle scene and sets up fighters synchronously; the coroutine handles the timed
    /// playback.
    /// </summary>
    public void StartPVPBattle(HegemonyBattleResultProto br)
    {       
		Globals.Instance.GUIListener.EnterBattleScene();
        Globals.Instance.GUIListener.OnBattleSceneUIShow(true);
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
		
        m_bSkillFinish = true; 
    
        bool flipped = false;
        if (br.battleResult.winner == 1)
        {
            flipped = true;
        }
        else
        {
            flipped = false;
        }

        battleSceneUI.SetFighterInfo(br.battleResult.fighters, flipped);

        // PVP analytics receive the winner as a string.
        Globals.Instance.DataAnalysisManager.CollectData_NormalPVP(br.battleResult.winner.ToString());

        StartCoroutine(DoPVPBattleDetail(br));
    }


    /// <summary>
    /// The change-card callback is registered before OnBeachHeadBattleShow, then a fixed 2 s pause
    /// follows before the first round.
    /// </summary>
    IEnumerator DoBeachHeadBattleDetail(BattleResultProto br,bool stimulated)
    {
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
        
        bool bFinish = false;
        battleSceneUI.m_OnChangeCardFinish = (finish) => { bFinish = finish; };
        battleSceneUI.OnBeachHeadBattleShow(br.fighters, stimulated);
        while (!bFinish)
            yield return 0;
       
        yield return new WaitForSeconds(2);
        int roundIndex = 0;
        foreach (BattleRoundProto round in br.battleRounds)
        {
            //Switch View
            roundIndex++;
            battleSceneUI.SetRoundCound(roundIndex);
            foreach (BattleActionProto action in round.battleActions)
            {
                while (!m_bSkillFinish)
                    yield return 0;

                yield return new WaitForSeconds(0.1f);
                
                float fMassDuration = 0;
                bool bMassSkill = false;

                foreach (BattleMessageProto msg in action.battleMessages)
                {
                    m_bSkillFinish = false;
                    ProcessMessage(msg);
                    
                    if (msg.type == 1)//StartSkillMsg
                    {
                        bMassSkill = IsMassSkill(msg, out fMassDuration);
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                if (bMassSkill)
                {
                    yield return new WaitForSeconds(fMassDuration);
                }
            }
        }

        while (!m_bSkillFinish)
            yield return 0;

        //End View
        yield return new WaitForSeconds(0.5f); 
        bool bEnd = false;
        battleSceneUI.m_OnBattleOver = (bOver) => { bEnd = bOver; };
        battleSceneUI.BattleOver(br.winner);
        while (!bEnd)
            yield return 0;

        Globals.Instance.SoundManager.StopBattleMusic();

        // bEnd is reused here as the signal that the result screen has closed.
        bEnd = false;
        if (br.winner == 0)
        {
            Globals.Instance.GUIListener.OnBattleResultUIShow(true,0);
        }
        else
        {
            Globals.Instance.GUIListener.OnBattleResultUIShow(false,0);
        }


        BattleResultUI battleResultUI = Globals.Instance.GUIListener.battleResultUI;
        // The beach-head layout is applied only when the winner is non-zero.
        if (br.winner != 0)
            battleResultUI.OnBeachHeadLayout();

        // The callback stores the inverse of bShow, so the loop ends when the result UI reports
        // that it is hidden.
        battleResultUI.m_BattleResultShow = (bShow) => { bEnd = !bShow; };
        while (!bEnd)
            yield return 0;

		// Only after the result screen closes does the flow return to the main UI and open the
		// beach-head occupy UI.
		Globals.Instance.GUIListener.EnterMainUI(false);
		Globals.Instance.GUIListener.OnBeachHeadOccupyUIShow(true);
    }

    public void StartBeachHeadBattle(BattleResultProto br, bool stimulated)
    {       
		// The main info UI is closed before the battle scene is shown.
		Globals.Instance.GUIListener.CloseMainInfoUI();

        Globals.Instance.GUIListener.OnBattleSceneUIShow(true);
        BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
        
        m_bSkillFinish = true;
        
        
        bool flipped = false;
        if (br.winner == 1)
        {
            flipped = true;
        }
        else
        {
            flipped = false;
        }        
        battleSceneUI.SetFighterInfo(br.fighters, flipped);

        // Example: StartResistBattle sets the flag, so this call skips the BeachHeadConquer record
        // and clears the flag. A direct call afterwards records the conquer normally.
        if (!isResistBattle)
        {
            Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BeachHeadConquer, br.winner.ToString());
        }
        else
        {
            isResistBattle = false;
        }

        StartCoroutine(DoBeachHeadBattleDetail(br,stimulated));
    }

    /// <summary>
    /// The order matters: the flag must be set before StartBeachHeadBattle reads it. The
    /// BeachHeadFreedom record is made after the playback coroutine has started.
    /// </summary>
    public void StartResistBattle(BaseResistanceBattleResultProto proto)
    {
        isResistBattle = true;

        StartBeachHeadBattle(proto.battleResult, proto.stimulated);

        Globals.Instance.DataAnalysisManager.CollectData(DataAnalysisManager.DataAnalysisType.BeachHeadFreedom,proto.battleResult.winner.ToString());
      
    }
}
