namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// The mainboard (Win32_BaseBoard).
    /// </summary>
    public class Win32BaseBoardInfo
    {
        /// <summary>
        /// Maker.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Model.
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Serial number; the part's key.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Revision.
        /// </summary>
        public string Version { get; set; }
    }
}
