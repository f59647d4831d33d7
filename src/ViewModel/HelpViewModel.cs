using JalsaNor.Util;
using JalsaNor.Properties;

namespace JalsaNor.ViewModel
{
    /// <summary>
    /// Help ViewModel class
    /// </summary>
    public class HelpViewModel : ControlViewModelBase
    {
        /// <summary>
        /// Gets the title label.
        /// </summary>
        /// <value>The title label.</value>
        public string TitleLabel
        {
            get { return Resources.Help; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpViewModel"/> class.
        /// </summary>
        /// <param name="helptype">The helptype.</param>
        public HelpViewModel(HelpType helptype)
        {
            // The text is fixed at construction from the help type; changing the language
            // afterwards does not reload it.
            this.HelpDescription = Utility.GetHelpDescription(helptype);
        }
    }
}
