// Hit types of BeEffectProto.type as SkillRunner reads them (0 hit, 1 big number, 2 miss); a crit plays skill 10000's hit effect.
public static class attackType
{
    /// <summary>
    /// Must stay distinct from the values 0 to 2 listed above.
    /// </summary>
    public const int crit = 3;
}
