/*
 * Checks start-up behaviour: the stored settings rows, opening the main window, the method trace
 * line, error reporting and logging, and the crontab task store. Tests resolve services through
 * the fixture and read the files under Bin/Data directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrileTia.Config;
using BrileTia.Core.Error;
using BrileTia.Db;
using BrileTia.Entity;
using BrileTia.Forms;
using BrileTia.Utility.Crontab;
using Xunit;
using static BrileTia.Tests.ClientFixture;

namespace BrileTia.Tests
{
    [Collection("client")]
    public class StartTests
    {
        [Fact]
        public void SettingsAreCreatedOnceAndReadBack()
        {
            var client = App.GetClient();
            Assert.Single(client.Queryable<ClientConfigInfo>().ToList());
            Assert.Single(client.Queryable<OsConfigInfo>().ToList());
            // Load must return the stored row rather than insert another, so the row count is
            // still one afterwards.
            Assert.Equal(GlobalObject.ClientConfig.id, C.Resolve<Core.Config.Client>().Load().id);
            Assert.Equal(GlobalObject.OsConfig.id, C.Resolve<Core.Config.OS>().Load().id);
            Assert.Single(client.Queryable<ClientConfigInfo>().ToList());
            // HardwareUnique is written in the background after start, so it is polled.
            Assert.True(Wait(() => CommonConfigDb.Get(client, "HardwareUnique") != null));
        }

        [Fact]
        public void MainWindowOpens()
        {
            using (Form main = C.Resolve<Main>())
            {
                main.Show();
                Assert.True(main.Visible);
            }
        }

        [Fact]
        public void InterceptedCallLeavesTraceLine()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console.Out is captured to read the trace and restored in finally, so later output
            // is not lost even if Load throws.
            Console.SetOut(output);
            try
            {
                C.Resolve<Core.Config.OS>().Load();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[Method] BrileTia.Core.Config.OS.Load", output.ToString());
        }

        [Fact]
        public void ReportedErrorIsKeptUntilUploaded()
        {
            string file = Application.StartupPath + "/Bin/Data/ErrorLog.db";
            C.ReportError(new InvalidOperationException("error-under-test"));
            // The error is written to ErrorLog.db at once, before any upload.
            Assert.Contains("error-under-test", File.ReadAllText(file));
            Assert.True(Wait(() => Printed.Count("POST /pc/errorcollect/add?from=pc&t=", "error-under-test") == 1, 60));
            // After the errorcollect post is seen, the entry is gone from the file.
            Assert.DoesNotContain("error-under-test", File.ReadAllText(file));
        }

        [Fact]
        public void ErrorLogWriteAppendsLine()
        {
            ErrorLog.Singleton.Write("test/types", "content-under-test");
            string line = File.ReadAllLines(Application.StartupPath + "/Bin/Data/Error.db").Last();
            // Each Write appends one compact JSON line of types, content and version.
            Assert.Equal("{\"types\":\"test/types\",\"content\":\"content-under-test\",\"version\":\"11\"}", line);
        }

        [Fact]
        public void CrontabTaskIsCreatedClosedAndReopened()
        {
            var helper = new CrontabScreenDbHelper();
            // A GUID name keeps the task from matching rows left by earlier runs in the shared
            // file.
            string name = "task-" + Guid.NewGuid();
            Assert.Null(helper.GetCrontabScreenTask(name));
            Assert.True(helper.CreateTaskName(new CrontabScreenTaskModel { Name = name, Status = 1, Minute = 5 }));
            Assert.True(helper.CloseTaskName(new CrontabScreenTaskModel { Name = name }));
            Assert.Equal(0, helper.GetCrontabScreenTask(name).Status);
            // Creating an existing name reopens it: Status goes back to 1 while the stored Minute
            // stays 5, not the new 9.
            Assert.True(helper.CreateTaskName(new CrontabScreenTaskModel { Name = name, Minute = 9 }));
            var task = helper.GetCrontabScreenTask(name);
            Assert.Equal(1, task.Status);
            Assert.Equal(5, task.Minute);
            // Closing a name that was never created returns false.
            Assert.False(helper.CloseTaskName(new CrontabScreenTaskModel { Name = "missing-" + name }));
            Assert.True(helper.CreateLoggin(new CrontabScreenRunLoggin { Name = name, CreateTime = DateTime.Now, Record = "ran" }));
            Assert.True(File.Exists(Directory.GetCurrentDirectory() + "/Bin/Data/CrontabScreen.db"));
        }
    }
}
