using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Threading;
using JalsaNor.Properties;
using JalsaNor.ViewModel;
using Xunit;

namespace JalsaNor.Tests
{
    [Collection("unit")]
    public class MainViewModelTest
    {
        private readonly UnitFixture unit;

        public MainViewModelTest(UnitFixture unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// Starts a job and waits, through PropertyChanged, until done holds.
        /// </summary>
        private static void RunAndWait(MainViewModel viewModel, Action job, Func<bool> done)
        {
            // The handler runs on whichever thread raises PropertyChanged, so a
            // ManualResetEventSlim carries the signal back to the test thread. done is checked on
            // every property change, not only the one of interest. Wait returns false after 30
            // seconds, which fails the test instead of hanging it.
            using (var finished = new ManualResetEventSlim())
            {
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (done())
                    {
                        finished.Set();
                    }
                };
                // The handler is subscribed before the job starts, so a change raised during the
                // job is not missed.
                viewModel.PropertyChanged += handler;
                job();
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                viewModel.PropertyChanged -= handler;
            }
        }

        private static MainViewModel Connected()
        {
            var viewModel = new MainViewModel("en-US") { ComboIpsText = UnitFixture.Address };
            RunAndWait(viewModel, viewModel.Connect, () => viewModel.StatusBarText == Resources.Connected);
            return viewModel;
        }

        [Fact]
        public void ConnectWithTheDefaultAccountSavesTheAddress()
        {
            var viewModel = Connected();
            Assert.Equal(System.Net.Dns.GetHostName(), viewModel.InfoCfgLabel);
            Assert.True(Settings.Default.ips.Contains(UnitFixture.Address));
            viewModel.Close();
        }

        [Fact]
        public void ConnectTwiceWhileConnectingLeavesNoSessionOpen()
        {
            // Counts every established TCP connection on this machine to a remote port 22,
            // including connections from other processes. For that reason the test compares the
            // counts before and after instead of expecting zero.
            Func<int> sessions = () => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == 22 && c.State == TcpState.Established);
            var before = sessions();
            var viewModel = new MainViewModel("en-US") { ComboIpsText = UnitFixture.Address };
            RunAndWait(
                viewModel,
                () =>
                {
                    viewModel.Connect();
                    viewModel.Connect();
                },
                () => viewModel.StatusBarText == Resources.Connected);
            // The pauses let any connection still opening after the status reached Connected
            // settle, and let Disconnect close its socket, before the second count is taken.
            Thread.Sleep(2000);
            viewModel.Disconnect();
            Thread.Sleep(500);
            Assert.Equal(before, sessions());
        }

        [Fact]
        public void ConnectWithAWrongPasswordShowsTheAddress()
        {
            var viewModel = new MainViewModel("en-US")
            {
                ComboIpsText = UnitFixture.Address,
                UseUserAuth = true,
                UserBoxText = UnitFixture.User,
                PassBoxPassword = "wrong"
            };
            var expected = Resources.CantConnect + UnitFixture.Address;
            RunAndWait(viewModel, viewModel.Connect, () => viewModel.StatusBarText == expected);
        }

        [Fact]
        public void ViewerItemShowsTheCommandOutput()
        {
            var viewModel = Connected();
            // An empty status text marks the end of the command, and its output is read from
            // CmdOutputTextBlock.
            RunAndWait(viewModel, viewModel.DfTreeItemSelected, () => viewModel.StatusBarText == "");
            Assert.Contains("Filesystem", viewModel.CmdOutputTextBlock);
            viewModel.Close();
        }

        [Fact]
        public void GetLogsWritesTheArchive()
        {
            var viewModel = Connected();
            viewModel.TextPathText = Path.Combine(unit.UnitFolder, "viewmodel.tgz");
            RunAndWait(
                viewModel,
                () => viewModel.GetLogsClick(Dispatcher.CurrentDispatcher),
                () => viewModel.StatusBarText == Resources.FileTransfered);
            Assert.True(File.Exists(viewModel.TextPathText));
            viewModel.Close();
        }

        [Fact]
        public void RestartInstrumentNeedsTheRightPassword()
        {
            var viewModel = Connected();
            // Requests is read before the call so the test can prove that a wrong password sends
            // nothing to the device.
            var before = unit.Requests;
            // A wrong password is rejected before the call returns, with both texts already set,
            // so no wait is needed here.
            viewModel.RestartInstrument("wrong");
            Assert.Equal(Resources.WrongPassword, viewModel.StatusBarText);
            Assert.Equal(Resources.WrongPassword, viewModel.CmdOutputTextBlockActions);
            Assert.Equal(before, unit.Requests);

            RunAndWait(
                viewModel,
                () => viewModel.RestartInstrument("torberel"),
                () => viewModel.CmdOutputTextBlockActions == Resources.CommandExecuted);
            viewModel.Close();
        }

        [Fact]
        public void ExecuteCommandThenDisconnectClearsAndLocks()
        {
            var viewModel = Connected();
            // PromptLock is cleared first, and the last assertion checks that Disconnect sets it
            // back to true.
            viewModel.PromptLock = false;
            RunAndWait(viewModel, () => viewModel.ExecuteCommand("echo prompt-output"), () => viewModel.StatusBarText == "");
            // The echoed output ends in a newline, so the expected text includes "\n".
            Assert.Equal("prompt-output\n", viewModel.PromptTextBox);

            viewModel.Disconnect();
            Assert.Equal("", viewModel.PromptTextBox);
            Assert.Equal("", viewModel.InfoCfgLabel);
            Assert.True(viewModel.PromptLock);
        }
    }
}
