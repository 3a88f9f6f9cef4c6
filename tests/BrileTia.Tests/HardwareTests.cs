/*
 * Checks what the client reports about the machine: hardware inventory posts, the hardware change
 * message, the periodic running state and volume notifications. Each test edits the fixture's
 * simulated machine through Machine inside a using block, runs or waits for the matching report,
 * and counts lines in Printed.
 */
using System.Linq;
using System.Threading;
using BrileTia.Core.RunTime.OnlyOnce;
using BrileTia.Package;
using Xunit;
using static BrileTia.Tests.ClientFixture;

namespace BrileTia.Tests
{
    [Collection("client")]
    public class HardwareTests
    {
        /// <summary>
        /// Order matters: index 4 is diskdrive, which the inventory test reads back as before[4].
        /// </summary>
        private static readonly string[] Parts = { "baseboard", "bios", "cpu", "desktopmonitor", "diskdrive", "physicalmemory", "videocontroller", "networkadapter", "sounddevice" };

        [Fact]
        public void InventoryPostsEachPartOnceThenOnlyWhatChanged()
        {
            Assert.True(Wait(() => Parts.All(part => Printed.Count("POST /pc/hardware" + part + "/add") > 0)));
            // Lets any late startup posts arrive before the counts are taken.
            Thread.Sleep(1000);
            var before = Parts.Select(part => Printed.Count("POST /pc/hardware" + part + "/add")).ToArray();
            // A second Work with nothing changed must not post any part again.
            C.Resolve<Core.RunTime.OnlyOnce.Hardware>().Work();
            Assert.Equal(before, Parts.Select(part => Printed.Count("POST /pc/hardware" + part + "/add")));
            using (Machine(machine => machine["WMI"]["Win32_DiskDrive"][1]["Model"] = "WDC WD10EZEX"))
            {
                C.Resolve<Core.RunTime.OnlyOnce.Hardware>().Work();
            }
            // Changing one drive's model gives exactly two new posts, both diskdrive, one carrying
            // the new model with its space form-encoded as +, and nothing for the other parts.
            Assert.Equal(1, Printed.Count("POST /pc/hardwarediskdrive/add Model=WDC+WD10EZEX"));
            Assert.Equal(before[4] + 2, Printed.Count("POST /pc/hardwarediskdrive/add"));
            Assert.Equal(before.Sum() + 2, Parts.Sum(part => Printed.Count("POST /pc/hardware" + part + "/add")));
        }

        [Fact]
        public void ChangeOfHardwareIsReportedOnce()
        {
            const string change = "ws> {\"type\":\"pc/computer/change\"";
            // Startup sends one change message, and a Handle with identical hardware sends none
            // within two seconds.
            Assert.True(Wait(() => Printed.Count(change) == 1));
            C.Resolve<CheckComputerState>().Handle();
            Thread.Sleep(2000);
            Assert.Equal(1, Printed.Count(change));
            using (Machine(machine => machine["WMI"]["Win32_Processor"][0]["Name"] = "AMD Ryzen 5 5600X"))
            {
                C.Resolve<CheckComputerState>().Handle();
                Assert.True(Wait(() => Printed.Count(change, "AMD Ryzen 5 5600X") == 1));
                // Handling again with the same changed CPU does not repeat the report.
                C.Resolve<CheckComputerState>().Handle();
                Thread.Sleep(2000);
            }
            Assert.Equal(1, Printed.Count(change, "AMD Ryzen 5 5600X"));
        }

        [Fact]
        public void RunningStateCarriesTheMachineValues()
        {
            const string runtime = "ws> {\"type\":\"pc/computer/runtime\"";
            Assert.True(Wait(() => Printed.Count(runtime, "\"cid\":5", "\"temperature\":46.0") > 0));
            using (Machine(machine => machine["Sensors"][0]["Sensors"][0]["Value"] = 77.0))
            {
                // A sensor value of 77.0 shows up as usedpercentum 77.0 in the runtime message.
                Assert.True(Wait(() => Printed.Count(runtime, "\"usedpercentum\":77.0") > 0, 10));
            }
            var info = C.Resolve<ComputerRunTime>().GetInfo("5");
            // GetInfo returns the four sections in this order; Hd's disk_space is a string holding
            // the partition data as text.
            Assert.Equal(new[] { "Cpu", "Hd", "Memory", "Soft" }, info.Children<Newtonsoft.Json.Linq.JProperty>().Select(p => p.Name));
            Assert.Equal("5", (string)info["Memory"]["cid"]);
            Assert.Contains("PartitionName", (string)info["Hd"]["disk_space"]);
        }

        [Fact]
        public void VolumeChangeIsSentOncePerWholePercent()
        {
            const string volume = "ws> {\"type\":\"v2/notify/media/volume\"";
            using (Machine(machine => machine["Audio"]["Volume"] = 0.42))
            {
                Assert.True(Wait(() => Printed.Count(volume, "\"value\":42") == 1, 10));
                using (Machine(machine => machine["Audio"]["Volume"] = 0.421))
                {
                    // 0.421 is still 42 whole percent, so no second notification may follow within
                    // 2.5 seconds.
                    Thread.Sleep(2500);
                }
                Assert.Equal(1, Printed.Count(volume, "\"value\":42"));
            }
        }
    }
}
