using System.Collections.Generic;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_VideoController.
    /// </summary>
    public class Win32VideoController
    {
        /// <summary>
        /// Every instance.
        /// </summary>
        public List<Win32VideoControllerInfo> Get()
        {
            return WmiHelper.Get<Win32VideoControllerInfo>("Win32_VideoController");
        }
    }
}
