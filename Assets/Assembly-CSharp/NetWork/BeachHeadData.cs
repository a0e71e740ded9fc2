// Beach-head numbers the requests use: the tokens one resistance costs (1, or 3 for a stimulated one).
public static class BeachHeadData
{
    /// <summary>
    /// Both are token counts. The stimulated cost is three times the plain one.
    /// </summary>
    public const int BEACH_HEAD_RESIST_ONE_TOKEN = 1;
    public const int BEACH_HEAD_RESIST_THREE_TOKEN = 3;
}
