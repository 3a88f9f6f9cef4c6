using BrileTia.Net;
using BrileTia.Package;

namespace BrileTia.Guard
{
    /// <summary>
    /// Keeps the WebSocket connected: every 10 seconds a heartbeat while it is open, else a reconnect.
    /// </summary>
    public class WatchDog
    {
        private static WatchDog _instance = new WatchDog();

        private bool _isConnect;

        /// <summary>
        /// The connection to the backend.
        /// </summary>
        public Websocket Socket { get; private set; }

        public static WatchDog Instance()
        {
            return _instance;
        }

        public void Start()
        {
            Socket = C.Resolve<Websocket>();
            C.Resolve<ThreadFactory>().Cycle(Check, 10000);
        }

        private void Check()
        {
            if (!_isConnect)
            {
                _isConnect = true;
                Socket.Connect();
            }
            else if (!Socket.IsAlive)
            {
                Socket.ReConnect();
            }
            else
            {
                Socket.Heartbeat();
            }
        }
    }
}
