namespace JalsaNor.Util
{
    /// <summary>
    /// The tab whose help is shown.
    /// </summary>
    public enum HelpType
    {
        HELP_CONNECT,
        HELP_LOG,
        HELP_ONLINE,
        HELP_ACT_ONLINE,
        HELP_PROMPT
    }
}
