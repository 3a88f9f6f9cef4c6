using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Patrol;

namespace BrileTia.Bootstrap.RegisterType
{
    public class Patrol
    {
        public static void Register()
        {
            // VolumePatrolHelper is one shared instance.
            GlobalObject.AutofacBuilder.RegisterType<VolumePatrolHelper>().SingleInstance().EnableClassInterceptors();
        }
    }
}
