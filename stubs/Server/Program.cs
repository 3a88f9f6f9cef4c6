// Stand-in for the backend: starts it with App.config's settings and sends each line typed on standard input
// (a whole message, e.g. {"type":"v3/app/file/createfile","data":{"path":"/tmp","directory_name":"x"}}) to the clients.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace Server
{
    internal static class Program
    {
        private static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            int port = int.Parse(settings["Port"] ?? "8765");
            string storage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["Storage"] ?? "cloud");
            var backend = new Backend(port, storage, int.Parse(settings["CloudBytesPerSecond"] ?? "1048576"), Console.Out)
            {
                ComputerId = int.Parse(settings["ComputerId"] ?? "1"),
                UserId = int.Parse(settings["UserId"] ?? "1")
            };
            backend.Start();
            Console.WriteLine("Backend stand-in on 127.0.0.1:" + port + ", cloud objects in " + storage
                + ". Type a message (one JSON line) to send it to the connected clients.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() != "") backend.Send(line.Trim());
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
