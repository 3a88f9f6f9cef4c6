using Autofac.Extras.DynamicProxy;
using BrileTia.Core.API;
using BrileTia.Core.Aop;
using System;

namespace BrileTia.Core.RunTime.ClientOnline
{
    [Intercept(typeof(HookInterceptor))]
    public class ClientNotice
    {
        public void Handle()
        {
            this.Work();
        }

        public void Work()
        {
            // The online notice posts an empty body; any code other than 100 ends the call
            // silently.
            dynamic obj = HttpAPI.Post("/pc/computerv2/online","");
            if ((int)obj["code"]!= 100)
            {
                return;
            }
            Console.WriteLine("上线通知成功");
        }
    }
}
