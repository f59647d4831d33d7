using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace JalsaNor.Tests
{
    /// <summary>
    /// Runs the unit stand-in (stubs/torberel_device.py) on 127.0.0.1 port 22 for the whole run, in
    /// a temporary unit folder with a current and a rotated log.
    /// </summary>
    public sealed class UnitFixture : IDisposable
    {
        public const string Address = "127.0.0.1";

        public const string User = "support";

        public const string Password = "secret";

        private readonly Process device;

        public UnitFixture()
        {
            // The GUID suffix gives each run its own folder.
            UnitFolder = Path.Combine(Path.GetTempPath(), "torberel-unit-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(UnitFolder, "logs"));
            File.WriteAllText(Path.Combine(UnitFolder, "logs", "unit.log"), "current\n");
            File.WriteAllText(Path.Combine(UnitFolder, "logs", "unit.log.1"), "rotated\n");

            var stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder until a parent contains a stubs directory.
            // TrimEnd('/') makes GetDirectoryName return the parent instead of the same folder.
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
            {
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }

            // The script receives the folder and two user:password pairs, root and User, which the
            // tests connect with.
            device = Process.Start(new ProcessStartInfo("/usr/bin/python3")
            {
                Arguments = $"{Path.Combine(stubs, "stubs", "torberel_device.py")} {UnitFolder} root:torberel {User}:{Password}",
                UseShellExecute = false
            });

            // Retries up to 100 times, 200 ms apart, for about 20 seconds. At the hundredth try
            // the filter stops matching, and the SocketException escapes and fails the fixture.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient(Address, 22))
                    {
                        return;
                    }
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public string UnitFolder { get; }

        /// <summary>
        /// Gets what the stand-in's reboot and service recorded.
        /// </summary>
        public string Requests
        {
            get
            {
                var path = Path.Combine(UnitFolder, "requests");
                return File.Exists(path) ? File.ReadAllText(path) : "";
            }
        }

        public void Dispose()
        {
            device.Kill();
            device.WaitForExit();
            Directory.Delete(UnitFolder, true);
        }
    }

    [CollectionDefinition("unit")]
    public class UnitCollection : ICollectionFixture<UnitFixture>
    {
    }
}
