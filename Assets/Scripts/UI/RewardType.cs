// Money kinds in a battle reward's items (BattleBalanceUI: 2 gold, 3 silver).
public enum RewardType
{
    /// <summary>
    /// Must stay 3 to match the money kind in reward items.
    /// </summary>
    silver = 3,
}
