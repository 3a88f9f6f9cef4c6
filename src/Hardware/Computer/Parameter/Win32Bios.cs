using System.Linq;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_BIOS.
    /// </summary>
    public class Win32Bios
    {
        /// <summary>
        /// The first instance (an empty one when WMI has none).
        /// </summary>
        public Win32BiosInfo Get()
        {
            return WmiHelper.Get<Win32BiosInfo>("Win32_BIOS").FirstOrDefault() ?? new Win32BiosInfo();
        }
    }
}
