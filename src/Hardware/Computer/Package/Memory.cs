using BrileTia.Hardware.Computer.Utilities;
using OpenHardwareMonitor.Hardware;

namespace BrileTia.Hardware.Computer.Package
{
    /// <summary>
    /// The memory's running values, read from its sensors on each access.
    /// </summary>
    public class Memory
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static Memory Singleton { get; } = new Memory();

        /// <summary>
        /// Free memory, GB.
        /// </summary>
        public float AvailableMemory => SensorHelper.Value(HardwareType.RAM, SensorType.Data, "Available Memory");

        /// <summary>
        /// Share in use, %.
        /// </summary>
        public float MemoryScale => SensorHelper.Value(HardwareType.RAM, SensorType.Load, "Memory");
    }
}
