using BrileTia.Config;
using BrileTia.Package.Net;

namespace BrileTia.Bootstrap
{
    public class BootstrapPackage
    {
        public static void Load()
        {
            // This sets the global websocket package.
            GlobalPackage.Websocket = new WebsocketPackage();
        }
    }
}
