using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using JalsaNor.Properties;

namespace JalsaNor.ViewModel
{
    /// <summary>
    /// Main window ViewModel class: every job on the unit, run off the UI thread.
    /// </summary>
    public class MainViewModel : ControlViewModelBase
    {
        /// <summary>
        /// One connection for the view model's life, so a command sent before connecting gets
        /// the not-connected text instead of failing.
        /// </summary>
        private readonly TorberelManager torberel = new TorberelManager();

        private string statusBarText;

        private string cmdOutputTextBlock;

        private string cmdOutputTextBlockActions;

        private string promptTextBox;

        private string textPathText;

        private bool promptLock;

        private string comboIpsText;

        private string userBoxText;

        private bool useUserAuth;

        private bool onlyCurrent;

        private string infoCfgLabel;

        /// <summary>
        /// True while a connect runs, so a second Return or click can't start another on the
        /// same connection.
        /// </summary>
        private bool connecting;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        /// <param name="culture">The culture the window started with.</param>
        public MainViewModel(string culture)
        {
        }

        public event EventHandler<ParameterEventArgs> OnLanguageChanged;

        public string StatusBarText
        {
            get { return this.statusBarText; }
            set { SetProperty(ref this.statusBarText, value, "StatusBarText"); }
        }

        public string CmdOutputTextBlock
        {
            get { return this.cmdOutputTextBlock; }
            set { SetProperty(ref this.cmdOutputTextBlock, value, "CmdOutputTextBlock"); }
        }

        public string CmdOutputTextBlockActions
        {
            get { return this.cmdOutputTextBlockActions; }
            set { SetProperty(ref this.cmdOutputTextBlockActions, value, "CmdOutputTextBlockActions"); }
        }

        public string PromptTextBox
        {
            get { return this.promptTextBox; }
            set { SetProperty(ref this.promptTextBox, value, "PromptTextBox"); }
        }

        /// <summary>
        /// Gets or sets the file the log archive is written to.
        /// </summary>
        public string TextPathText
        {
            get { return this.textPathText; }
            set { SetProperty(ref this.textPathText, value, "TextPathText"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the prompt asks for the password first.
        /// </summary>
        public bool PromptLock
        {
            get { return this.promptLock; }
            set { SetProperty(ref this.promptLock, value, "PromptLock"); }
        }

        /// <summary>
        /// Gets or sets the address of the unit.
        /// </summary>
        public string ComboIpsText
        {
            get { return this.comboIpsText; }
            set { SetProperty(ref this.comboIpsText, value, "ComboIpsText"); }
        }

        public string UserBoxText
        {
            get { return this.userBoxText; }
            set { SetProperty(ref this.userBoxText, value, "UserBoxText"); }
        }

        /// <summary>
        /// Gets or sets the password typed for the user; a PasswordBox can't be bound, so the
        /// window sets it before connecting.
        /// </summary>
        public string PassBoxPassword { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the typed user and password are used instead
        /// of the unit's default account.
        /// </summary>
        public bool UseUserAuth
        {
            get { return this.useUserAuth; }
            set { SetProperty(ref this.useUserAuth, value, "UseUserAuth"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rotated logs are left out.
        /// </summary>
        public bool OnlyCurrent
        {
            get { return this.onlyCurrent; }
            set { SetProperty(ref this.onlyCurrent, value, "OnlyCurrent"); }
        }

        /// <summary>
        /// Gets or sets the configuration id of the unit connected to.
        /// </summary>
        public string InfoCfgLabel
        {
            get { return this.infoCfgLabel; }
            set { SetProperty(ref this.infoCfgLabel, value, "InfoCfgLabel"); }
        }

        /// <summary>
        /// Connects to the address typed; a new address is saved once connected.
        /// </summary>
        public void Connect()
        {
            if (this.connecting)
            {
                return;
            }

            this.connecting = true;
            StatusBarText = Resources.Connecting;
            var ip = ComboIpsText;
            var auth = UseUserAuth;
            var user = UserBoxText;
            var pass = PassBoxPassword;

            RunInBackground(
                () =>
                {
                    this.torberel.SetInfo(ip, auth ? user : null, auth ? pass : null);
                    return this.torberel.Connect();
                },
                result =>
                {
                    this.connecting = false;
                    if (!(bool)result)
                    {
                        StatusBarText = Resources.CantConnect + ip;
                        return;
                    }

                    if (!Settings.Default.ips.Contains(ip))
                    {
                        Settings.Default.ips.Add(ip);
                        Settings.Default.Save();
                    }

                    InfoCfgLabel = this.torberel.GetCfgId();
                    StatusBarText = Resources.Connected;
                });
        }

        /// <summary>
        /// Disconnects and clears everything shown of the unit; the prompt is locked again.
        /// </summary>
        public void Disconnect()
        {
            this.torberel.Disconnect();
            CmdOutputTextBlock = "";
            CmdOutputTextBlockActions = "";
            PromptTextBox = "";
            InfoCfgLabel = "";
            TextPathText = "";
            PromptLock = true;
        }

        public void Close()
        {
            this.torberel.Disconnect();
        }

        public void DfTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetDf);
        }

        public void TopTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetTop);
        }

        public void PsTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetPs);
        }

        public void InfoTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetInfo);
        }

