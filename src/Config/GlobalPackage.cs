using BrileTia.Package.Net;

namespace BrileTia.Config
{
    /// <summary>
    /// The packages shared by the whole program.
    /// </summary>
    public static class GlobalPackage
    {
        public static WebsocketPackage Websocket;
    }
}
