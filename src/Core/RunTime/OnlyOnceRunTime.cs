using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Package;
using BrileTia.Patrol;
using BrileTia.Software.Application;
using BrileTia.UserExperiencePlan.Collect;

namespace BrileTia.Core.RunTime
{
    /// <summary>
    /// What runs once per process after the first authorization.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class OnlyOnceRunTime
    {
        public virtual void Handle()
        {
            var factory = C.Resolve<ThreadFactory>();
            C.Resolve<ClientOnlineRunTime>().Work();
            C.Resolve<OnlyOnce.Hardware>().Handle();
            C.Resolve<OnlyOnce.CheckComputerState>().Handle();
            C.Resolve<VolumePatrolHelper>().Handle();
            C.Resolve<Task.Hardware.Runtime>().Handle();
            C.Resolve<Task.Software.Application>().Handle();
            C.Resolve<Task.Software.ApplicationState>().Handle();
            factory.Cycle(ApplicationService.Scan, 10000);
            factory.New(C.Resolve<CollectRuntimeDays>().Upload, true);
        }
    }
}
