// RewardItemProto.type: 0 a card, 1 an item (as the server sends them).
public enum RewardItemType
{
    /// <summary>
    /// These values are compared with raw server numbers, so renumbering breaks matching.
    /// </summary>
    CARD = 0,
    ITEM = 1,
}
