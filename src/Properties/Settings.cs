using System.Collections.Specialized;
using System.Configuration;

namespace JalsaNor.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Gets the settings of the program.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Gets or sets the addresses connected to before.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public StringCollection ips
        {
            get { return (StringCollection)this["ips"]; }
            set { this["ips"] = value; }
        }

        /// <summary>
        /// Gets or sets the culture of the program's texts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string ApplicationCulture
        {
            get { return (string)this["ApplicationCulture"]; }
            set { this["ApplicationCulture"] = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the earlier version's settings are still to be
        /// carried over.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }
    }
}
