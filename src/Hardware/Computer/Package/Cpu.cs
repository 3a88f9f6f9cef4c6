using System.Linq;
using BrileTia.Hardware.Computer.Utilities;
using OpenHardwareMonitor.Hardware;

namespace BrileTia.Hardware.Computer.Package
{
    /// <summary>
    /// The processor's running values, read from its sensors on each access.
    /// </summary>
    public class Cpu
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static Cpu Singleton { get; } = new Cpu();

        /// <summary>
        /// Package temperature, °C.
        /// </summary>
        public float TemperatureValue => SensorHelper.Value(HardwareType.CPU, SensorType.Temperature, "CPU Package");

        /// <summary>
        /// Total load, %.
        /// </summary>
        public float Value => SensorHelper.Value(HardwareType.CPU, SensorType.Load, "CPU Total");

        /// <summary>
        /// Number of cores (one load sensor each).
        /// </summary>
        public int CoreCount => SensorHelper.Find(HardwareType.CPU)?.Sensors.Count(s => s.SensorType == SensorType.Load && s.Name.StartsWith("CPU Core")) ?? 0;
    }
}
