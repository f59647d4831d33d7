using System.Globalization;
using System.Resources;

namespace JalsaNor.Properties
{
    /// <summary>
    /// Strongly typed access to the localized strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        /// <summary>
        /// Gets the resource manager of this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ??
                       (resourceMan = new ResourceManager("JalsaNor.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        /// <summary>
        /// Gets or sets the culture of the strings; null means the thread's UI culture.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string similar to About.
        /// </summary>
        internal static string About
        {
            get { return ResourceManager.GetString("About", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Restart instruments restarts the unit's instrument servic....
        /// </summary>
        internal static string ActOnlineHelp
        {
            get { return ResourceManager.GetString("ActOnlineHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Could not connect to .
        /// </summary>
        internal static string CantConnect
        {
            get { return ResourceManager.GetString("CantConnect", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Command executed.
        /// </summary>
        internal static string CommandExecuted
        {
            get { return ResourceManager.GetString("CommandExecuted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Compressing logs....
        /// </summary>
        internal static string CompressingLogs
        {
            get { return ResourceManager.GetString("CompressingLogs", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Connected.
        /// </summary>
        internal static string Connected
        {
            get { return ResourceManager.GetString("Connected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Connecting....
        /// </summary>
        internal static string Connecting
        {
            get { return ResourceManager.GetString("Connecting", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to GE and/or its affiliates. All rights reserved..
        /// </summary>
        internal static string Copyright_And_or_its_affiliates
        {
            get { return ResourceManager.GetString("Copyright_And_or_its_affiliates", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Downloading logs: {0}%.
        /// </summary>
        internal static string DownloadingLogs
        {
            get { return ResourceManager.GetString("DownloadingLogs", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Error executing command.
        /// </summary>
        internal static string ErrorExecutingCommand
        {
            get { return ResourceManager.GetString("ErrorExecutingCommand", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Error transferring file.
        /// </summary>
        internal static string ErrorTransferingFile
        {
            get { return ResourceManager.GetString("ErrorTransferingFile", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Executing command....
        /// </summary>
        internal static string ExecutingCommand
        {
            get { return ResourceManager.GetString("ExecutingCommand", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Executing commands....
        /// </summary>
        internal static string ExecutingCommands
        {
            get { return ResourceManager.GetString("ExecutingCommands", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to File transferred.
        /// </summary>
        internal static string FileTransfered
        {
            get { return ResourceManager.GetString("FileTransfered", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to GE is a trademark of General Electric Company and is used....
        /// </summary>
        internal static string GE_is_a_trademark_of_General_Electric_Company_and_is_used_under_trademark_license
        {
            get { return ResourceManager.GetString("GE_is_a_trademark_of_General_Electric_Company_and_is_used_under_trademark_license", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Help.
        /// </summary>
        internal static string Help
        {
            get { return ResourceManager.GetString("Help", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Type or choose the unit's IP address and click Connect, o....
        /// </summary>
        internal static string HelpConnect
        {
            get { return ResourceManager.GetString("HelpConnect", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Choose where to save the log archive (.tgz) with the ... ....
        /// </summary>
        internal static string HelpLog
        {
            get { return ResourceManager.GetString("HelpLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TORBEREL Support Tool.
        /// </summary>
        internal static string JalsaNor
        {
            get { return ResourceManager.GetString("JalsaNor", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Click an item to run it on the unit and see its output: i....
        /// </summary>
        internal static string OnlineHelp
        {
            get { return ResourceManager.GetString("OnlineHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Phone: .
        /// </summary>
        internal static string Phone
        {
            get { return ResourceManager.GetString("Phone", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Type a shell command and press Enter to run it on the uni....
        /// </summary>
        internal static string PromptHelp
        {
            get { return ResourceManager.GetString("PromptHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Reboot executed.
        /// </summary>
        internal static string RebootExecuted
        {
            get { return ResourceManager.GetString("RebootExecuted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Language set; it applies from the next start..
        /// </summary>
        internal static string SetLanguage
        {
            get { return ResourceManager.GetString("SetLanguage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to System information.
        /// </summary>
        internal static string SystemInfo
        {
            get { return ResourceManager.GetString("SystemInfo", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The equipment is being restarted, please wait..
        /// </summary>
        internal static string The_equipment_is_being_restarted_please_wait
        {
            get { return ResourceManager.GetString("The_equipment_is_being_restarted_please_wait", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Version.
        /// </summary>
        internal static string Version
        {
            get { return ResourceManager.GetString("Version", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Wrong password.
        /// </summary>
        internal static string WrongPassword
        {
            get { return ResourceManager.GetString("WrongPassword", resourceCulture); }
        }
    }
}
