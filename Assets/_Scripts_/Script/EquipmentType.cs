// Kind of an accumulated-login reward (rewardCard.type): a hero card, whose icon opens the card's detail.
public enum EquipmentType
{
    /// <summary>
    /// AccumulateLoginUI compares rewardCard.type with this value to make hero icons clickable.
    /// </summary>
    E_EquipmentType_Hero = 0,
}
