using System.Collections.Generic;

namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// The hardware read at startup, held for the inventory report.
    /// </summary>
    public static class HardwareConfig
    {
        /// <summary>
        /// Mainboard.
        /// </summary>
        public static Win32BaseBoardInfo Win32BaseBoard { get; set; }

        /// <summary>
        /// BIOS.
        /// </summary>
        public static Win32BiosInfo Win32Bios { get; set; }

        /// <summary>
        /// Processor.
        /// </summary>
        public static Win32ProcessorInfo Win32Processor { get; set; }

        /// <summary>
        /// Monitor.
        /// </summary>
        public static Win32DesktopMonitorInfo Win32DesktopMonitor { get; set; }

        /// <summary>
        /// Disk drives.
        /// </summary>
        public static List<Win32DiskDriveInfo> Win32DiskDrive { get; set; }

        /// <summary>
        /// Memory modules.
        /// </summary>
        public static List<PhysicalMemoryInfo> PhysicalMemory { get; set; }

        /// <summary>
        /// Graphics cards.
        /// </summary>
        public static List<Win32VideoControllerInfo> Win32VideoController { get; set; }

        /// <summary>
        /// Network adapters.
        /// </summary>
        public static List<Win32NetworkAdapterInfo> Win32NetworkAdapter { get; set; }

        /// <summary>
        /// Sound devices.
        /// </summary>
        public static List<Win32SoundDeviceInfo> Win32SoundDevice { get; set; }
    }
}
