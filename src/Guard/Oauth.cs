using System;
using BrileTia.Config;
using BrileTia.Entity;
using Newtonsoft.Json.Linq;

namespace BrileTia.Guard
{
    /// <summary>
    /// Asks the backend for authorization once the client config is loaded and the WebSocket is open, and keeps
    /// what the answer gives.
    /// </summary>
    public class Oauth
    {
        private static Oauth _instance = new Oauth();

        private object _lock = new object();

        private bool _isConfigLoad;

        private bool _isOpen;

        public static Oauth Instance()
        {
            return _instance;
        }

        public void Start()
        {
            GlobalData.ProcessCore.ConfigLoadCompleteEvent += ConfigLoadComplete;
            GlobalData.ProcessCore.OauthEvent += Opened;
            GlobalData.ProcessCore.UnOauthEvent += UnOauth;
        }

        /// <summary>
        /// On the first run the unique identification comes from the hardware and the machine code from the
        /// machine's name.
        /// </summary>
        private void ConfigLoadComplete(object sender, EventArgs e)
        {
            ClientConfigInfo config = GlobalObject.ClientConfig;
            if (string.IsNullOrEmpty(config.UniqueIdentification))
            {
                config.UniqueIdentification = C.Resolve<Core.Hardware.SystemData>().Get().UniqueIdentification;
                config.MachineCode = Environment.MachineName;
                C.Resolve<Core.Config.Client>().Save(config);
            }
            lock (_lock)
            {
                _isConfigLoad = true;
                if (!_isOpen)
                {
                    return;
                }
            }
            Request();
        }

        /// <summary>
        /// Each time the WebSocket opens; before the config has loaded, the config's loading sends the request.
        /// </summary>
        private void Opened(object sender, EventArgs e)
        {
            lock (_lock)
            {
                _isOpen = true;
                if (!_isConfigLoad)
                {
                    return;
                }
            }
            Request();
        }

        private void Request()
        {
            JObject data = new JObject();
            data["machine_code"] = GlobalObject.ClientConfig.MachineCode;
            data["unique_identification"] = GlobalObject.ClientConfig.UniqueIdentification;
            GlobalPackage.Websocket.V1("pc/oauth", data);
        }

        /// <summary>
        /// The backend's answer: the computer id and the user id are kept, then the steps after an authorization
        /// run.
        /// </summary>
        public void Received(JToken message)
        {
            ServerConfigData config = message["data"].ToObject<ServerConfigData>();
            GlobalObject.ClientConfig.ComputerId = config.ComputerId;
            GlobalObject.ClientConfig.OauthState = true;
            C.Resolve<Core.Config.Client>().Save(GlobalObject.ClientConfig);
            GlobalData.DeviceID = config.ComputerId;
            GlobalData.USERID = (int)message["data"]["user_id"];
            GlobalData.ProcessCore.OnAuthSuccess(this, EventArgs.Empty);
        }

        private void UnOauth(object sender, EventArgs e)
        {
            GlobalObject.ClientConfig.OauthState = false;
            C.Resolve<Core.Config.Client>().Save(GlobalObject.ClientConfig);
        }
    }
}
