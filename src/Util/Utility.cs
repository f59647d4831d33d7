using JalsaNor.Properties;

namespace JalsaNor.Util
{
    /// <summary>
    /// Helpers shared by the view models.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Gets the help text of a tab.
        /// </summary>
        /// <param name="helpType">The tab.</param>
        /// <returns>The help text.</returns>
        public static string GetHelpDescription(HelpType helpType)
        {
            switch (helpType)
            {
                case HelpType.HELP_CONNECT:
                    return Resources.HelpConnect;
                case HelpType.HELP_LOG:
                    return Resources.HelpLog;
                case HelpType.HELP_ONLINE:
                    return Resources.OnlineHelp;
                case HelpType.HELP_ACT_ONLINE:
                    return Resources.ActOnlineHelp;
                default:
                    return Resources.PromptHelp;
            }
        }

        /// <summary>
        /// Gets the version of the program.
        /// </summary>
        /// <param name="full">True for all four parts, false for major.minor.build.</param>
        /// <returns>The version as text.</returns>
        public static string GetSoftwareVersion(bool full)
        {
            var version = typeof(Utility).Assembly.GetName().Version;
            return version.ToString(full ? 4 : 3);
        }
    }
}
