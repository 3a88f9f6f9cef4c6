using BrileTia.Config;
using BrileTia.Entity;
using Newtonsoft.Json.Linq;

namespace BrileTia.Core.Hardware
{
    /// <summary>
    /// Reports a hardware or OS change to the backend and stores the new signature, so it is reported once.
    /// </summary>
    public class HardwareChange
    {
        public static void Handle(HardwareSystemDataInfo hardware, OSDataInfo os)
        {
            JObject data = new JObject();
            data["hardware"] = JObject.FromObject(hardware);
            data["os"] = JObject.FromObject(os);
            GlobalPackage.Websocket.V1("pc/computer/change", data, "-1");
            C.Resolve<Config.HardwareSign>().Set(GlobalData.HardwareSign);
        }
    }
}
