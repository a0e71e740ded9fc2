// Where a skill's action particle plays (SkillRunner): on the caster only, or across the enemy side, the own side or the middle of the field.
public enum MassSkillType
{
    /// <summary>
    /// Zero, the value of an unset field, plays on the caster only.
    /// </summary>
    None = 0,
    MassSkill_Enemy,
    MassSkill_Mate,
    MassSkill_Middle,
}
