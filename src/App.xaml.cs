using System.Windows;
using JalsaNor.Util;
using NLog;

namespace JalsaNor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Logs the version at start-up, which also makes the logs folder that File and Logs
        /// open.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Info("JalsaNor {0} started", Utility.GetSoftwareVersion(true));
            base.OnStartup(e);
        }
    }
}
