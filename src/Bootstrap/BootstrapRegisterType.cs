using Autofac;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.Aop;
using BrileTia.Forms;


namespace BrileTia.Bootstrap
{
    public class BootstrapRegisterType
    {
        /// <summary>
        /// Every registration must happen before Build; types added to the builder later are not in
        /// the container.
        /// </summary>
        public static void Load()
        {
           
            GlobalObject.AutofacBuilder = new ContainerBuilder();
            GlobalObject.AutofacBuilder.RegisterType<HookInterceptor>();
            GlobalObject.AutofacBuilder.RegisterType<Main>().EnableClassInterceptors();
            GlobalObject.AutofacBuilder.RegisterType<AppStart>().EnableClassInterceptors();
            RegisterType.Package.Register();
            RegisterType.Net.Register();
            RegisterType.Guard.Register();
            RegisterType.Received.Register();
            RegisterType.Core.Register();
            RegisterType.UserExperiencePlan.Register();
            RegisterType.Software.Register();
            RegisterType.Patrol.Register();

            RegisterType.Client.Register();

            // Only after this does Resolve work.
            GlobalObject.AutofacContainer = GlobalObject.AutofacBuilder.Build();
        }
    }
}
