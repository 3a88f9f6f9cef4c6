namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A disk drive (Win32_DiskDrive).
    /// </summary>
    public class Win32DiskDriveInfo
    {
        /// <summary>
        /// Model; the part's key.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Size, bytes.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Interface, such as SCSI or IDE.
        /// </summary>
        public string InterfaceType { get; set; }
    }
}
