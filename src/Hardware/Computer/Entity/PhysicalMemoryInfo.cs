namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A memory module (Win32_PhysicalMemory).
    /// </summary>
    public class PhysicalMemoryInfo
    {
        /// <summary>
        /// Maker.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Serial number; the part's key.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Part number.
        /// </summary>
        public string PartNumber { get; set; }

        /// <summary>
        /// Size, bytes.
        /// </summary>
        public long Capacity { get; set; }

        /// <summary>
        /// Speed, MHz.
        /// </summary>
        public int Speed { get; set; }
    }
}
