/*
 * FighterInfo holds one fighter's id, card, health and boss flag, filled from a FighterProto by
 * SetData. BattleArgs bundles the values that go with one battle event, such as hp change, slot,
 * skill and reward.
 */
using UnityEngine;
using PMProtocol;
using myth;

public class FighterInfo
{ 
    public int id;
    public int cardID;
    public int maxhp;
    public int hp;
    public bool isBoss;

    public void SetData(FighterProto info)
    {
        id = info.id;
        cardID = info.cardId;
        maxhp = (int)info.maxHp;
        hp = (int)info.hp;
        isBoss = info.isBoss;
    }
}

public class BattleArgs
{
    public int changeHp;
    public int type;   // FrameInfo type

    public int slot;
    public int hp;

    public bool bCure = false;

    public int hitPoint;

    public SkillDataBase skillDataArg = null;

    public myth.RewardItemProto reward = null;
}
