/*
 * Code-behind for the main window. It applies the saved UI culture, builds the MainViewModel that
 * serves as DataContext, and turns control events into calls on that view model. View-only work
 * stays here: resetting scroll positions, opening file, password, help and about dialogs, and
 * enabling login fields. The reboot action, the instrument restart and the command prompt first
 * show a modal PasswordWindow. The reboot itself runs on a BackgroundWorker, and its result is
 * reported back on the UI thread. Language changes raised by the view model are written back into
 * the application settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using JalsaNor.ViewModel;
using System.IO;
using System.Threading;
using System.Globalization;
using JalsaNor.Util;
using JalsaNor.Properties;

namespace JalsaNor.View
{
    /// <summary>
    /// Lógica interna para MainWindow.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Single view model for the window, also set as DataContext; every handler reads or writes
        /// its properties instead of touching bound controls directly.
        /// </summary>
        private readonly MainViewModel mainViewModel;
        public MainWindow()
        {
            // Culture is applied before the view model and InitializeComponent run, so resource
            // strings looked up during construction and XAML loading use it; an empty setting
            // leaves the system culture in place.
            var culture = Settings.Default.ApplicationCulture;

            if (!string.IsNullOrEmpty(culture))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                Properties.Resources.Culture = new CultureInfo(culture);
            }
            
            mainViewModel = new MainViewModel(culture);
            mainViewModel.OnLanguageChanged += LanguageChangedEvent;
            DataContext = mainViewModel;

            // Named controls such as comboIps exist only after InitializeComponent, so the
            // ItemsSource assignment below must follow it.
            InitializeComponent();
            comboIps.ItemsSource = Settings.Default.ips;

            // The command prompt starts locked; the first Return in the command box asks for a
            // password (see TextBox1KeyDown).
            mainViewModel.PromptLock = true;
        }

        /// <summary>
        /// Scrolls the first output pane to its top-left corner before clearing it, so the next
        /// command's output is not shown at the previous scroll offset; each diagnostic tree-item
        /// handler calls this before delegating.
        /// </summary>
        private void ResetCommandOutput()
        {
            scrollViewer1.ScrollToHome();
            scrollViewer1.ScrollToLeftEnd();
            mainViewModel.CmdOutputTextBlock = "";
        }

        private void ResetActionCommandOutput()
        {
            scrollViewer2.ScrollToHome();
            scrollViewer2.ScrollToLeftEnd();
            mainViewModel.CmdOutputTextBlockActions = "";
        }

        private void ResetPromptOutput()
        {
            scrollViewer3.ScrollToHome();
            scrollViewer3.ScrollToLeftEnd();
            mainViewModel.PromptTextBox = "";
        }

        private void ButtonConnectClick(object sender, RoutedEventArgs e)
        {
            // PasswordBox.Password is not bound, so it is copied into the view model here and must
            // be set before Connect reads it.
            mainViewModel.PassBoxPassword = passBox.Password;
            mainViewModel.Connect();
        }   

        private void WindowClosed(object sender, EventArgs e)
        {
            mainViewModel.Close();
        }

        private OpenFileDialog _dlg;

        private void LogfileDlgClick(object sender, RoutedEventArgs e)
        {
            // CheckFileExists is false so the user can name a new archive that does not exist yet;
            // the dialog starts from the current path.
            _dlg = new OpenFileDialog
            {
                CheckFileExists = false,
                DefaultExt = ".tgz",
                Filter = "TGZ|*.tgz",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                FileName = mainViewModel.TextPathText
            };

            var result = _dlg.ShowDialog();
            // ShowDialog returns a nullable bool; cancelling gives false and leaves TextPathText
            // unchanged.
            if (result == true)
            {
                var filename = _dlg.FileName;
                mainViewModel.TextPathText = filename;
            }
        }

        private void ButtonGetLogsClick(object sender, RoutedEventArgs e)
        {
            // With no target path the file dialog is shown first; if the user cancels and the path
            // is still empty, the check below returns without fetching logs.
            if (string.IsNullOrEmpty(mainViewModel.TextPathText))
            {
                LogfileDlgClick(this, null);
            }

            if (string.IsNullOrEmpty(mainViewModel.TextPathText))
                return;

            // The window's Dispatcher is passed so the view model can post progress back to the UI
            // thread.
            mainViewModel.GetLogsClick(dispatcher: this.Dispatcher);
        }

        private void ButDisconnectClick(object sender, RoutedEventArgs e)
        {
            mainViewModel.Disconnect();
        }

        private void DfTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.DfTreeItemSelected();
        }

        private void TopTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.TopTreeItemSelected();
        }

        private void PsTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.PsTreeItemSelected();
        }

        private void InfoTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.InfoTreeItemSelected();
        }

        private void Exit(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void NtpqTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.NtpqTreeItemSelected();
        }

        private void LastlogsTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.LastlogsTreeItemSelected();
        }


        /// <summary>
        /// Handles the MouseDoubleClick event of the MenuItemMouseDoubleClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void MenuItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Builds the path of the logs folder beside the executable and hands it to
            // Process.Start to open it.
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            Process.Start(dir);
        }

        /// <summary>
        /// Handles the OnLanguageChanged event of mainViewModel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="JalsaNor.ViewModel.ParameterEventArgs"/> instance containing the event data.</param>
        private void LanguageChangedEvent(object sender, ParameterEventArgs e)
        {
            // Events without parameters are ignored; otherwise the first parameter is stored as
            // the culture name that the constructor reads at startup.
            if (e.Parameters != null)
            {
                Settings.Default.ApplicationCulture = e.Parameters[0].ToString();
            }
        }

        private void RebootTreeItemSelected(object sender, RoutedEventArgs e)
        {
            // Owner makes the password dialog stay above this window; PasswordSet is checked
            // afterwards so a dismissed dialog does nothing.
            PasswordWindow passwordWindow = new PasswordWindow { Owner = this };
            passwordWindow.passwordViewModel.SetUser(mainViewModel.GetUser());
            passwordWindow.ShowDialog();

            if (passwordWindow.passwordViewModel.PasswordSet)
            {
                string password = passwordWindow.passwordBox1.Password;
                if (mainViewModel.VerifyPassword(password))
                {
                    // DoWork runs Reboot off the UI thread, and the captured retorno carries its
                    // result to RunWorkerCompleted. That handler is raised back on the UI thread
                    // when the worker is started from it, which lets it change tabs and show
                    // message boxes. On success the session is disconnected and the Connect tab
                    // selected.
                    BackgroundWorker worker = new BackgroundWorker();
                    var retorno = false;

                    worker.DoWork += (s, args) =>
                    {
                        retorno = mainViewModel.Reboot();
                    };

                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        if (retorno)
                        {
                            ButDisconnectClick(this, null);
                            tabConnect.IsSelected = true;
                            mainViewModel.StatusBarText = Properties.Resources.RebootExecuted;
                            MessageBox.Show(Properties.Resources.The_equipment_is_being_restarted_please_wait, Properties.Resources.SystemInfo);
                        }
                        else
                        {
                            mainViewModel.StatusBarText = Properties.Resources.ErrorExecutingCommand;
                            mainViewModel.CmdOutputTextBlockActions = Properties.Resources.ErrorExecutingCommand;
                        }
                    };
                    worker.RunWorkerAsync();
                }
                else
                {
                    // A wrong password never starts the worker; the message goes to both the
                    // status bar and the actions output pane.
                    mainViewModel.StatusBarText = Properties.Resources.WrongPassword;
                    mainViewModel.CmdOutputTextBlockActions = Properties.Resources.WrongPassword;
                }
            }
        }

        private void RestartInstrumentsTreeItemSelected(object sender, RoutedEventArgs e)
        {
            // Unlike reboot, the password is not verified here; it is passed straight to
            // RestartInstrument, which runs synchronously on the UI thread.
            ResetActionCommandOutput();
            PasswordWindow passwordWindow = new PasswordWindow { Owner = this };
            passwordWindow.passwordViewModel.SetUser(mainViewModel.GetUser());
            passwordWindow.ShowDialog();

            if (passwordWindow.passwordViewModel.PasswordSet)
            {
                string password = passwordWindow.passwordBox1.Password;
                
                mainViewModel.RestartInstrument(password);
            }
        }

        private void IfconfigTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();
            mainViewModel.IfconfigTreeItemSelected();
        }

        private void CheckBox1Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box enables the user and password fields and their labels;
            // CheckBox1Unchecked reverses exactly these four controls.
            userBox.IsEnabled = true;
            UserLabel.IsEnabled = true;
            passBox.IsEnabled = true;
            PassLabel.IsEnabled = true;
        }

        private void CheckBox1Unchecked(object sender, RoutedEventArgs e)
        {
            userBox.IsEnabled = false;
            UserLabel.IsEnabled = false;
            passBox.IsEnabled = false;
            PassLabel.IsEnabled = false;
        }

        private void OpenUploadLink(object sender, RoutedEventArgs e)
        {
            Process.Start("http://upload.example/pstupload/upload.php?key=YOUR_UPLOAD_KEY");
        }

        private void OpenDirLink(object sender, RoutedEventArgs e)
        {
            // Opens the folder containing the chosen archive path, if one is set; the selection in
            // textPath is then collapsed to its start either way.
            if (!string.IsNullOrEmpty(mainViewModel.TextPathText))
            {
                Process.Start(Path.GetDirectoryName(mainViewModel.TextPathText));
            }

            textPath.Select(0, 0);
        }

        private void OpenEmailLink(object sender, RoutedEventArgs e)
        {
            // The hyperlink's CommandParameter holds the address, and a mailto URI hands it to the
            // default mail client.
            var emailaddress = ((Hyperlink)sender).CommandParameter.ToString();
            Process.Start($"mailto:{emailaddress}");
        }

        private void TabLogGotFocus(object sender, RoutedEventArgs e)
        {
            // A default path is filled in only when none is set. It is built on the Desktop as the
            // info label's content, a comma, the local time as yyyyMMdd,HHmmss, and .tgz; a null
            // label content contributes an empty string.
            if (string.IsNullOrEmpty(mainViewModel.TextPathText))
            {
                var path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var date = DateTime.Now.ToString("yyyyMMdd,HHmmss");
                var filename = infoCfgLabel.Content + "," + date + ".tgz";
                var result = Path.Combine(path, filename);

                mainViewModel.TextPathText = result;
            }
        }

        private void OpenConnectHelpWindow(object sender, RoutedEventArgs e)
        {
            // Each help button opens the same modal HelpWindow and differs only in the HelpType
            // passed in.
            var window = new HelpWindow(HelpType.HELP_CONNECT) { Owner = this };
            window.ShowDialog();
        }

        private void OpenLogHelpWindow(object sender, RoutedEventArgs e)
        {
            var window = new HelpWindow(HelpType.HELP_LOG) { Owner = this };
            window.ShowDialog();
        }

        private void OpenOnlineHelpWindow(object sender, RoutedEventArgs e)
        {
            var window = new HelpWindow(HelpType.HELP_ONLINE) { Owner = this };
            window.ShowDialog();
        }

        private void OpenOnlineActionHelpWindow(object sender, RoutedEventArgs e)
        {
            var window = new HelpWindow(HelpType.HELP_ACT_ONLINE) { Owner = this };
            window.ShowDialog();
        }

        /// <summary>
        /// Handles the KeyDown event of the ComboIpsKeyDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void ComboIpsKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in the address combo box acts like clicking Connect.
            if(e.Key == Key.Return)
            {
                ButtonConnectClick(this, null);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the TextBox1KeyDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void TextBox1KeyDown(object sender, KeyEventArgs e)
        {
            // On Return, a locked prompt first asks for the password. A correct one clears
            // PromptLock for the rest of the window's life, since nothing here sets it back to
            // true. A wrong one writes a message into the prompt output.
            if (e.Key == Key.Return)
            {
                if (mainViewModel.PromptLock)
                {
                    // Open password pop-up
                    PasswordWindow passwordWindow = new PasswordWindow { Owner = this };
                    passwordWindow.passwordViewModel.SetUser(mainViewModel.GetUser());
                    passwordWindow.ShowDialog();

                    if (passwordWindow.passwordViewModel.PasswordSet)
                    {
                        string password = passwordWindow.passwordBox1.Password;
                        // If the password is correct then enable the prompt
                        if (mainViewModel.VerifyPassword(password))
                        {
                            mainViewModel.PromptLock = false;
                        }
                        else
                        {
                            mainViewModel.PromptTextBox = Properties.Resources.WrongPassword;
                        }
                    }
                }

                // Checked again after the unlock attempt, so the same Return press that unlocks
                // the prompt also runs the command; after a failed attempt the command is skipped
                // and the error message is left visible.
                if (!mainViewModel.PromptLock)
                {
                    // The prompt output is cleared and scrolled home before each command so only
                    // the latest result is shown.
                    ResetPromptOutput();
                    mainViewModel.ExecuteCommand(commandBox.Text);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the OpenPromptHelpWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OpenPromptHelpWindow(object sender, RoutedEventArgs e)
        {
            var window = new HelpWindow(HelpType.HELP_PROMPT) { Owner = this };
            window.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the OpenPromptAboutWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OpenPromptAboutWindow(object sender, RoutedEventArgs e)
        {
            var window = new AboutWindow { Owner = this };
            window.ShowDialog();
        }
    }
}
