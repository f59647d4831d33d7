using System;
using System.IO;
using System.Windows.Threading;
using JalsaNor.Properties;
using NLog;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace JalsaNor
{
    /// <summary>
    /// Connection to a TORBEREL unit over SSH: runs its commands and downloads its logs.
    /// </summary>
    public class TorberelManager
    {
        /// <summary>
        /// The unit's default account, used when no user is given.
        /// </summary>
        private const string DefaultUser = "root";

        private const string DefaultPassword = "torberel";

        private const int Port = 22;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private string ip;

        private string user;

        private string pass;

        /// <summary>
        /// The open session; null until the first Connect.
        /// </summary>
        private SshClient client;

        private Delegate callback;

        private Dispatcher dispatcher;

        /// <summary>
        /// Sets the address and the account of the unit; a null user and password mean the
        /// unit's default account.
        /// </summary>
        /// <param name="ip">The address.</param>
        /// <param name="user">The user, or null.</param>
        /// <param name="pass">The password, or null.</param>
        public void SetInfo(string ip, string user, string pass)
        {
            this.ip = ip;
            this.user = user ?? DefaultUser;
            this.pass = pass ?? DefaultPassword;
        }

        /// <summary>
        /// Opens the SSH session.
        /// </summary>
        /// <returns>True when connected.</returns>
        public bool Connect()
        {
            try
            {
                this.client = new SshClient(this.ip, Port, this.user, this.pass);
                this.client.Connect();
                Logger.Info("Connected to {0} as {1}", this.ip, this.user);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot connect to {0}", this.ip);
                return false;
            }
        }

        public void Disconnect()
        {
            if (this.client != null && this.client.IsConnected)
            {
                this.client.Disconnect();
            }
        }

        public string GetUser()
        {
            return this.user;
        }

        /// <summary>
        /// Gets the configuration id of the unit, its host name.
        /// </summary>
        public string GetCfgId()
        {
            return Run("hostname").Trim();
        }

        public string GetInfo()
        {
            return Run("uname -a; uptime");
        }

        public string GetDf()
        {
            return Run("df -h");
        }

        public string GetTop()
        {
            return Run("top -b -n 1");
        }

        public string GetPs()
        {
            return Run("ps aux");
        }

        public string GetNtpq()
        {
            return Run("ntpq -p");
        }

        public string GetLastLogs()
        {
            return Run("tail -n 100 logs/*.log");
        }

        public string GetIfconfig()
        {
            return Run("ifconfig");
        }

        public string ExecCommand(string cmd)
        {
            return Run(cmd);
        }

        /// <summary>
        /// Checks a password of the user logged in with a second, short login.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>True when the unit accepts it.</returns>
        public bool VerifyPassword(string password)
        {
            try
            {
                using (var check = new SshClient(this.ip, Port, GetUser(), password))
                {
                    check.Connect();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Password refused for {0}", GetUser());
                return false;
            }
        }

        public bool RestartInstrument()
        {
            return RunSucceeds("service instruments restart");
        }

        public bool Reboot()
        {
            return RunSucceeds("reboot");
        }

        /// <summary>
        /// Sets where the progress text of GeraLogs goes.
        /// </summary>
        /// <param name="callback">Called with the text.</param>
        /// <param name="dispatcher">The dispatcher that calls it.</param>
        public void SetCallback(Delegate callback, Dispatcher dispatcher)
        {
            this.callback = callback;
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Compresses the unit's logs and downloads the archive.
        /// </summary>
        /// <param name="onlyCurrent">True to leave the rotated logs out.</param>
        /// <param name="path">The file the archive is written to.</param>
        /// <returns>True when the archive was written.</returns>
        public bool GeraLogs(bool onlyCurrent, string path)
        {
            try
            {
                Post(Resources.CompressingLogs);
                if (!RunSucceeds(onlyCurrent ? "tar czf logs.tgz logs/*.log" : "tar czf logs.tgz logs"))
                {
                    return false;
                }

                using (var scp = new ScpClient(this.client.ConnectionInfo))
                using (var file = File.Create(path))
                {
                    scp.Downloading += (s, e) => Post(string.Format(Resources.DownloadingLogs, e.Downloaded * 100 / e.Size));
                    scp.Connect();
                    scp.Download("logs.tgz", file);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot download the logs to {0}", path);
                return false;
            }
            finally
            {
                Run("rm -f logs.tgz");
            }
        }

        private void Post(string text)
        {
            if (this.dispatcher != null)
            {
                this.dispatcher.BeginInvoke(DispatcherPriority.Normal, this.callback, text);
            }
        }

        /// <summary>
        /// Runs a command on the unit.
        /// </summary>
        /// <returns>Its output then its error, or the failure's message.</returns>
        private string Run(string cmd)
        {
            try
            {
                using (var command = Send(cmd))
                {
                    return command.Result + command.Error;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Command failed: {0}", cmd);
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs a command on the unit.
        /// </summary>
        /// <returns>True when its exit status is 0.</returns>
        private bool RunSucceeds(string cmd)
        {
            try
            {
                using (var command = Send(cmd))
                {
                    return command.ExitStatus == 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Command failed: {0}", cmd);
                return false;
            }
        }

        private SshCommand Send(string cmd)
        {
            Logger.Info("Sending: {0}", cmd);
            if (this.client == null)
            {
                throw new SshConnectionException("Client not connected.");
            }

            return this.client.RunCommand(cmd);
        }
    }
}
