// What onIntroduceUIShow's second argument asks for when it only closes the intro comic.
public enum ONLY_SHOW_UI
{
    /// <summary>
    /// Keep this at 0, the value that argument takes for closing.
    /// </summary>
    CLOSE = 0,
}
