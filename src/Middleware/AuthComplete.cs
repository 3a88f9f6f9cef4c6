using System;
using BrileTia.Entity;
using Newtonsoft.Json.Linq;

namespace BrileTia.Middleware
{
    public class AuthComplete
    {
        /// <summary>
        ///  授权成功进行业务检查
        /// </summary>
        public static void Run()
        {
            // Both checks compare one snapshot with the saved config. The restart check runs
            // first.
            var dataInfo = C.Resolve<Core.Software.SystemData>().Get();
            Restart(dataInfo);
            ReInstall(dataInfo);
        }

        private static void Restart(OSDataInfo dataInfo)
        {
            if (BrileTia.Config.GlobalObject.OsConfig.BootTime != dataInfo.BootUpTime)
            {
                // The new boot time is saved before the follow-up steps, so a restart is handled
                // once per boot even if a later step throws.
                BrileTia.Config.GlobalObject.OsConfig.BootTime = dataInfo.BootUpTime;
                C.Resolve<Core.Config.OS>().Save(BrileTia.Config.GlobalObject.OsConfig);
                Core.RunTime.ComputerRestart.MainEntrance.Run();
                Service.Tasks.TimeTaskService.Singleton.RemoveByTypes("system/windowns/close");
                Config.GlobalPackage.Websocket.V1("pc/operatingsystem/restart",new JObject(), "-1");
            }
        }

        private static void ReInstall(OSDataInfo dataInfo)
        {
            if (BrileTia.Config.GlobalObject.OsConfig.InstallTime != dataInfo.InstallTime)
            {
                // The new install time is saved first, so the reset and unauthorization happen
                // once per install time.
                BrileTia.Config.GlobalObject.OsConfig.InstallTime = dataInfo.InstallTime;
                C.Resolve<Core.Config.OS>().Save(BrileTia.Config.GlobalObject.OsConfig);
                Software.Application.ApplicationService.ReSet();
                Config.GlobalData.ProcessCore.OnUnOauth(null, new EventArgs());
                Config.GlobalPackage.Websocket.V1("pc/operatingsystem/reinstall",new JObject(), "-1");
            }
        }
    }
}
