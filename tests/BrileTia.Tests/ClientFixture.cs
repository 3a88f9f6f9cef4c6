using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BrileTia.Config;
using Newtonsoft.Json.Linq;
using Server;
using Xunit;

namespace BrileTia.Tests
{
    /// <summary>
    /// Starts the backend stand-in on a free port, then the client as Program.Start does, once for all tests;
    /// the client keeps its files in the test folder's Bin\Data.
    /// </summary>
    public class ClientFixture
    {
        public static readonly Lines Printed = new Lines();

        public static Backend Backend;

        public static string Storage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud");

        public ClientFixture()
        {
            GlobalData.StartupPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            Delete(Path.Combine(GlobalData.StartupPath, "Bin"));
            Delete(Storage);
            Directory.CreateDirectory(Storage);
            Directory.CreateDirectory(Application.StartupPath + "/Bin/Data");
            File.Delete(Application.StartupPath + "/Bin/Data/ErrorLog.db");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            GlobalConfig.ApiURL = "http://127.0.0.1:" + port;
            GlobalConfig.WebsocketURL = "ws://127.0.0.1:" + port + "/ws";
            GlobalConfig.ErrorCollectURL = GlobalConfig.ApiURL + "/pc/errorcollect/add?from=pc";
            GlobalConfig.CloudURL = GlobalConfig.ApiURL + "/cos";
            Backend = new Backend(port, Storage, 1 << 20, Printed) { ComputerId = 5, UserId = 9 };
            Backend.Start();
            Program.Start();
            Assert.True(Wait(() => GlobalData.DeviceID == 5));
            // The first running state comes after the once-only steps have started, the volume patrol among them.
            Assert.True(Wait(() => Printed.Count("ws> {\"type\":\"pc/computer/runtime\"") > 0));
        }

        public static bool Wait(Func<bool> condition, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
            {
                if (condition())
                {
                    return true;
                }
            }
            return condition();
        }

        /// <summary>
        /// Changes the machine file beside the tests; disposing puts the old text back.
        /// </summary>
        public static IDisposable Machine(Action<JObject> change)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "machine.json");
            string text = File.ReadAllText(path);
            JObject machine = JObject.Parse(text);
            change(machine);
            File.WriteAllText(path, machine.ToString());
            return new Restore(() => File.WriteAllText(path, text));
        }

        private static void Delete(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        private class Restore : IDisposable
        {
            private Action _action;

            public Restore(Action action)
            {
                _action = action;
            }

            public void Dispose()
            {
                _action();
            }
        }
    }

    /// <summary>
    /// The lines the backend stand-in prints.
    /// </summary>
    public class Lines : TextWriter
    {
        private List<string> _lines = new List<string>();

        public override Encoding Encoding => Encoding.UTF8;

        public override void WriteLine(string value)
        {
            lock (_lines)
            {
                _lines.Add(value);
            }
        }

        public int Count(params string[] texts)
        {
            lock (_lines)
            {
                return _lines.Count(line => texts.All(line.Contains));
            }
        }
    }

    [CollectionDefinition("client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
