using BrileTia.Bootstrap.Config;

namespace BrileTia.Bootstrap
{
    public class BootstrapConfig
    {
        /// <summary>
        /// The client config is loaded before the OS config.
        /// </summary>
        public static void Run()
        {
            Client.Handle();
            OsConfig.Handle();
        }
    }
}
