/*
 * Integration tests that drive TorberelManager directly against the device process from
 * UnitFixture. They cover connecting with a given or default account, running commands,
 * downloading log archives, checking passwords, and restart and reboot. Each connected test goes
 * through a helper that asserts Connect succeeded, and it disconnects at the end. Archive contents
 * are listed with the system tar tool, and the effects of restart and reboot are read from the
 * fixture's Requests file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Threading;
using Xunit;

namespace JalsaNor.Tests
{
    [Collection("unit")]
    public class TorberelManagerTest
    {
        private readonly UnitFixture unit;

        public TorberelManagerTest(UnitFixture unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// SetInfo must come before Connect. A null user and password select the default account,
        /// which the tests observe as root.
        /// </summary>
        private static TorberelManager Connected(string user, string pass)
        {
            var manager = new TorberelManager();
            manager.SetInfo(UnitFixture.Address, user, pass);
            Assert.True(manager.Connect());
            return manager;
        }

        private static string ListArchive(string path)
        {
            // Runs tar tzf to list the entry names in the gzip archive without extracting it.
            // Standard output is read to the end before WaitForExit, so a full pipe cannot block
            // tar.
            var tar = Process.Start(new ProcessStartInfo("tar", "tzf " + path) { UseShellExecute = false, RedirectStandardOutput = true });
            var list = tar.StandardOutput.ReadToEnd();
            tar.WaitForExit();
            return list;
        }

        [Fact]
        public void ConnectsWithAnAccountOrTheDefaultOne()
        {
            var manager = Connected(UnitFixture.User, UnitFixture.Password);
            Assert.Equal(UnitFixture.User, manager.GetUser());
            manager.Disconnect();

            manager = Connected(null, null);
            Assert.Equal("root", manager.GetUser());
            Assert.Equal(Dns.GetHostName(), manager.GetCfgId());
            manager.Disconnect();
        }

        [Theory]
        [InlineData(UnitFixture.Address, "wrong")]
        [InlineData("127.0.0.2", UnitFixture.Password)]
        public void ConnectFailsOnAWrongPasswordOrAddress(string ip, string pass)
        {
            var manager = new TorberelManager();
            manager.SetInfo(ip, UnitFixture.User, pass);
            Assert.False(manager.Connect());
        }

        [Fact]
        public void CommandsReturnTheUnitsOutputAndErrors()
        {
            var manager = Connected(null, null);
            Assert.Contains("Filesystem", manager.GetDf());
            // GetLastLogs returns the current log's text but not the rotated one.
            Assert.Contains("current", manager.GetLastLogs());
            Assert.DoesNotContain("rotated", manager.GetLastLogs());
            Assert.Contains("not found", manager.ExecCommand("no-such-command"));
            manager.Disconnect();
        }

        [Fact]
        public void CommandsBeforeConnectingReturnTheFailure()
        {
            // When the manager is not connected, the call returns the failure message as its
            // result instead of throwing.
            Assert.Equal("Client not connected.", new TorberelManager().GetInfo());
        }

        [Fact]
        public void GeraLogsDownloadsTheLogsWithProgress()
        {
            var manager = Connected(null, null);
            var posted = new List<string>();
            var dispatcher = Dispatcher.CurrentDispatcher;
            // Progress strings are posted through the test thread's dispatcher, so they reach
            // posted only once that dispatcher's queue runs near the end of the test.
            manager.SetCallback(new Action<string>(posted.Add), dispatcher);
            var current = Path.Combine(unit.UnitFolder, "current.tgz");
            var all = Path.Combine(unit.UnitFolder, "all.tgz");

            // true selects only the current log; false selects all logs, including the rotated
            // unit.log.1.
            Assert.True(manager.GeraLogs(true, current));
            Assert.True(manager.GeraLogs(false, all));
            // A target inside a folder that does not exist makes GeraLogs return false.
            Assert.False(manager.GeraLogs(false, Path.Combine(unit.UnitFolder, "missing", "logs.tgz")));
            manager.Disconnect();

            Assert.Contains("unit.log", ListArchive(current));
            Assert.DoesNotContain("unit.log.1", ListArchive(current));
            Assert.Contains("unit.log.1", ListArchive(all));
            // After the failed download, no logs.tgz is left directly in the unit folder.
            Assert.False(File.Exists(Path.Combine(unit.UnitFolder, "logs.tgz")));

            // Pushing a frame that a Background-priority item ends runs the queue up to that item,
            // which delivers the progress posts queued earlier.
            var frame = new DispatcherFrame();
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
            Assert.Contains(string.Format(Properties.Resources.DownloadingLogs, 100), posted);
        }

        [Fact]
        public void VerifyPasswordChecksTheUsersPassword()
        {
            var manager = Connected(UnitFixture.User, UnitFixture.Password);
            Assert.True(manager.VerifyPassword(UnitFixture.Password));
            Assert.False(manager.VerifyPassword("wrong"));
            manager.Disconnect();
        }

        [Fact]
        public void RestartInstrumentAndRebootReachTheUnit()
        {
            var manager = Connected(null, null);
            Assert.True(manager.RestartInstrument());
            Assert.True(manager.Reboot());
            manager.Disconnect();
            // The device process records the requests it receives in a file, so the exact command
            // strings are checked there after disconnecting.
            Assert.Contains("service instruments restart", unit.Requests);
            Assert.Contains("reboot", unit.Requests);
        }
    }
}
