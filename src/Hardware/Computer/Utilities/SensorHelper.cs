using System.Linq;
using OpenHardwareMonitor.Hardware;
using OhmComputer = OpenHardwareMonitor.Hardware.Computer;

namespace BrileTia.Hardware.Computer.Utilities
{
    /// <summary>
    /// Reads sensors through OpenHardwareMonitor; one opened computer serves every reader.
    /// </summary>
    internal static class SensorHelper
    {
        private static readonly OhmComputer _computer = Open();

        private static OhmComputer Open()
        {
            OhmComputer ohm = new OhmComputer { CPUEnabled = true, MainboardEnabled = true, RAMEnabled = true, GPUEnabled = true };
            ohm.Open();
            return ohm;
        }

        /// <summary>
        /// The first hardware of one of the given types with its sensors updated now; null when none.
        /// </summary>
        public static IHardware Find(params HardwareType[] types)
        {
            IHardware hardware = _computer.Hardware.FirstOrDefault(h => types.Contains(h.HardwareType));
            hardware?.Update();
            return hardware;
        }

        /// <summary>
        /// The named sensor's value; 0 when the hardware or the sensor is missing.
        /// </summary>
        public static float Value(IHardware hardware, SensorType type, string name)
        {
            return hardware?.Sensors.FirstOrDefault(s => s.SensorType == type && s.Name == name)?.Value ?? 0;
        }

        /// <summary>
        /// The named sensor's current value on the first hardware of the type.
        /// </summary>
        public static float Value(HardwareType hardwareType, SensorType type, string name)
        {
            return Value(Find(hardwareType), type, name);
        }
    }
}
