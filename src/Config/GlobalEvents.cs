using System;
using BrileTia.Entity;

namespace BrileTia.Config
{
    /// <summary>
    /// Raises the program-wide events.
    /// </summary>
    public class GlobalEvents
    {
        private static GlobalEvents _instance = new GlobalEvents();

        /// <summary>
        /// Raised with the new hardware and OS data when their signature differs from the stored one.
        /// </summary>
        public event Action<HardwareSystemDataInfo, OSDataInfo> HardwareEquipmentChangeEvent;

        public static GlobalEvents Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Hands the loaded client config on to ProcessCore's ConfigLoadCompleteEvent.
        /// </summary>
        public void OnClientConfigLoadComplete(ClientConfigInfo info)
        {
            GlobalData.ProcessCore.OnConfigLoadComplete(info, EventArgs.Empty);
        }

        public void OnHardwareEquipmentChange(HardwareSystemDataInfo hardware, OSDataInfo os)
        {
            HardwareEquipmentChangeEvent?.Invoke(hardware, os);
        }
    }
}
