using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Software
    {
        public static void Register()
        {
            // Each Resolve gives a new SystemData, which reads the OS afresh.
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Core.Software.SystemData>().EnableClassInterceptors();
        }
    }
}
