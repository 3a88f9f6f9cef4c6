using System;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.Aop;
using BrileTia.Core.Hardware;
using BrileTia.Middleware;
using BrileTia.UserExperiencePlan.Collect;

namespace BrileTia.Guard
{
    /// <summary>
    /// Joins the steps after an authorization and the hardware change report to their events, and counts the
    /// client's start.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class MainProgram
    {
        public virtual void Start()
        {
            GlobalData.ProcessCore.AuthSuccessEvent += AuthSuccess;
            GlobalEvents.Instance().HardwareEquipmentChangeEvent += HardwareChange.Handle;
            C.Resolve<CollectRuntimeDays>().ClientOpen();
        }

        private void AuthSuccess(object sender, EventArgs e)
        {
            AuthMiddleware.Success();
            RunTime.Everytime();
            RunTime.OnlyOnce();
        }
    }
}
