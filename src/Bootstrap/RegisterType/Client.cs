using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.RunTime;
using BrileTia.Core.RunTime.ClientOnline;

namespace BrileTia.Bootstrap.RegisterType
{
    class Client
    {
        public static void Register()
        {
            // Both are single instances with class interceptors, so only their virtual members are
            // intercepted.
            GlobalObject.AutofacBuilder.RegisterType<ClientOnlineRunTime>().SingleInstance().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<ClientNotice>().SingleInstance().EnableClassInterceptors();
        }
    }
}