        public void NtpqTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetNtpq);
        }

        public void LastlogsTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetLastLogs);
        }

        public void IfconfigTreeItemSelected()
        {
            ShowCommandOutput(this.torberel.GetIfconfig);
        }

        /// <summary>
        /// Downloads the unit's logs to TextPathText; the progress text is sent to the status bar
        /// through the dispatcher.
        /// </summary>
        /// <param name="dispatcher">The UI dispatcher.</param>
        public void GetLogsClick(Dispatcher dispatcher)
        {
            StatusBarText = Resources.ExecutingCommands;
            var current = OnlyCurrent;
            var path = TextPathText;

            RunInBackground(
                () =>
                {
                    // A worker thread does not take the UI thread's culture, so the progress
                    // texts are read in the saved one.
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
                        new CultureInfo(Settings.Default.ApplicationCulture);
                    this.torberel.SetCallback(new Action<string>(text => StatusBarText = text), dispatcher);
                    return this.torberel.GeraLogs(current, path);
                },
                result => StatusBarText = (bool)result ? Resources.FileTransfered : Resources.ErrorTransferingFile);
        }

        public string GetUser()
        {
            return this.torberel.GetUser();
        }

        public bool VerifyPassword(string password)
        {
            return this.torberel.VerifyPassword(password);
        }

        public bool Reboot()
        {
            return this.torberel.Reboot();
        }

        /// <summary>
        /// Restarts the unit's instruments once the password is verified.
        /// </summary>
        /// <param name="password">The password of the user logged in.</param>
        public void RestartInstrument(string password)
        {
            if (!VerifyPassword(password))
            {
                StatusBarText = Resources.WrongPassword;
                CmdOutputTextBlockActions = Resources.WrongPassword;
                return;
            }

            StatusBarText = Resources.ExecutingCommand;
            RunInBackground(
                () => this.torberel.RestartInstrument(),
                result =>
                {
                    var text = (bool)result ? Resources.CommandExecuted : Resources.ErrorExecutingCommand;
                    StatusBarText = text;
                    CmdOutputTextBlockActions = text;
                });
        }

        /// <summary>
        /// Runs a command typed at the prompt.
        /// </summary>
        /// <param name="command">The command.</param>
        public void ExecuteCommand(string command)
        {
            StatusBarText = Resources.ExecutingCommand;
            RunInBackground(
                () => this.torberel.ExecCommand(command),
                result =>
                {
                    PromptTextBox = (string)result;
                    StatusBarText = "";
                });
        }

        /// <summary>
        /// Runs a viewer command and shows its output.
        /// </summary>
        private void ShowCommandOutput(Func<string> command)
        {
            StatusBarText = Resources.ExecutingCommand;
            RunInBackground(
                () => command(),
                result =>
                {
                    CmdOutputTextBlock = (string)result;
                    StatusBarText = "";
                });
        }

        /// <summary>
        /// Runs work on a BackgroundWorker; completed gets its result, on the UI thread when
        /// started from it.
        /// </summary>
        private static void RunInBackground(Func<object> work, Action<object> completed)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, args) => args.Result = work();
            worker.RunWorkerCompleted += (s, args) => completed(args.Result);
            worker.RunWorkerAsync();
        }

        private void SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
