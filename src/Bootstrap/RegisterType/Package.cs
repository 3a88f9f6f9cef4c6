using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.RunTime;
using BrileTia.Package;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Package
    {
        public static void Register()
        {
            // Each Resolve gives a new ThreadFactory; only ComputerRunTime is shared.
            GlobalObject.AutofacBuilder.RegisterType<ThreadFactory>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<ComputerRunTime>().SingleInstance().EnableClassInterceptors();
        }
    }
}
