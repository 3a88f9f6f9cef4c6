using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Net;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Net
    {
        public static void Register()
        {
            // Each Resolve gives a new Websocket.
            GlobalObject.AutofacBuilder.RegisterType<Websocket>().EnableClassInterceptors();
        }
    }
}
