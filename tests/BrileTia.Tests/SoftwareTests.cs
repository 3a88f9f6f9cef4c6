/*
 * Checks the software reports: a registry uninstall entry added, renamed and removed, and a
 * process started and killed, each must produce exactly one pc/computerapp message of the matching
 * type. Scans are run by hand through ApplicationService, and the test cleans up its registry key
 * and program copy itself.
 */
using System.Diagnostics;
using System.IO;
using BrileTia.Software.Application;
using Microsoft.Win32;
using Xunit;
using static BrileTia.Tests.ClientFixture;

namespace BrileTia.Tests
{
    [Collection("client")]
    public class SoftwareTests
    {
        /// <summary>
        /// The test adds its own subkey under this uninstall path in LocalMachine and removes it in
        /// finally.
        /// </summary>
        private const string Uninstall = @"software\microsoft\windows\currentversion\uninstall";

        [Fact]
        public void InstalledRenamedReinstalledAndUninstalledSoftwareIsSent()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Uninstall + @"\brileatestapp"))
            {
                key.SetValue("DisplayName", "Test App");
                key.SetValue("InstallLocation", "/opt/testapp");
            }
            try
            {
                ApplicationService.Scan();
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/news\"", "\"ApplicationName\":\"Test App\"") == 1));
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Uninstall + @"\brileatestapp", true))
                {
                    key.SetValue("DisplayName", "Test App 2");
                }
                // The same key with a new DisplayName is reported as a rename keyed by its install
                // location, not as a new app.
                ApplicationService.Scan();
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/rename\"", "\"local_path\":\"/opt/testapp\",\"filedescription\":\"Test App 2\"") == 1));
                // ReSet clears what the service remembers, so the next scan reports the renamed
                // app as new once more.
                ApplicationService.ReSet();
                ApplicationService.Scan();
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/news\"", "\"ApplicationName\":\"Test App 2\"") == 1));
            }
            finally
            {
                // Deleted in finally so a failed assertion leaves no fake entry for later scans.
                Registry.LocalMachine.DeleteSubKeyTree(Uninstall + @"\brileatestapp");
            }
            ApplicationService.Scan();
            Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/uninstall\"", "\"FilePath\":\"/opt/testapp\"") == 1));
            // A further scan with the key gone must not report the app as news again.
            ApplicationService.Scan();
            Assert.Equal(1, Printed.Count("ws> {\"type\":\"pc/computerapp/news\"", "\"ApplicationName\":\"Test App 2\""));
        }

        [Fact]
        public void StartedAndStoppedProgramIsSent()
        {
            string program = Path.Combine(Path.GetTempPath(), "brileasleeper");
            // A copy under a unique name lets the run and stop lines be matched by that name
            // alone.
            File.Copy("/bin/sleep", program, true);
            using (Process process = Process.Start(program, "60"))
            {
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/run\"", "\"brileasleeper\"") == 1, 15));
                process.Kill();
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computerapp/stop\"", "\"brileasleeper\"") == 1, 15));
            }
            File.Delete(program);
        }
    }
}
