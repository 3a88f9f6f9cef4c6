using System.Configuration;

namespace BrileTia.Config
{
    /// <summary>
    /// The server addresses, from the appSettings of App.config.
    /// </summary>
    public static class GlobalConfig
    {
        public static string ApiURL = ConfigurationManager.AppSettings["ApiURL"];

        public static string WebsocketURL = ConfigurationManager.AppSettings["WebsocketURL"];

        /// <summary>
        /// Holds a query already, so that "&amp;t=" can follow.
        /// </summary>
        public static string ErrorCollectURL = ConfigurationManager.AppSettings["ErrorCollectURL"];

        /// <summary>
        /// The cloud storage; an object's key follows after "/".
        /// </summary>
        public static string CloudURL = ConfigurationManager.AppSettings["CloudURL"];
    }
}
