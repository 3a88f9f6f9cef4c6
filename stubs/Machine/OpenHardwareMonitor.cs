// Stand-in for OpenHardwareMonitor (OpenHardwareMonitorLib): the sensors of this machine, read from
// the "Sensors" section of the machine file; only the members the program calls.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace OpenHardwareMonitor.Hardware
{
    /// <summary>
    /// Kinds of hardware.
    /// </summary>
    public enum HardwareType
    {
        Mainboard,
        CPU,
        RAM,
        GpuNvidia,
        GpuAti
    }

    /// <summary>
    /// Kinds of sensor.
    /// </summary>
    public enum SensorType
    {
        Temperature,
        Load,
        Fan,
        Power,
        Data,
        SmallData
    }

    /// <summary>
    /// One piece of hardware.
    /// </summary>
    public interface IHardware
    {
        /// <summary>Kind of hardware.</summary>
        HardwareType HardwareType { get; }

        /// <summary>Its name.</summary>
        string Name { get; }

        /// <summary>Its sensors as of the last Update.</summary>
        ISensor[] Sensors { get; }

        /// <summary>Reads the sensors again.</summary>
        void Update();
    }

    /// <summary>
    /// One sensor reading.
    /// </summary>
    public interface ISensor
    {
        /// <summary>Kind of sensor.</summary>
        SensorType SensorType { get; }

        /// <summary>Its name, such as "CPU Total".</summary>
        string Name { get; }

        /// <summary>Its value (°C, %, RPM, W, GB or MB by kind).</summary>
        float? Value { get; }
    }

    /// <summary>
    /// The machine: its hardware of the enabled kinds.
    /// </summary>
    public class Computer
    {
        /// <summary>Include the CPU.</summary>
        public bool CPUEnabled { get; set; }

        /// <summary>Include the mainboard.</summary>
        public bool MainboardEnabled { get; set; }

        /// <summary>Include the memory.</summary>
        public bool RAMEnabled { get; set; }

        /// <summary>Include graphics cards.</summary>
        public bool GPUEnabled { get; set; }

        /// <summary>The hardware found by Open.</summary>
        public IHardware[] Hardware { get; private set; } = new IHardware[0];

        /// <summary>
        /// Finds the hardware of the enabled kinds.
        /// </summary>
        public void Open()
        {
            Hardware = MachineFile.Read()["Sensors"]
                .Select(h => (IHardware)new FileHardware((HardwareType)Enum.Parse(typeof(HardwareType), (string)h["HardwareType"]), (string)h["Name"]))
                .Where(Enabled)
                .ToArray();
            foreach (IHardware hardware in Hardware)
            {
                hardware.Update();
            }
        }

        private bool Enabled(IHardware hardware)
        {
            switch (hardware.HardwareType)
            {
                case HardwareType.CPU: return CPUEnabled;
                case HardwareType.Mainboard: return MainboardEnabled;
                case HardwareType.RAM: return RAMEnabled;
                default: return GPUEnabled;
            }
        }
    }

    internal class FileHardware : IHardware
    {
        public FileHardware(HardwareType hardwareType, string name)
        {
            HardwareType = hardwareType;
            Name = name;
        }

        public HardwareType HardwareType { get; }

        public string Name { get; }

        public ISensor[] Sensors { get; private set; } = new ISensor[0];

        public void Update()
        {
            JToken entry = MachineFile.Read()["Sensors"]
                .FirstOrDefault(h => (string)h["HardwareType"] == HardwareType.ToString() && (string)h["Name"] == Name);
            Sensors = (entry?["Sensors"] ?? new JArray())
                .Select(s => (ISensor)new FileSensor((SensorType)Enum.Parse(typeof(SensorType), (string)s["SensorType"]), (string)s["Name"], (float?)s["Value"]))
                .ToArray();
        }
    }

    internal class FileSensor : ISensor
    {
        public FileSensor(SensorType sensorType, string name, float? value)
        {
            SensorType = sensorType;
            Name = name;
            Value = value;
        }

        public SensorType SensorType { get; }

        public string Name { get; }

        public float? Value { get; }
    }
}
