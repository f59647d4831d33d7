using System.Windows;
using System.Windows.Controls;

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
    }
}
