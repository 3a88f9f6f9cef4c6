using System.Threading;
using BrileTia.Guard;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrileTia.Package.Net
{
    /// <summary>
    /// Sends messages to the backend over the WatchDog's connection.
    /// </summary>
    public class WebsocketPackage
    {
        /// <summary>
        /// Sends a v1 message; while the connection is closed the message is dropped.
        /// </summary>
        public void V1(string type, JToken data, string to = "-1")
        {
            Send(Message(type, data, to, "v1"));
        }

        /// <summary>
        /// Sends a v3 message from the thread pool, so the caller does not wait; the message is written at once,
        /// so the caller may go on changing its data.
        /// </summary>
        public void V3Ansy(string type, JToken data, string to)
        {
            string message = Message(type, data, to, "v3");
            ThreadPool.QueueUserWorkItem(state => Send(message));
        }

        private static string Message(string type, JToken data, string to, string version)
        {
            JObject json = new JObject();
            json["type"] = type;
            json["data"] = data;
            json["to"] = to;
            json["version"] = version;
            return json.ToString(Formatting.None);
        }

        private static void Send(string message)
        {
            var socket = WatchDog.Instance().Socket;
            if (socket == null || !socket.IsAlive)
            {
                return;
            }
            socket.Send(message);
        }
    }
}
