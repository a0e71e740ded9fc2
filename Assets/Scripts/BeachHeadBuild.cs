// States of a card row in the beach-head building's card list (ItemBeachHeadSelectCard.SetData): a card to tick or ticked,
// or a card shown greyed with a tip (SS_NoBuild: string 85, the card is in a building; SS_FullBuild: string 86).
public class BeachHeadBuild
{
    public enum CardState
    {
        CS_Normal = 0,
        CS_Selected = 1,
    }

    /// <summary>
    /// SlotState starts at 2 so its values never equal CardState's 0 and 1.
    /// </summary>
    public enum SlotState
    {
        SS_NoBuild = 2,
        SS_FullBuild = 3,
    }
}
