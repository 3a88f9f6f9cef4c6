using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.API;
using BrileTia.Core.Aop;
using BrileTia.Core.Config;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Parameter;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static C;

namespace BrileTia.Core.RunTime.OnlyOnce
{
    /// <summary>
    /// Calls go through HookInterceptor only on virtual members when the class is resolved from the
    /// container with class interceptors enabled; Handle is virtual, the private steps are not.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class Hardware
    {
        /// <summary>
        /// Returns at once; the hardware scan and uploads run on a thread made by ThreadFactory, so
        /// startup does not wait on WMI queries or HTTP calls.
        /// </summary>
        public virtual void Handle()
        {
            Resolve<BrileTia.Package.ThreadFactory>().New(Work,false);
        }

        /// <summary>
        /// All parts are read into HardwareConfig first, then each part is compared with its stored
        /// value and posted; a part whose report fails is not stored and is sent again on the next
        /// run.
        /// </summary>
        public void Work()
        {
            HardwareConfig.Win32BaseBoard = new Win32BaseBoard().Get();
            HardwareConfig.Win32Bios = new Win32Bios().Get();
            HardwareConfig.Win32Processor = new Win32Processor().Get();
            HardwareConfig.Win32DesktopMonitor = new Win32DesktopMonitor().Get();
            HardwareConfig.Win32DiskDrive = new Win32DiskDrive().Get();
            HardwareConfig.PhysicalMemory = new PhysicalMemory().Get();
            HardwareConfig.Win32VideoController = new Win32VideoController().Get();
            HardwareConfig.Win32NetworkAdapter = new Win32NetworkAdapter().Get();
            HardwareConfig.Win32SoundDevice = new Win32SoundDevice().Get();

            this.BaseBoard();
            this.Bios();
            this.Cpu();
            this.Desktopmonitor();
            this.Diskdrive();
            this.PhysicalMemory();
            this.VideoController();
            this.NetworkAdapter();
            this.SoundDevice();

        }

        /// <summary>
        /// Single-value parts are posted only when the stored key differs; the key is stored only
        /// when the server answers code 100, so a failed post is retried on the next run.
        /// </summary>
        private void BaseBoard()
        {
            string SerialNumber = HardwareConfig.Win32BaseBoard.SerialNumber;
            // An empty store gives an empty string, so the first run always posts unless the
            // serial number is also empty.
            if(Resolve<HardwareUnique>().GetBaseBoard()==SerialNumber)
            {
                return;
            }
            string str = HttpUtility.ToPostString(HardwareConfig.Win32BaseBoard);
            // Any code other than 100 leaves the stored serial unchanged.
            if ((int)HttpAPI.Post("/pc/hardwarebaseboard/add",str)["code"]!=100)
            {

            }
            else
            {
                Resolve<HardwareUnique>().SetBaseBoard(SerialNumber);
            }
        }

        private void Bios()
        {
            // The BIOS is keyed on its version string alone, so a BIOS update with the same board
            // is reported again.
            string version = HardwareConfig.Win32Bios.Version;
            if(Resolve<HardwareUnique>().GetBios()==version)
            {
                return;
            }
            string str = HttpUtility.ToPostString(HardwareConfig.Win32Bios);
            if ((int)HttpAPI.Post("/pc/hardwarebios/add", str)["code"] != 100)
            {

            }
            else
            {
                Resolve<HardwareUnique>().SetBios(version);
            }
        }

        private void Cpu()
        {
            // The CPU is keyed on ProcessorId.
            string processorId = HardwareConfig.Win32Processor.ProcessorId;
            if (Resolve<HardwareUnique>().GetCpu() == processorId)
            {
                return;
            }
            string str = HttpUtility.ToPostString(HardwareConfig.Win32Processor);
            if ((int)HttpAPI.Post("/pc/hardwarecpu/add", str)["code"] != 100)
            {

            }
            else
            {
                Resolve<HardwareUnique>().SetCpu(processorId);
            }
        }

        private void Desktopmonitor()
        {
            // The monitor is keyed on PNPDeviceID.
            string PNPDeviceID = HardwareConfig.Win32DesktopMonitor.PNPDeviceID;
            if (Resolve<HardwareUnique>().GetDesktopmonitor() == PNPDeviceID)
            {
                return;
            }
            string str = HttpUtility.ToPostString(HardwareConfig.Win32DesktopMonitor);
            if ((int)HttpAPI.Post("/pc/hardwaredesktopmonitor/add", str)["code"] != 100)
            {

            }
            else
            {
                Resolve<HardwareUnique>().SetDesktopmonitor(PNPDeviceID);
            }
        }

        /// <summary>
        /// Multi-device parts compare the set of keys, not their order; the whole list is posted
        /// again if the count or any key differs.
        /// </summary>
        private void Diskdrive()
        {
            JToken local = Resolve<HardwareUnique>().GetDiskdrive();

            // With stored ["A","B"] and current models ["B","A"] the counts match and IsEqual
            // holds, so nothing is sent.
            if (HardwareConfig.Win32DiskDrive.Count == local.Count())
            {
                List<string> current = new List<string>();
                List<string> stored = new List<string>();
                foreach (Win32DiskDriveInfo diskdrive in HardwareConfig.Win32DiskDrive)
                {
                    current.Add(diskdrive.Model);
                }
                foreach (JToken json in local)
                {
                    stored.Add(json.ToString());
                }
                if (IsEqual(current, stored))
                {
                    return;
                }
            }
           

            JArray ps = new JArray();
            int i = 0;
            foreach (Win32DiskDriveInfo diskdrive in HardwareConfig.Win32DiskDrive)
            {

                string str = HttpUtility.ToPostString(diskdrive);
                i++;
                // Only the first post of a batch carries isdelete=1, so the server may replace the
                // earlier list before the rest are added.
                if(i==1)
                {
                    str += "&isdelete=1";
                }
                if ((int)HttpAPI.Post("/pc/hardwarediskdrive/add", str)["code"] != 100)
                {

                }
                else
                {
                    // Only models the server accepted are stored; if some posts fail, the stored
                    // list is shorter than the device list and the next run posts every device
                    // again.
                    ps.Add(diskdrive.Model);
                }
            }
            // When every post fails nothing is written, so the old stored list stays.
            if (ps.Count > 0)
            {
                Resolve<HardwareUnique>().SetDiskdrive(ps);
            }
        }

        private void PhysicalMemory()
        {
            JToken local = Resolve<HardwareUnique>().GetPhysicalMemory();

            if (HardwareConfig.PhysicalMemory.Count == local.Count())
            {
                List<string> current = new List<string>();
                List<string> stored = new List<string>();
                foreach (PhysicalMemoryInfo info in HardwareConfig.PhysicalMemory)
                {
                    // Memory modules are keyed on SerialNumber.
                    current.Add(info.SerialNumber);
                }
                foreach (JToken json in local)
                {
                    stored.Add(json.ToString());
                }
                if (IsEqual(current, stored))
                {
                    return;
                }
            }

            JArray ps = new JArray();
            int i = 0;
            foreach (PhysicalMemoryInfo physicalmemory in HardwareConfig.PhysicalMemory)
            {
                string str = HttpUtility.ToPostString(physicalmemory);
                i++;
                if (i == 1)
                {
                    str += "&isdelete=1";
                }
                if ((int)HttpAPI.Post("/pc/hardwarephysicalmemory/add", str)["code"] != 100)
                {

                }
                else
                {
                    ps.Add(physicalmemory.SerialNumber);
                }
            }
            if (ps.Count > 0)
            {
                Resolve<HardwareUnique>().SetPhysicalMemory(ps);
            }
        }

        private void VideoController()
        {
            JToken local = Resolve<HardwareUnique>().GetVideoController();

            if (HardwareConfig.Win32VideoController.Count == local.Count())
            {
                List<string> current = new List<string>();
                List<string> stored = new List<string>();
                foreach (Win32VideoControllerInfo info in HardwareConfig.Win32VideoController)
                {
                    // Video controllers are keyed on Name, as they are stored.
                    current.Add(info.Name);
                }
                foreach (JToken json in local)
                {
                    stored.Add(json.ToString());
                }
                if (IsEqual(current, stored))
                {
                    return;
                }
            }

            JArray ps = new JArray();
            int i = 0;
            foreach (Win32VideoControllerInfo videocontroller in HardwareConfig.Win32VideoController)
            {
                string str = HttpUtility.ToPostString(videocontroller);
                i++;
                if (i == 1)
                {
                    str += "&isdelete=1";
                }
                if ((int)HttpAPI.Post("/pc/hardwarevideocontroller/add", str)["code"] != 100)
                {

                }
                else
                {
                    ps.Add(videocontroller.Name);
                }
            }
            if (ps.Count > 0)
            {
                Resolve<HardwareUnique>().SetVideoController(ps);
            }
        }

        private void NetworkAdapter()
        {
            JToken local = Resolve<HardwareUnique>().GetNetworkAdapter();

            if (HardwareConfig.Win32NetworkAdapter.Count == local.Count())
            {
                List<string> current = new List<string>();
                List<string> stored = new List<string>();
                foreach (Win32NetworkAdapterInfo info in HardwareConfig.Win32NetworkAdapter)
                {
                    // Network adapters are keyed on Name.
                    current.Add(info.Name);
                }
                foreach (JToken json in local)
                {
                    stored.Add(json.ToString());
                }
                if (IsEqual(current, stored))
                {
                    return;
                }
            }

            JArray ps = new JArray();
            int i = 0;
            foreach (Win32NetworkAdapterInfo networkadapter in HardwareConfig.Win32NetworkAdapter)
            {
                // Adapters whose PNPDeviceID starts with "PCI" are sent as type 0, all others as
                // type 1; a null PNPDeviceID would throw here.
                int type = networkadapter.PNPDeviceID.StartsWith("PCI")==true ? 0:1;
                // Only the name and type are posted, with the name URL-encoded as UTF-8.
                string str = $"name={HttpUtility.UrlEncode(networkadapter.Name,Encoding.UTF8)}&types={type}";
                i++;
                if (i == 1)
                {
                    str += "&isdelete=1";
                }
                if ((int)HttpAPI.Post("/pc/hardwarenetworkadapter/add", str)["code"] != 100)
                {

                }
                else
                {
                    ps.Add(networkadapter.Name);
                }
            }
            if (ps.Count > 0)
            {
                Resolve<HardwareUnique>().SetNetworkAdapter(ps);
            }
        }

        private void SoundDevice()
        {
            JToken local = Resolve<HardwareUnique>().GetSoundDevice();

            if (HardwareConfig.Win32SoundDevice.Count == local.Count())
            {
                List<string> current = new List<string>();
                List<string> stored = new List<string>();
                foreach (Win32SoundDeviceInfo info in HardwareConfig.Win32SoundDevice)
                {
                    current.Add(info.Name);
                }
                foreach (JToken json in local)
                {
                    stored.Add(json.ToString());
                }
                if (IsEqual(current, stored))
                {
                    return;
                }
            }

            JArray ps = new JArray();
            int i = 0;
            foreach (Win32SoundDeviceInfo sounddevice in HardwareConfig.Win32SoundDevice)
            {
                int type = 0;//硬件设备 0
                // Every sound device is sent as type 0.
                string str = $"name={HttpUtility.UrlEncode(sounddevice.Name, Encoding.UTF8)}&types={type}";
                i++;
                if (i == 1)
                {
                    str += "&isdelete=1";
                }
                if ((int)HttpAPI.Post("/pc/hardwaresounddevice/add", str)["code"] != 100)
                {

                }
                else
                {
                    ps.Add(sounddevice.Name);
                }
            }
            if (ps.Count > 0)
            {
                Resolve<HardwareUnique>().SetSoundDevice(ps);
            }
        }

        /// <summary>
        /// This is a set check in one direction after a count check: ["A","A"] and ["A","B"] count
        /// as equal.
        /// </summary>
        public bool IsEqual(List<string> ListA,List<string> ListB)
        {
            if(ListA.Count!=ListB.Count)
            {
                return false;
            }
            foreach(string item in ListA)
            {
                if(!ListB.Contains(item))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
