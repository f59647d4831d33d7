using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalsaNor
{
    /// <summary>
    /// Password window to prompt for user and password
    /// </summary>
    public partial class PasswordWindow : Window
    {
        //boolean to indicate whether password was set
        public bool PasswordSet;

        //user
        protected string User;

        /// <summary>
        /// constructor
        /// </summary>
        public PasswordWindow()
        {
            //set the password set state to false to start
            PasswordSet = false;

            // PasswordSet stays false unless OK or Enter is used, so closing by Cancel or the
            // title bar reads as not confirmed. Call SetUser only after this, since passLabel does
            // not exist until InitializeComponent runs.
            InitializeComponent();
        }

        /// <summary>
        /// set flag that indicates password has been set
        /// and close this window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            //set the password set flag
            PasswordSet = true;

            //close this window
            Close();
        }

        /// <summary>
        /// close password window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Leaves PasswordSet false so the caller can tell a cancelled prompt from a confirmed
            // one, including an empty password.
            Close();
        }

        /// <summary>
        /// when window loads set focus on password box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            //set focus on password box
            passwordBox1.Focus();
        }

        /// <summary>
        /// wait for the enter key to be pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasswordBox1KeyDown(object sender, KeyEventArgs e)
        {
            //if the enter key is pressed, similate OK button press
            if (e.Key == Key.Return)
                OkClick(this, null);
        }

        /// <summary>
        /// set the user whose password is being set
        /// </summary>
        /// <param name="user"></param>
        public void SetUser(string user)
        {
            //save the user
            User = user;

            //update the label
            passLabel.Content += " - " + User;
        }
    }
}
