namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A sound device (Win32_SoundDevice).
    /// </summary>
    public class Win32SoundDeviceInfo
    {
        /// <summary>
        /// Name; the part's key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Maker.
        /// </summary>
        public string Manufacturer { get; set; }
    }
}
