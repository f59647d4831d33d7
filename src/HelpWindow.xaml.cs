using System.Windows;
using System.Windows.Controls;
using JalsaNor.Util;
using JalsaNor.ViewModel;

namespace JalsaNor
{
    /// <summary>
    /// help window
    /// </summary>
    public partial class HelpWindow : Window
    {
        /// <summary>
        /// constructor
        /// </summary>
        public HelpWindow()
        {
            // The text block starts empty, so help text must be set in textHelp after this call.
            InitializeComponent();
        }

        /// <summary>
        /// constructor showing the help of a tab
        /// </summary>
        /// <param name="helpType">The tab.</param>
        public HelpWindow(HelpType helpType) : this()
        {
            var helpViewModel = new HelpViewModel(helpType);
            Title = helpViewModel.TitleLabel;
            textHelp.Text = helpViewModel.HelpDescription;
            Closed += (s, e) => helpViewModel.UnregisterEvents();
        }
    }
}
