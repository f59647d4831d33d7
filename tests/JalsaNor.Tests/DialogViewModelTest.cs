/*
 * xUnit tests for the dialog view models. They check the help text shown for each help type, and
 * the bool that each dialog's OK or Cancel command reports through CloseRequested, which a shared
 * helper captures.
 */
using JalsaNor.Properties;
using JalsaNor.Util;
using JalsaNor.ViewModel;
using Xunit;

namespace JalsaNor.Tests
{
    public class DialogViewModelTest
    {
        /// <summary>
        /// Subscribes to CloseRequested, runs the command synchronously, then unregisters. The
        /// result stays null if the command never raised the event, and Assert.True and
        /// Assert.False both fail on null.
        /// </summary>
        private static bool? CloseResult(ControlViewModelBase viewModel, System.Windows.Input.ICommand command)
        {
            bool? result = null;
            viewModel.CloseRequested += (s, e) => result = (bool?)e.Parameters[0];
            command.Execute(null);
            viewModel.UnregisterEvents();
            return result;
        }

        [Fact]
        public void HelpShowsTheTextOfEachTab()
        {
            Assert.Equal(Resources.HelpConnect, new HelpViewModel(HelpType.HELP_CONNECT).HelpDescription);
            Assert.Equal(Resources.HelpLog, new HelpViewModel(HelpType.HELP_LOG).HelpDescription);
            Assert.Equal(Resources.OnlineHelp, new HelpViewModel(HelpType.HELP_ONLINE).HelpDescription);
            Assert.Equal(Resources.ActOnlineHelp, new HelpViewModel(HelpType.HELP_ACT_ONLINE).HelpDescription);
            Assert.Equal(Resources.PromptHelp, new HelpViewModel(HelpType.HELP_PROMPT).HelpDescription);
        }

        [Fact]
        public void AboutOkClosesWithTrue()
        {
            var about = new AboutViewModel();
            Assert.True(CloseResult(about, about.OkCommand));
        }

        [Fact]
        public void PasswordOkConfirmsAndCancelDoesNot()
        {
            var password = new PasswordViewModel();
            // SetUser writes the user name into the label, so the user support gives the label
            // "Password - support".
            password.SetUser("support");
            Assert.Equal("Password - support", password.PassLabel);
            Assert.True(CloseResult(password, password.OkCommand));
            Assert.True(password.PasswordSet);

            // A fresh instance is used so that PasswordSet starts unset instead of keeping the
            // value from the OK run.
            password = new PasswordViewModel();
            Assert.False(CloseResult(password, password.CancelCommand));
            Assert.False(password.PasswordSet);
        }
    }
}
