using BrileTia.Config;
using Newtonsoft.Json.Linq;

namespace BrileTia.Utility
{
    /// <summary>
    /// Sends v1 messages meant for the phone app.
    /// </summary>
    public class WebsocketV1Helper
    {
        /// <summary>
        /// Sends only while the phone app is online.
        /// </summary>
        public static void Online(string type, JToken data, string to)
        {
            if (!GlobalData.MobileOnline)
            {
                return;
            }
            GlobalPackage.Websocket.V1(type, data, to);
        }

        /// <summary>
        /// Sends the message with its code and text.
        /// </summary>
        public static void To(string to, string type, JToken message, int code, string msg)
        {
            JObject data = new JObject();
            data["code"] = code;
            data["message"] = msg;
            data["data"] = message;
            GlobalPackage.Websocket.V1(type, data, to);
        }
    }
}
