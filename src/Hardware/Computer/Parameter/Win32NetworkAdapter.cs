using System.Collections.Generic;
using System.Linq;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_NetworkAdapter.
    /// </summary>
    public class Win32NetworkAdapter
    {
        /// <summary>
        /// The adapters that are devices (those with a PNPDeviceID; the rest are software-only).
        /// </summary>
        public List<Win32NetworkAdapterInfo> Get()
        {
            return WmiHelper.Get<Win32NetworkAdapterInfo>("Win32_NetworkAdapter").Where(a => a.PNPDeviceID != null).ToList();
        }
    }
}
