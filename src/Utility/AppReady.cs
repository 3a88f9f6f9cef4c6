using System.Net.NetworkInformation;

namespace BrileTia.Utility
{
    public class AppReady
    {
        /// <summary>
        /// Whether a network connection is up.
        /// </summary>
        public static bool IsNetworkOnline()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
