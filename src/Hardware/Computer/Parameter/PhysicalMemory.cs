using System.Collections.Generic;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_PhysicalMemory.
    /// </summary>
    public class PhysicalMemory
    {
        /// <summary>
        /// Every instance.
        /// </summary>
        public List<PhysicalMemoryInfo> Get()
        {
            return WmiHelper.Get<PhysicalMemoryInfo>("Win32_PhysicalMemory");
        }
    }
}
