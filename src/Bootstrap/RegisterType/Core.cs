using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Core
    {
        public static void Register()
        {
            // The configs are single instances: HardwareUnique writes onto the copy it read last, so a fresh
            // instance for each Set would drop the other stored keys.
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Config.Client>().SingleInstance().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Config.OS>().SingleInstance().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Config.HardwareSign>().SingleInstance().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Config.HardwareUnique>().SingleInstance().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Hardware.SystemData>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.RunTime.OnlyOnceRunTime>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.RunTime.OnlyOnce.Hardware>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.RunTime.OnlyOnce.CheckComputerState>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Task.Hardware.Runtime>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Task.Software.Application>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Task.Software.ApplicationState>().EnableClassInterceptors();
        }
    }
}
