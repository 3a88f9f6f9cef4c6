using System.Windows.Forms;
using BrileTia.Core;

namespace BrileTia.Config
{
    /// <summary>
    /// The values shared by the whole program.
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// The signature of the hardware and OS read at this start.
        /// </summary>
        public static string HardwareSign;

        /// <summary>
        /// Whether the phone app is online, as the backend last said.
        /// </summary>
        public static bool MobileOnline;

        /// <summary>
        /// The computer id given by the authorization; 0 before it.
        /// </summary>
        public static int DeviceID;

        public static int USERID;

        public static ProcessCore ProcessCore = new ProcessCore();

        public static string StartupPath = Application.StartupPath;
    }
}
