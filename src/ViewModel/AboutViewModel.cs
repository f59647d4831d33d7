using System;
using System.Windows;
using Commands;
using JalsaNor.Util;
using JalsaNor.Properties;

namespace JalsaNor.ViewModel
{
    /// <summary>
    /// About ViewModel class
    /// </summary>
    public class AboutViewModel : ControlViewModelBase
    {
        /// <summary>
        /// Gets the title label.
        /// </summary>
        /// <value>The title label.</value>
        public string TitleLabel
        {
            get { return Resources.About; }
        }

        /// <summary>
        /// Gets the version label.
        /// </summary>
        /// <value>The version label.</value>
        public string VersionLabel
        {
            get
            {
                try
                {
                    // Any failure reading the version shows an empty label instead of breaking the
                    // About window.
                    return $"{Resources.Version} {Utility.GetSoftwareVersion(true)}";
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the copyright label.
        /// </summary>
        /// <value>The copyright label.</value>
        public string CopyrightLabel
        {
            get { return $"© 2025 {Resources.Copyright_And_or_its_affiliates}"; }
        }
        
        /// <summary>
        /// Gets the trademark label.
        /// </summary>
        /// <value>The trademark label.</value>
        public string TrademarkLabel
        {
            get { return Resources.GE_is_a_trademark_of_General_Electric_Company_and_is_used_under_trademark_license; }
        }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string URL
        {
            get { return "https://www.vendor.example"; }
        }

        protected override void OkClick()
        {
            // Overrides the base so OK closes the dialog with a true result instead of only ending
            // the edit.
            RaiseCloseRequested(true);
        }
    }
}
