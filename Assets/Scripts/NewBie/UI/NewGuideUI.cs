using UnityEngine;
using System.Collections;
using myth;

// The new-player guide (GUI/NewGuideUI): a tip over the screens saying what to do at the current guide step, and the step's
// scene started: the intro comic, the two tutorial battles (BattleManager.m_BattleResult), the first card draw.
// OnStep reports the step done (C2S_GUIDE_NEXT); the server's echo comes back through StepChange. After the last step
// the guide reports 0, and the server's echo of 0 closes it.
public class NewGuideUI : MonoBehaviour
{
    public const int StepComic = 1, StepBattle1 = 2, StepBattle2 = 3, StepComicEnd = 4, StepDrawCard = 5;

    /// <summary>
    /// This is indexed by step number. Entry 0 is blank because step 0 ends the guide, and steps
    /// past the table show an empty tip.
    /// </summary>
    static readonly string[] Tips =
    {
        "",
        "Long ago, in a land at war...",
        "Your first battle: watch your heroes fight.",
        "A stronger enemy comes!",
        "The story goes on...",
        "Draw a card to strengthen your team.",
    };

    public UILabel m_TipLabel;
    public int m_Step;

    void Start()
    {
        transform.localScale = new Vector3(Globals.Instance.WidthScale, 1.0f, 1.0f);
    }

    // Entering the game in the middle of the guide.
    public void Init(int step)
    {
        StepChange(step);
    }

    public void StepChange(int step)
    {
        m_Step = step;
        Globals.Instance.GUIListener.inNewGuide = true;
        m_TipLabel.text = step < Tips.Length ? Tips[step] : string.Empty;
        // Each step runs its own coroutine, and its scene starts a frame later.
        StartCoroutine(DoStep(step));
    }

    // What the current step asked for is done; after the last one the player is on the main page, as after a login.
    public void OnStep()
    {
        // Steps below StepDrawCard report the next step. StepDrawCard and above report 0, which
        // closes the guide when the server echoes it.
        NetSender.Instance.SendGuideNext(m_Step >= StepDrawCard ? 0 : m_Step + 1);
        if (m_Step >= StepDrawCard)
        {
            Globals.Instance.GUIListener.EnterMainUI(true);
            Globals.Instance.GUIListener.OnFirstMainPageShow(UIMainPage.MainPageType.MPT_MainPage, false);
        }
    }

    // One frame later: a step arrives inside a server message's handling, while requests still wait for it.
    IEnumerator DoStep(int step)
    {
        yield return 0;

        GUIListener gui = Globals.Instance.GUIListener;
        if (step == StepComic || step == StepComicEnd)
        {
            gui.onIntroduceUIShow(true, step == StepComic ? 0 : 3);
        }
        else if (step == StepBattle1 || step == StepBattle2)
        {
            BattleManager battleMgr = Globals.Instance.BattleManager;
            // StepBattle1 uses result 0 and StepBattle2 uses result 1. StartBattle receives index
            // + 1, so 1 or 2.
            int index = step - StepBattle1;
            if (index >= battleMgr.m_BattleResult.Count)
            {
                OnStep(); // no tutorial battles on this device (the role was chosen elsewhere)
                yield break;
            }
            BattleResultProto battle = battleMgr.m_BattleResult[index];
            gui.EnterBattleScene();
            gui.OnBattleSceneUIShow(true);
            // the scene shows the team and the tutorial's enemies, then calls its guide hook: the battle is replayed
            gui.battleSceneUI.m_OnNewGuideStep = () => battleMgr.StartBattle(battle, true, index + 1);
            gui.battleSceneUI.OnShow(Stage(battle), true);
        }
        else if (step == StepDrawCard)
        {
            gui.EnterMainUI(false);
            NetSender.Instance.SendCardDrawActivityListCmd();
        }
        else
        {
            OnStep(); // a step this guide does not have: finish it
        }
    }

    // A tutorial battle as a stage's wave: its enemy fighters (slots 6-11) in the enemy slots.
    static StageStateProto Stage(BattleResultProto battle)
    {
        StageStateProto state = new StageStateProto();
        foreach (FighterProto f in battle.fighters)
        {
            // Fighters with ids below 6 are not added. Enemies always enter at level 1, whatever
            // their level in the result.
            if (f.id >= 6)
                state.currentBattleEnemies.Add(new StageBattleEnemyProto { slotId = f.id, cardId = f.cardId, level = 1, isBoss = f.isBoss });
        }
        return state;
    }
}
