using BrileTia.Config;
using static C;

namespace BrileTia.Bootstrap.Config
{
    public class Client
    {
        public static void Handle()
        {

            // The event fires after the global is set, so handlers can read
            // GlobalObject.ClientConfig.
            GlobalObject.ClientConfig = Resolve<BrileTia.Core.Config.Client>().Load();
            GlobalEvents.Instance().OnClientConfigLoadComplete(GlobalObject.ClientConfig);

        }
    }
}
