/*
 * Checks IntelMonitor's IsCollectorRunning and ToggleCollector against a service whose state lives
 * in a file named SampleCollector, inside a fresh temporary directory named by SCM_DIR. A missing
 * file stands for no service; otherwise the text holds a ServiceControllerStatus number and a
 * start type, so "4 auto" reads as running and "1 disabled" as stopped.
 */
using System;
using System.IO;
using Xunit;

namespace IntelMonitor.Tests
{
    //Runs against stubs/sc and stubs/net, each test with its own SCM_DIR.
    public class IntelMonitorTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each gets an empty directory.
        /// </summary>
        private readonly string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "SampleCollector");

        public IntelMonitorTests()
        {
            Environment.SetEnvironmentVariable("SCM_DIR", Path.GetDirectoryName(file));
        }

        [Fact]
        public void IsCollectorRunningReadsTheState()
        {
            Assert.False(IntelMonitor.IsCollectorRunning());
            File.WriteAllText(file, "1 disabled");
            Assert.False(IntelMonitor.IsCollectorRunning());
            File.WriteAllText(file, "4 auto");
            Assert.True(IntelMonitor.IsCollectorRunning());
        }

        [Fact]
        public void ToggleCollectorChangesOnlyAnotherState()
        {
            Assert.False(IntelMonitor.ToggleCollector(false));
            Assert.False(File.Exists(file));
            File.WriteAllText(file, "4 auto");
            // ToggleCollector returns true only when the state changes; asking for the current
            // state leaves the file as it was.
            Assert.False(IntelMonitor.ToggleCollector(true));
            Assert.Equal("4 auto", File.ReadAllText(file).Trim());
            Assert.True(IntelMonitor.ToggleCollector(false));
            Assert.Equal("1 disabled", File.ReadAllText(file).Trim());
            Assert.False(IntelMonitor.ToggleCollector(false));
            Assert.Equal("1 disabled", File.ReadAllText(file).Trim());
            Assert.True(IntelMonitor.ToggleCollector(true));
            // Turning on writes delayed-auto, not the auto seen before.
            Assert.Equal("4 delayed-auto", File.ReadAllText(file).Trim());

            //A net that refuses, as without the rights to stop the service.
            string net = Path.Combine(Path.GetDirectoryName(file), "net"), path = Environment.GetEnvironmentVariable("PATH");
            File.WriteAllText(net, "#!/bin/sh\necho System error 5 has occurred.; exit 2\n");
            File.SetUnixFileMode(net, UnixFileMode.UserRead | UnixFileMode.UserExecute);
            // Putting the directory first on PATH makes this net run instead of the stub, while
            // the state is still "4 delayed-auto".
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(file) + ":" + path);
            Assert.False(IntelMonitor.ToggleCollector(false));
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
