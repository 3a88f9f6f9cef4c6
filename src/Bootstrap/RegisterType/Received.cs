using BrileTia.Config;
using Autofac;
using BrileTia.Received;
using Autofac.Extras.DynamicProxy;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Received
    {
        public static void Register()
        {
            // The full name is used because this class is also named Received.
            GlobalObject.AutofacBuilder.RegisterType<BrileTia.Received.Core>().SingleInstance().EnableClassInterceptors();
        }
    }
}
