using System.Collections.Generic;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_DiskDrive.
    /// </summary>
    public class Win32DiskDrive
    {
        /// <summary>
        /// Every instance.
        /// </summary>
        public List<Win32DiskDriveInfo> Get()
        {
            return WmiHelper.Get<Win32DiskDriveInfo>("Win32_DiskDrive");
        }
    }
}
