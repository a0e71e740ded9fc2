// Index in the card atlas's sprite list of each group's flag icon (the same indexes SingleCardUI uses for groups 0..3).
public enum STAR_LEVEL_ICON
{
    /// <summary>
    /// These are list positions, so reordering the atlas sprites changes the icons shown.
    /// </summary>
    STAR_LEVEL_ICON_Red = 2,
    STAR_LEVEL_ICON_Gold = 3,
    STAR_LEVEL_ICON_Blue = 4,
    STAR_LEVEL_ICON_Purple = 7,
}
