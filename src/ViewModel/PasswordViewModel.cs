namespace JalsaNor.ViewModel
{
    /// <summary>
    /// Password dialog ViewModel class
    /// </summary>
    public class PasswordViewModel : ControlViewModelBase
    {
        /// <summary>
        /// The user whose password is asked; null until SetUser.
        /// </summary>
        private string user;

        /// <summary>
        /// Gets or sets a value indicating whether the password was confirmed with OK.
        /// </summary>
        public bool PasswordSet { get; set; }

        /// <summary>
        /// Gets the label of the password box, naming the user once set.
        /// </summary>
        public string PassLabel
        {
            get { return this.user == null ? "Password" : "Password - " + this.user; }
        }

        /// <summary>
        /// Sets the user whose password is asked.
        /// </summary>
        /// <param name="user">The user.</param>
        public void SetUser(string user)
        {
            this.user = user;
            RaisePropertyChanged("PassLabel");
        }

        protected override void OkClick()
        {
            PasswordSet = true;
            RaiseCloseRequested(true);
        }

        protected override void CancelClick()
        {
            RaiseCloseRequested(false);
        }
    }
}
