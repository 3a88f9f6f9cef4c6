namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// The monitor (Win32_DesktopMonitor).
    /// </summary>
    public class Win32DesktopMonitorInfo
    {
        /// <summary>
        /// Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Plug and Play id; the part's key.
        /// </summary>
        public string PNPDeviceID { get; set; }

        /// <summary>
        /// Maker.
        /// </summary>
        public string MonitorManufacturer { get; set; }

        /// <summary>
        /// Width, pixels.
        /// </summary>
        public int ScreenWidth { get; set; }

        /// <summary>
        /// Height, pixels.
        /// </summary>
        public int ScreenHeight { get; set; }
    }
}
