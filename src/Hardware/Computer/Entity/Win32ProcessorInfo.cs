namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// The processor (Win32_Processor).
    /// </summary>
    public class Win32ProcessorInfo
    {
        /// <summary>
        /// Model name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Processor id; the part's key.
        /// </summary>
        public string ProcessorId { get; set; }

        /// <summary>
        /// Maker.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Cores.
        /// </summary>
        public int NumberOfCores { get; set; }

        /// <summary>
        /// Logical processors.
        /// </summary>
        public int NumberOfLogicalProcessors { get; set; }

        /// <summary>
        /// Top clock, MHz.
        /// </summary>
        public int MaxClockSpeed { get; set; }
    }
}
