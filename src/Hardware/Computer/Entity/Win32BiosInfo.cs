namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// The BIOS (Win32_BIOS).
    /// </summary>
    public class Win32BiosInfo
    {
        /// <summary>
        /// Maker.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Version; the part's key.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
