using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.UserExperiencePlan.Collect;

namespace BrileTia.Bootstrap.RegisterType
{
    public class UserExperiencePlan
    {
        public static void Register()
        {
            // CollectRuntimeDays is one shared instance, so its state lives as long as the
            // container.
            GlobalObject.AutofacBuilder.RegisterType<CollectRuntimeDays>().SingleInstance().EnableClassInterceptors();
        }
    }
}
