// How the card-transform screen opens: NORMAL with no card chosen yet (instID -1, as the card bag opens it).
public enum CardTypeZhuanUI
{
    /// <summary>
    /// Passed as an int to OnCardZhuanUIShow by GetCardBtnInfo.
    /// </summary>
    NORMAL = -1,
}
