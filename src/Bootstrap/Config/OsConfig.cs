using BrileTia.Config;
using BrileTia.Core.Config;
using static C;

namespace BrileTia.Bootstrap.Config
{
    public class OsConfig
    {
        public static void Handle()
        {
            // Stores the loaded OS config in GlobalObject.OsConfig.
            GlobalObject.OsConfig = Resolve<BrileTia.Core.Config.OS>().Load();
        }
    }
}
