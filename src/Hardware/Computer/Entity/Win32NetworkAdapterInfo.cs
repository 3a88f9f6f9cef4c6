namespace BrileTia.Hardware.Computer.Entity
{
    /// <summary>
    /// A network adapter (Win32_NetworkAdapter).
    /// </summary>
    public class Win32NetworkAdapterInfo
    {
        /// <summary>
        /// Name; the part's key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Plug and Play id ("PCI..." for a card).
        /// </summary>
        public string PNPDeviceID { get; set; }

        /// <summary>
        /// MAC address.
        /// </summary>
        public string MACAddress { get; set; }
    }
}
