using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Db;
using BrileTia.Entity;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;
using static BrileTia.Core.Config.HardwareUnique;

namespace BrileTia.Core.Config
{
    /// <summary>
    /// This stores the last reported key of each hardware part as one JSON object under the name
    /// "HardwareUnique".
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class HardwareUnique:CommonBase
    {
        CommonConfigInfo _info = null;
        JToken _token = null;
        public HardwareUnique():base("HardwareUnique")
        {

        }
        /// <summary>
        /// Returns an empty string when no record exists, the key is absent or the stored JSON
        /// gives null; the callers treat this as "never reported".
        /// </summary>
        public string GetByName(string name)
        {
            // GetToken also caches the parsed object in the base class, which SetToken later
            // merges into.
            JToken _json = GetToken();
            if (null == _json)
            {
                return string.Empty;
            }
            else
            {
                if (null == _json[name])
                {
                    return string.Empty;
                }
                else {
                    return _json[name].ToString();
                }
            }
        }

        public string GetBaseBoard()
        {
            return GetByName("BaseBoard");
        }

        public void SetBaseBoard(string val)
        {
            this.SetToken("BaseBoard", val);
        }

        public string GetBios()
        {
            return GetByName("Bios");
        }

        public void SetBios(string val)
        {
            this.SetToken("Bios", val);
        }

        public string GetCpu()
        {
            return GetByName("Cpu");
        }

        public void SetCpu(string val)
        {
            this.SetToken("Cpu", val);
        }

        public string GetDesktopmonitor()
        {
            return GetByName("Desktopmonitor");
        }

        public void SetDesktopmonitor(string val)
        {
            this.SetToken("Desktopmonitor", val);
        }

        /// <summary>
        /// The stored value is the JSON text of an array; an empty value gives an empty array, so
        /// its count of 0 will not match any machine with devices.
        /// </summary>
        public JArray GetDiskdrive()
        {
            string str = GetByName("Diskdrive");
            if(string.IsNullOrEmpty(str))
            {
                return new JArray();
            }
            else
            {
                return JArray.Parse(str);
            }
        }

        /// <summary>
        /// The array replaces the whole Diskdrive entry.
        /// </summary>
        public void SetDiskdrive(JArray val)
        {
            this.SetToken("Diskdrive",val);
        }

        public JArray GetPhysicalMemory()
        {
            string str = GetByName("PhysicalMemory");
            if (string.IsNullOrEmpty(str))
            {
                return new JArray();
            }
            else
            {
                return JArray.Parse(str);
            }
        }

        public void SetPhysicalMemory(JArray val)
        {
            this.SetToken("PhysicalMemory", val);
        }

        public JArray GetVideoController()
        {
            string str = GetByName("VideoController");
            if (string.IsNullOrEmpty(str))
            {
                return new JArray();
            }
            else
            {
                return JArray.Parse(str);
            }
        }

        public void SetVideoController(JArray val)
        {
            this.SetToken("VideoController", val);
        }

        public JArray GetNetworkAdapter()
        {
            string str = GetByName("NetworkAdapter");
            if (string.IsNullOrEmpty(str))
            {
                return new JArray();
            }
            else
            {
                return JArray.Parse(str);
            }
        }

        public void SetNetworkAdapter(JArray val)
        {
            this.SetToken("NetworkAdapter", val);
        }

        public JArray GetSoundDevice()
        {
            string str = GetByName("SoundDevice");
            if (string.IsNullOrEmpty(str))
            {
                return new JArray();
            }
            else
            {
                return JArray.Parse(str);
            }
        }

        public void SetSoundDevice(JArray val)
        {
            this.SetToken("SoundDevice", val);
        }

    }
}
