using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Guard;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Guard
    {
        public static void Register()
        {
            // Not a single instance: each Resolve gives a new MainProgram.
            GlobalObject.AutofacBuilder.RegisterType<MainProgram>().EnableClassInterceptors();
        }
    }
}
