using System.Collections.Generic;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_SoundDevice.
    /// </summary>
    public class Win32SoundDevice
    {
        /// <summary>
        /// Every instance.
        /// </summary>
        public List<Win32SoundDeviceInfo> Get()
        {
            return WmiHelper.Get<Win32SoundDeviceInfo>("Win32_SoundDevice");
        }
    }
}
