namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A graphics card (Win32_VideoController).
    /// </summary>
    public class Win32VideoControllerInfo
    {
        /// <summary>
        /// Name; the stored key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Caption; the compared key.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Video memory, bytes.
        /// </summary>
        public long AdapterRAM { get; set; }

        /// <summary>
        /// Driver version.
        /// </summary>
        public string DriverVersion { get; set; }
    }
}
