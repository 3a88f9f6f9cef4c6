using System.Linq;
using BrileTia.Hardware.Computer.Utilities;
using OpenHardwareMonitor.Hardware;

namespace BrileTia.Hardware.Computer.Package
{
    /// <summary>
    /// The mainboard's running values, read from its sensors on each access.
    /// </summary>
    public class Mainboard
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static Mainboard Singleton { get; } = new Mainboard();

        /// <summary>
        /// Speed of the first fan, RPM (0 without one).
        /// </summary>
        public float Value => SensorHelper.Find(HardwareType.Mainboard)?.Sensors.FirstOrDefault(s => s.SensorType == SensorType.Fan)?.Value ?? 0;
    }
}
