using BrileTia.Guard;
using static C;

namespace BrileTia.Bootstrap
{
    public class BootstrapGuard
    {
        /// <summary>
        /// The guards start before MainProgram, which is resolved from the container.
        /// </summary>
        public static void Load()
        {
            BrileTia.Guard.Oauth.Instance().Start();
            BrileTia.Guard.WatchDog.Instance().Start();
            Resolve<MainProgram>().Start();
        }
    }
}
