using BrileTia.Core.RunTime;
using BrileTia.Software.Application;

namespace BrileTia.Middleware
{
    public class RunTime
    {
        private static bool _isInit = false;
        private static object _lock = new object();

        /// <summary>
        /// Runs the restart and reinstall checks before RuntimeService.Init, on every call.
        /// </summary>
        public static void Everytime()
        {
            AuthComplete.Run();
            RuntimeService.Init();
        }

        public static void OnlyOnce()
        {
            // The flag is set before Handle runs, so Handle runs at most once per process even
            // with concurrent callers. It is not retried if it throws.
            lock (_lock)
            {
                if (_isInit)
                    return;
                _isInit = true;
                C.Resolve<OnlyOnceRunTime>().Handle();
            }
        }
    }
}
