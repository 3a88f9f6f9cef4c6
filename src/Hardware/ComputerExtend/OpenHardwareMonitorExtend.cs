using System.Collections.Generic;
using System.Linq;
using BrileTia.Hardware.Computer.Utilities;
using OpenHardwareMonitor.Hardware;

namespace BrileTia.Hardware.ComputerExtend
{
    /// <summary>
    /// Fan and graphics card readings for the running-state report.
    /// </summary>
    public static class OpenHardwareMonitorExtend
    {
        /// <summary>
        /// The mainboard's fans (name, rpm); null when there are none.
        /// </summary>
        public static List<object> GetFan()
        {
            List<object> fans = SensorHelper.Find(HardwareType.Mainboard)?.Sensors
                .Where(s => s.SensorType == SensorType.Fan)
                .Select(s => (object)new { name = s.Name, rpm = s.Value ?? 0 })
                .ToList();
            return fans?.Count > 0 ? fans : null;
        }

        /// <summary>
        /// The first graphics card: model, temperature (°C), core and memory load (%), memory total
        /// and used (MB), fan (RPM); "" and zeros without a card.
        /// </summary>
        public static Dictionary<string, string> GetGPUInfo()
        {
            IHardware gpu = SensorHelper.Find(HardwareType.GpuNvidia, HardwareType.GpuAti);
            return new Dictionary<string, string>
            {
                ["gpu_model"] = gpu?.Name ?? "",
                ["gpu_temperature"] = SensorHelper.Value(gpu, SensorType.Temperature, "GPU Core").ToString(),
                ["gpu_usage"] = SensorHelper.Value(gpu, SensorType.Load, "GPU Core").ToString(),
                ["gpu_xc_usage"] = SensorHelper.Value(gpu, SensorType.Load, "GPU Memory").ToString(),
                ["gpu_xc_memory"] = SensorHelper.Value(gpu, SensorType.SmallData, "GPU Memory Total").ToString(),
                ["gpu_used"] = SensorHelper.Value(gpu, SensorType.SmallData, "GPU Memory Used").ToString(),
                ["gpu_fan_speed"] = (gpu?.Sensors.FirstOrDefault(s => s.SensorType == SensorType.Fan)?.Value ?? 0).ToString()
            };
        }
    }
}
