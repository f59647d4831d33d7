/*
 * Drives a remote session through the TorberelManager held in _torberel: a connect attempt creates
 * it, and the command, log, reboot, restart and prompt handlers all call into it. Long calls run
 * in a BackgroundWorker's DoWork on a worker thread. Its RunWorkerCompleted handler, raised back
 * on the UI thread, hides the progress bar mybar, writes the result into a text block or the
 * status bar and re-enables controls. A successful connect enables the log, prompt and online
 * tabs, and disconnect disables them, clears every output and relocks the prompt. Reboot,
 * instrument restart and the first prompt command each ask for a password through PasswordWindow
 * and check it with VerifyPassword before running, while Settings.Default keeps the saved
 * addresses and the chosen culture.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using JalsaNor.Properties;
using System.Windows.Input;

namespace JalsaNor
{
    public partial class MainWindow
    {

        /// <summary>
        /// Null until the first connect attempt, then replaced on every attempt. The command
        /// handlers below call it without a null check, so they rely on a connect attempt having
        /// created it.
        /// </summary>
        TorberelManager _torberel;
        /// <summary>
        /// Assigned a new dialog each time LogfileDlgClick runs; only the current call reads it.
        /// </summary>
        OpenFileDialog _dlg;

        /// <summary>
        /// This delegate matches UpdateStatusText so that TorberelManager can call it through the
        /// dispatcher given in SetCallback.
        /// </summary>
        public delegate void UpdateStatusTextDelegate(string texto);

        /// <summary>
        /// Write-only: it forwards to the statusText control, so it must be set on the UI thread.
        /// </summary>
        public string StatusBarText 
        {
            set { statusText.Text = value; }
        }

        /// <summary>
        /// Target of the UpdateStatusTextDelegate built in ButtonGetLogsClick. It touches a WPF
        /// control, which is why the window's dispatcher is handed over together with it.
        /// </summary>
        public void UpdateStatusText(string texto)
        {
            StatusBarText = texto;
        }

        /// <summary>
        /// Appended to the localized Phone resource in the constructor to form itemPhone's content.
        /// </summary>
        private string phone = "+00 00 0000-0000";
        /// <summary>
        /// True while the prompt needs a password. TextBox1KeyDown clears it after one verified
        /// password, and the constructor and ButDisconnectClick set it to true, so each new session
        /// must unlock the prompt again.
        /// </summary>
        private bool _promptLock;

        public MainWindow()
        {
            InitializeComponent();
            // The earlier version's settings are carried over once, before the list is read, so
            // no later save is replaced by them.
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }
            // The combo is bound to the saved address collection itself, and the connect handler
            // adds new addresses to that same collection.
            comboIps.ItemsSource = Settings.Default.ips;
            // Only the exact value "en-US" checks the English item; any other stored value checks
            // the pt-BR item.
            if (Settings.Default.ApplicationCulture == "en-US") enusitem.IsChecked = true;
            else ptbritem.IsChecked = true;
            _promptLock = true;
            itemPhone.Content = Properties.Resources.Phone + phone;

        }

        /// <summary>
        /// Scrolls back to the top-left and clears the text, so output from the previous command is
        /// not left showing while the new one runs.
        /// </summary>
        private void ResetCommandOutput()
        {
            scrollViewer1.ScrollToHome();
            scrollViewer1.ScrollToLeftEnd();
            cmdOutputTextBlock.Text = "";
        }
        
        private void ResetActionCommandOutput()
        {
            scrollViewer2.ScrollToHome();
            scrollViewer2.ScrollToLeftEnd();
            cmdOutputTextBlockActions.Text = "";
        }
        
        private void ResetPromptOutput()
        {
            scrollViewer3.ScrollToHome();
            scrollViewer3.ScrollToLeftEnd();
            promptTextBox.Text = "";
        }


        /// <summary>
        /// Controls are read here on the UI thread and packed into an object array, because DoWork
        /// runs on a worker thread and must not touch them. The array order is address, user,
        /// password, auth flag, and DoWork unpacks it by those indexes.
        /// </summary>
        private void ButtonConnectClick(object sender, RoutedEventArgs e)        
        {
            // Disabled first so that a second click cannot start a second connect while this one
            // runs; only a failed connect or a disconnect enables it again.
            buttonConnect.IsEnabled = false;
            var worker = new BackgroundWorker();

            statusText.Text = Properties.Resources.Connecting;
            mybar.Visibility = System.Windows.Visibility.Visible;

            worker.DoWork += (s, args) =>
            {
                var arr = (object[])args.Argument;              
                var ip = (string)arr[0];
                var user = (string)arr[1];
                var pass = (string)arr[2];
                // Index 3 holds the UseUserAuth check state; when it is false, the user and
                // password read at indexes 1 and 2 are not used.
                var auth = (bool)arr[3];

                // A new TorberelManager is made on each connect attempt, on the worker thread. The
                // completed handler reads it on the UI thread only after DoWork has finished.
                _torberel = new TorberelManager();
                if (auth)
                {
                    _torberel.SetInfo(ip, user, pass);
                }
                else
                {
                    // Without user authentication, null credentials are passed and TorberelManager
                    // decides how to log in.
                    _torberel.SetInfo(ip, null, null);
                }

                // Connect's boolean becomes args.Result, which the completed handler unboxes as
                // its success flag.
                args.Result = _torberel.Connect();
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (bool)args.Result;
                if (result)
                {
                    statusText.Text = Properties.Resources.Connected;
                    // The address saved and shown in the title is the combo text as it reads when
                    // the connect finishes.
                    var ipAddress = comboIps.Text;
                    // Only addresses not yet in the list are added and saved, so reconnecting to
                    // the same address leaves the saved list unchanged.
                    if (!Settings.Default.ips.Contains(ipAddress))
                    {
                        Settings.Default.ips.Add(ipAddress);
                        Settings.Default.Save();
                    }                   
                    tabLog.IsEnabled = true;
                    tabPrompt.IsEnabled = true;
                    // These settings keep the connection controls locked while a session is open;
                    // ButDisconnectClick reverses each of them.
                    buttonConnect.IsEnabled = false;
                    butDisconnect.IsEnabled = true;
                    tabOnline.IsEnabled = true;
                    comboIps.IsEnabled = false;
                    var id = _torberel.GetCfgId();
                    infoCfgLabel.Content = id;
                    Title += " - " + ipAddress + " - " + _torberel.GetUser();
                }
                else
                {
                    // On failure, only the connect button comes back; the tabs stay disabled and
                    // _torberel keeps the manager whose Connect failed.
                    buttonConnect.IsEnabled = true;
                    statusText.Text = Properties.Resources.CantConnect + comboIps.Text;  
                }
                
            };

            worker.RunWorkerAsync(new object[] { comboIps.Text, userBox.Text, passBox.Password, UseUserAuth.IsChecked});
        }

        private void WindowClosed(object sender, EventArgs e)
        {
             // _torberel stays null until the first connect attempt, so closing the window before that
             // has nothing to close.
             if (_torberel != null) _torberel.Disconnect();
        }

        private void LogfileDlgClick(object sender, RoutedEventArgs e)
        {
            // CheckFileExists is off because the path names a log archive to be written, not one
            // to be read. FileName starts from the current path so the dialog opens on the
            // proposed name.
            _dlg = new OpenFileDialog
                        {
                            CheckFileExists = false,
                            DefaultExt = ".tgz",
                            Filter = "TGZ|*.tgz",
                            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                            FileName = textPath.Text
                        };

            bool? result = _dlg.ShowDialog();

            // ShowDialog returns a nullable bool, so only an explicit true (OK) replaces the path;
            // cancelling keeps the old text.
            if (result == true)
            {
                string filename = _dlg.FileName;
                textPath.Text = filename;
            }


        }

        private void ButtonGetLogsClick(object sender, RoutedEventArgs e)
        {

            // With no target path, the file dialog is offered first. The second check stops here
            // if it was cancelled, so no transfer starts without a destination.
            if (textPath.Text == "")
            {
                LogfileDlgClick(this, null);
            }

            if (textPath.Text == "")
            {
                return;
            }

            var worker = new BackgroundWorker();
            mybar.Visibility = System.Windows.Visibility.Visible;
            statusText.Text = Properties.Resources.ExecutingCommands;
            worker.WorkerSupportsCancellation = false;
            // Disabled until the completed handler runs, so only one log transfer runs at a time
            // from this button.
            buttonGetLogs.IsEnabled = false;

            // Capture the window's Dispatcher here on the UI thread. TorberelManager gets it with the
            // callback so that progress text from the worker thread can be sent back to the status
            // bar, since the worker cannot touch WPF controls directly.
            var pdDispatcher = Dispatcher;
            worker.DoWork += (s, args) =>
                                {
                                    // The worker thread gets the saved culture, so
                                    // culture-dependent text produced on this thread, such as
                                    // resource lookups, follows the language chosen in the menu
                                    // even before a restart.
                                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
                                    new System.Globalization.CultureInfo(Settings.Default.ApplicationCulture);
                                    var UpdateProgressDelegate = new UpdateStatusTextDelegate(UpdateStatusText);                                    
                                    var arr = (object[]) args.Argument;
                                    var onlyCurrent = (bool) arr[0];
                                    var path = (string) arr[1];
                                    // SetCallback is called before GeraLogs so that progress
                                    // reported during the transfer already has a delegate and
                                    // dispatcher to reach the status bar.
                                    _torberel.SetCallback(UpdateProgressDelegate, pdDispatcher);
                                    args.Result = _torberel.GeraLogs(onlyCurrent, path);
                                };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (bool) args.Result;
                // GeraLogs' boolean selects between the transferred message and the error message.
                statusText.Text = result ? Properties.Resources.FileTransfered : Properties.Resources.ErrorTransferingFile;
                buttonGetLogs.IsEnabled = true;
            };
            // The OnlyCurrent check state and the path are read here on the UI thread; DoWork
            // unpacks them at indexes 0 and 1.
            worker.RunWorkerAsync(new object[] { OnlyCurrent.IsChecked, textPath.Text });
        }

        /// <summary>
        /// Returns the window to its state before connecting. RebootTreeItemSelected also calls it
        /// after a successful reboot. Clearing textPath makes TabLogGotFocus build a fresh default
        /// file name in the next session.
        /// </summary>
        private void ButDisconnectClick(object sender, RoutedEventArgs e)
        {
            _torberel.Disconnect();

            buttonConnect.IsEnabled = true;
            butDisconnect.IsEnabled = false;

            tabLog.IsEnabled = false;
            tabOnline.IsEnabled = false;
            tabPrompt.IsEnabled = false;

            comboIps.IsEnabled = true;
                   
            cmdOutputTextBlock.Text = "";
            cmdOutputTextBlockActions.Text = "";
            promptTextBox.Text = "";
            infoCfgLabel.Content = "";
            textPath.Text = "";
            // The next session's prompt asks for the password again.
            _promptLock = true;

            Title = Properties.Resources.JalsaNor;

        }

        /// <summary>
        /// Runs GetDf off the UI thread and shows its string in cmdOutputTextBlock. The Top, Ps,
        /// Info, Ntpq, LastLogs and Ifconfig handlers below follow the same pattern with a
        /// different TorberelManager call.
        /// </summary>
        private void DfTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetDf();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string) args.Result;
                cmdOutputTextBlock.Text = result;
                // The status is emptied rather than set to a done message; the output itself shows
                // that the command finished.
                statusText.Text = "";
            };
            
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same pattern as DfTreeItemSelected, calling GetTop.
        /// </summary>
        private void TopTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetTop();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string) args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same pattern, calling GetPs.
        /// </summary>
        private void PsTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetPs();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string) args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same pattern, calling GetInfo.
        /// </summary>
        private void InfoTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetInfo();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string) args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }        

    /// <summary>
    /// Ends the whole application rather than only closing this window.
    /// </summary>
    private void Exit(object sender, RoutedEventArgs e)
    {
      Application.Current.Shutdown();
    }

        /// <summary>
        /// Same pattern, calling GetNtpq.
        /// </summary>
        private void NtpqTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetNtpq();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string)args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same pattern, calling GetLastLogs.
        /// </summary>
        private void LastlogsTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetLastLogs();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string)args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }

        private void MenuItemMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            const string logFolder = "logs";
            // The folder is resolved against the application's base directory, not the working
            // directory, so it is the logs folder beside the program files.
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logFolder);

            // Given a directory path, Process.Start opens it through the shell's file browser.
            Process.Start(folder);
        }

        /// <summary>
        /// Saves the culture. The open window's text is not re-translated here, but the log worker
        /// in ButtonGetLogsClick picks up the new value on its next run. Both menu items are set so
        /// that only one appears checked.
        /// </summary>
        private void SetEnUs(object sender, RoutedEventArgs e)
        {
            Settings.Default.ApplicationCulture = "en-US";
            Settings.Default.Save();
            statusText.Text = Properties.Resources.SetLanguage;
            enusitem.IsChecked = true;
            ptbritem.IsChecked = false;
        }
        private void SetPtBr(object sender, RoutedEventArgs e)
        {
            Settings.Default.ApplicationCulture = "pt-BR";
            Settings.Default.Save();
            statusText.Text = Properties.Resources.SetLanguage;
            enusitem.IsChecked = false;
            ptbritem.IsChecked = true;
        }

    /// <summary>
    /// Asks for the password, verifies it, then reboots on a worker thread. The result goes into
    /// the captured local retorno instead of args.Result; the completed handler reads it only after
    /// DoWork has finished.
    /// </summary>
    private void RebootTreeItemSelected(object sender, RoutedEventArgs e)
    {
      var password = new PasswordWindow { Owner = this };
      password.ShowDialog();
      // PasswordSet false means the dialog was closed without entering a password, and nothing
      // happens.
      if (password.PasswordSet)
      {
        var plainpass = password.passwordBox1.Password;
        if (_torberel.VerifyPassword(plainpass))
        {
          var worker = new BackgroundWorker();
          var retorno = false;

          worker.DoWork += (s, args) =>
                           {
                             retorno = _torberel.Reboot();

                           };
          worker.RunWorkerCompleted += (s, args) =>
                                       {
                                         if (retorno)
                                         {
                                           // A successful reboot ends the session: the window is
                                           // disconnected and returned to the connect tab, because
                                           // the device is restarting.
                                           ButDisconnectClick(this, null);
                                           tabConnect.IsSelected = true;
                                           statusText.Text = Properties.Resources.RebootExecuted;
                                           MessageBox.Show(Properties.Resources.The_equipment_is_being_restarted_please_wait, Properties.Resources.SystemInfo);
                                         }
                                         else
                                         {
                                           statusText.Text = Properties.Resources.ErrorExecutingCommand;
                                           cmdOutputTextBlockActions.Text = Properties.Resources.ErrorExecutingCommand;
                                         }

                                       };
          worker.RunWorkerAsync();
        }
        else
        {
          statusText.Text = Properties.Resources.WrongPassword;
          cmdOutputTextBlockActions.Text = Properties.Resources.WrongPassword;
        }
      }
    }

        /// <summary>
        /// Same password gate as the reboot, but it also passes the current user to the dialog and
        /// clears the action output first. The result goes into both the status bar and the action
        /// output.
        /// </summary>
        private void RestartInstrumentsTreeItemSelected(object sender, RoutedEventArgs e)
        {

            ResetActionCommandOutput();
            var password = new PasswordWindow { Owner = this };
            password.SetUser(_torberel.GetUser());
            password.ShowDialog();
            if (password.PasswordSet)
            {
                var plainpass = password.passwordBox1.Password;
                if (_torberel.VerifyPassword(plainpass))
                {
                    var worker = new BackgroundWorker();
                    statusText.Text = Properties.Resources.ExecutingCommand;
                    mybar.Visibility = System.Windows.Visibility.Visible;
                    worker.DoWork += (s, args) =>
                    {
                        args.Result = _torberel.RestartInstrument();    
                    };
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        mybar.Visibility = System.Windows.Visibility.Hidden;
                        var result = (bool) args.Result;                        
                        if (result)
                        {
                            statusText.Text = Properties.Resources.CommandExecuted;
                            cmdOutputTextBlockActions.Text = Properties.Resources.CommandExecuted;
                        }
                        else
                        {
                            statusText.Text = Properties.Resources.ErrorExecutingCommand;
                            cmdOutputTextBlockActions.Text = Properties.Resources.ErrorExecutingCommand;
                        }
                    };

                    worker.RunWorkerAsync();
                }
                else
                {
                    statusText.Text = Properties.Resources.WrongPassword;
                    cmdOutputTextBlockActions.Text = Properties.Resources.WrongPassword;
                }
            }
        }

        /// <summary>
        /// Same pattern as DfTreeItemSelected, calling GetIfconfig.
        /// </summary>
        private void IfconfigTreeItemSelected(object sender, RoutedEventArgs e)
        {
            ResetCommandOutput();

            var worker = new BackgroundWorker();
            statusText.Text = Properties.Resources.ExecutingCommand;
            mybar.Visibility = System.Windows.Visibility.Visible;
            worker.DoWork += (s, args) =>
            {
                args.Result = _torberel.GetIfconfig();
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = System.Windows.Visibility.Hidden;
                var result = (string)args.Result;
                cmdOutputTextBlock.Text = result;
                statusText.Text = "";
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Enables the user and password inputs and their labels; CheckBox1Unchecked disables the
        /// same four controls.
        /// </summary>
        private void CheckBox1Checked(object sender, RoutedEventArgs e)
        {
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
            Process.Start("http://upload.example/pstupload/upload.php?key=UPLOAD_KEY");
        }

        /// <summary>
        /// Opens the folder of the chosen archive; for example, a path of C:\logs\a.tgz opens
        /// C:\logs. The Select(0, 0) call places the caret at the start with nothing selected.
        /// </summary>
        private void OpenDirLink(object sender, RoutedEventArgs e)
        {            
            if (textPath.Text != "") Process.Start(Path.GetDirectoryName(textPath.Text));
            textPath.Select(0, 0);
        }

        private void OpenGESite(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.vendor.example/grid");
        }

        private void OpenSupportSite(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.support.example/suporte/");
        }

        private void OpenEmailLink(object sender, RoutedEventArgs e)
        {
            // The address comes from the hyperlink's CommandParameter, so the same handler serves
            // any number of email links.
            var link = (System.Windows.Documents.Hyperlink)sender;
            var email = link.CommandParameter.ToString();
            Process.Start(string.Format("mailto:{0}", email));
        }

        /// <summary>
        /// Proposes a default archive path only when none is set, so a path chosen by the user
        /// survives the tab regaining focus. The file name is the config id shown in infoCfgLabel,
        /// a comma, the local time and ".tgz", placed on the desktop.
        /// </summary>
        private void TabLogGotFocus(object sender, RoutedEventArgs e)
        {
            if (textPath.Text == "")
            {
                var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // This format gives eight date digits, a comma and six time digits, so names sort
                // by time and two archives taken a second apart do not collide.
                var date = DateTime.Now.ToString("yyyyMMdd,HHmmss");
                var filename = infoCfgLabel.Content + "," + date + ".tgz";
                var fullPath = Path.Combine(desktopPath, filename);
                textPath.Text = fullPath;
            }
        }

        /// <summary>
        /// These help handlers differ only in which resource text they put into the modal
        /// HelpWindow.
        /// </summary>
        private void OpenConnectHelpWindow(object sender, RoutedEventArgs e)
        {
            var help = new HelpWindow {Owner = this, textHelp = {Text = Properties.Resources.HelpConnect}};
            help.ShowDialog();
        }
        
        private void OpenLogHelpWindow(object sender, RoutedEventArgs e)
        {
            var help = new HelpWindow { Owner = this, textHelp = { Text = Properties.Resources.HelpLog } };
            help.ShowDialog();
        }
        
        private void OpenOnlineHelpWindow(object sender, RoutedEventArgs e)
        {
            var help = new HelpWindow { Owner = this, textHelp = { Text = Properties.Resources.OnlineHelp } };
            help.ShowDialog();
        }

        private void OpenOnlineActionHelpWindow(object sender, RoutedEventArgs e)
        {
            var help = new HelpWindow { Owner = this, textHelp = { Text = Properties.Resources.ActOnlineHelp } };
            help.ShowDialog();
        }

        private void ComboIpsKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && buttonConnect.IsEnabled)
            {
                // Return in the address box starts the same connect as the button, and only while
                // the button is enabled. The handler does not use its sender or args, so null is
                // passed.
                ButtonConnectClick(this, null);
            }
        }

        /// <summary>
        /// A Return key press runs the text of commandBox, not the sender's text, on a worker
        /// thread and shows the result in promptTextBox. The worker is built on every key press but
        /// is only started for Return.
        /// </summary>
        private void TextBox1KeyDown(object sender, KeyEventArgs e)
        {
            var worker = new BackgroundWorker();

            worker.DoWork += (s, args) =>
            {
                var cmd = args.Argument as string;
                args.Result = _torberel.ExecCommand(cmd);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                mybar.Visibility = Visibility.Hidden;
                statusText.Text = "";
                promptTextBox.Text = args.Result as string;
            };

            if (e.Key == Key.Return)
            {
                // While locked, Return first asks for the password. A wrong password shows a
                // message, and cancelling leaves the lock set without a message.
                if (_promptLock)
                {
                    var password = new PasswordWindow { Owner = this };
                    password.SetUser(_torberel.GetUser());
                    password.ShowDialog();
                    if (password.PasswordSet)
                    {
                        var plainpass = password.passwordBox1.Password;
                        if (_torberel.VerifyPassword(plainpass))
                        {
                            _promptLock = false;
                        }
                        else
                        {
                            promptTextBox.Text = Properties.Resources.WrongPassword;
                        }
                    }                    
                }

                // This check follows the unlock step, so the Return press that unlocks the prompt
                // also runs the command. Later presses skip the password entirely.
                if (!_promptLock)
                {
                    ResetPromptOutput();
                    statusText.Text = Properties.Resources.ExecutingCommand;
                    mybar.Visibility = Visibility.Visible;
                    worker.RunWorkerAsync(commandBox.Text);
                }
                
            }
        }

        private void OpenPromptHelpWindow(object sender, RoutedEventArgs e)
        {
            var help = new HelpWindow { Owner = this, textHelp = { Text = Properties.Resources.PromptHelp } };
            help.ShowDialog();
        }
    }    
}
