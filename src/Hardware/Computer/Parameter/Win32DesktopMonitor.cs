using System.Linq;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_DesktopMonitor.
    /// </summary>
    public class Win32DesktopMonitor
    {
        /// <summary>
        /// The first instance (an empty one when WMI has none).
        /// </summary>
        public Win32DesktopMonitorInfo Get()
        {
            return WmiHelper.Get<Win32DesktopMonitorInfo>("Win32_DesktopMonitor").FirstOrDefault() ?? new Win32DesktopMonitorInfo();
        }
    }
}
