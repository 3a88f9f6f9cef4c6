namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A fixed drive's space, in GB.
    /// </summary>
    public class HardDiskInfo
    {
        /// <summary>
        /// Root, such as C:\.
        /// </summary>
        public string PartitionName { get; set; }

        /// <summary>
        /// Label.
        /// </summary>
        public string VolumeLabel { get; set; }

        /// <summary>
        /// Total.
        /// </summary>
        public double SumSpace { get; set; }

        /// <summary>
        /// Used.
        /// </summary>
        public double UseSpace { get; set; }

        /// <summary>
        /// Free.
        /// </summary>
        public double FreeSpace { get; set; }

        /// <summary>
        /// Whether it holds the system.
        /// </summary>
        public bool IsPrimary { get; set; }
    }
}
