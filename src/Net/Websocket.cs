using System;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.Aop;
using BrileTia.UserExperiencePlan.Collect;
using WebSocketSharp;
using Trace = BrileTia.UserExperiencePlan.Trace.Network.WebSocket;

namespace BrileTia.Net
{
    /// <summary>
    /// The WebSocket connection to the backend: traced and counted, each message handed to Received.Core.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class Websocket
    {
        private WebSocket _client;

        public bool IsAlive
        {
            get { return _client != null && _client.ReadyState == WebSocketState.Open; }
        }

        /// <summary>
        /// Connects to the address in GlobalConfig.WebsocketURL; returns once connected or failed.
        /// </summary>
        public virtual void Connect()
        {
            _client = new WebSocket(GlobalConfig.WebsocketURL);
            _client.OnOpen += Trace.Opened;
            _client.OnClose += Trace.Close;
            _client.OnMessage += Trace.Receive;
            _client.OnError += Trace.Error;
            _client.OnOpen += Opened;
            _client.OnClose += (sender, e) => C.Resolve<CollectRuntimeDays>().WebsocketClose();
            _client.OnMessage += (sender, e) => Message(e.Data);
            _client.Connect();
        }

        public virtual void ReConnect()
        {
            Trace.ReConnect(this, EventArgs.Empty);
            C.Resolve<CollectRuntimeDays>().WebsocketReconnect();
            Connect();
        }

        public void Send(string message)
        {
            Trace.Send(message, EventArgs.Empty);
            _client.Send(message);
            C.Resolve<CollectRuntimeDays>().WebsocketSend();
        }

        public void Heartbeat()
        {
            Send("{\"type\":\"ping\"}");
            C.Resolve<CollectRuntimeDays>().WebsocketHeartbeat();
        }

        private void Opened(object sender, EventArgs e)
        {
            C.Resolve<CollectRuntimeDays>().WebsocketOpen();
            GlobalData.ProcessCore.Oauth(this, e);
        }

        private void Message(string message)
        {
            C.Resolve<CollectRuntimeDays>().WebsocketReceive();
            C.Resolve<BrileTia.Received.Core>().Handle(message);
        }
    }
}
