using System;
using System.Threading;
using BrileTia.Config;
using BrileTia.Db;
using BrileTia.Entity;
using BrileTia.UserExperiencePlan.Collect;
using Xunit;
using static BrileTia.Tests.ClientFixture;

namespace BrileTia.Tests
{
    [Collection("client")]
    public class AuthorizationTests
    {
        private const string Answer = "{\"type\":\"pc/oauth\",\"data\":{\"ComputerId\":5,\"user_id\":9}}";

        [Fact]
        public void AuthorizationKeepsIdsAndNoticesOnline()
        {
            Assert.Equal(9, GlobalData.USERID);
            Assert.True(GlobalData.MobileOnline);
            Assert.Equal(5, ClientConfigDb.Get(App.GetClient()).ComputerId);
            Assert.True(Wait(() => Printed.Count("POST /pc/computerv2/online computer_id=5") == 1));
        }

        [Fact]
        public void ReauthorizationChecksRestartAndReinstallButNotOnlyOnce()
        {
            Assert.True(Wait(() => Printed.Count("POST /pc/computerv2/online") == 1));
            int restarts = Printed.Count("ws> {\"type\":\"pc/operatingsystem/restart\"");
            int reinstalls = Printed.Count("ws> {\"type\":\"pc/operatingsystem/reinstall\"");
            using (Machine(machine => machine["WMI"]["Win32_OperatingSystem"][0]["LastBootUpTime"] = "20261201080000.000000+480"))
            {
                Backend.Send(Answer);
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/operatingsystem/restart\"") == restarts + 1));
                Backend.Send(Answer);
                Thread.Sleep(3000);
                Assert.Equal(restarts + 1, Printed.Count("ws> {\"type\":\"pc/operatingsystem/restart\""));
                Assert.Equal(reinstalls, Printed.Count("ws> {\"type\":\"pc/operatingsystem/reinstall\""));
                Assert.Equal(GlobalObject.OsConfig.BootTime, OsConfigDb.Get(App.GetClient()).BootTime);
            }
            using (Machine(machine => machine["WMI"]["Win32_OperatingSystem"][0]["InstallDate"] = "20261202080000.000000+480"))
            {
                Backend.Send(Answer);
                Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/operatingsystem/reinstall\"") == reinstalls + 1));
                Assert.True(Wait(() => !ClientConfigDb.Get(App.GetClient()).OauthState));
            }
            Backend.Send(Answer);
            Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/operatingsystem/reinstall\"") == reinstalls + 2));
            Assert.Equal(1, Printed.Count("POST /pc/computerv2/online"));
        }

        [Fact]
        public void UnknownCommandIsIgnored()
        {
            Backend.Send("{\"type\":\"v3/app/file/nothing\",\"data\":{}}");
            Backend.Send("{\"type\":\"pc/unknown\"}");
            Backend.Send("not json");
            Backend.Send("{\"type\":\"app/online\",\"data\":{\"online\":false}}");
            Assert.True(Wait(() => !GlobalData.MobileOnline));
            Backend.Send("{\"type\":\"app/online\",\"data\":{\"online\":true}}");
            Assert.True(Wait(() => GlobalData.MobileOnline));
        }

        [Fact]
        public void UsageIsCountedAndPastDaysUploadedOnce()
        {
            Assert.Equal(1, Today().client_open);
            Assert.True(Wait(() => Today().websocket_heartbeat > 0 && Today().survival > 0, 40));
            var today = Today();
            Assert.True(today.websocket_open > 0 && today.websocket_send > 0 && today.websocket_receive > 0);
            Backend.Stop();
            Backend.Start();
            Assert.True(Wait(() => Today().websocket_reconnect > today.websocket_reconnect && Today().websocket_open > today.websocket_open, 40));
            Assert.True(Today().websocket_close > today.websocket_close);

            var client = App.GetClient();
            CollectRuntimeDaysDb.Create(client, new CollectRuntimeDaysInfo { days = 20200101, client_open = 3 });
            C.Resolve<CollectRuntimeDays>().Upload();
            C.Resolve<CollectRuntimeDays>().Upload();
            Assert.Equal(1, Printed.Count("POST /pc/collectruntimedays/add", "days=20200101", "client_open=3"));
            Assert.Equal(1, CollectRuntimeDaysDb.GetByDays(client, 20200101).status);
        }

        private static CollectRuntimeDaysInfo Today()
        {
            return CollectRuntimeDaysDb.GetByDays(App.GetClient(), Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")));
        }
    }
}
