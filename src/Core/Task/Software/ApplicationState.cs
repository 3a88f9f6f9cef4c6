/*
 * On each cycle, sends RuntimeService's RunTop5 and StopTop5 results, each under a data field, to
 * pc/computerapp/run and pc/computerapp/stop through WebsocketV1Helper.Online.
 */
using BrileTia.Software.Application;
using System;
using System.Linq;
using BrileTia.Package;

using Newtonsoft.Json.Linq;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

namespace BrileTia.Core.Task.Software
{
  
  [Intercept(typeof(HookInterceptor))]
  public class ApplicationState
  {
    public virtual void Handle()
    {
      var factory = C.Resolve<ThreadFactory>();
      factory.Cycle(CallBack, 3000);
    }
    public void CallBack()
    {

      var runData = RuntimeService.RunTop5();

      // An empty result sends no message, so these routes only receive non-empty lists.
      if (runData.Count() > 0)
      {
        JToken runJToken = new JObject();
        runJToken["data"] = runData;
        Utility.WebsocketV1Helper.Online("pc/computerapp/run", runJToken, "0");
      }

      var stopData = RuntimeService.StopTop5();
      if (stopData.Count() > 0)
      {
        JToken stopJToken = new JObject();
        stopJToken["data"] = stopData;
        Utility.WebsocketV1Helper.Online("pc/computerapp/stop", stopJToken, "0");
      }
    }
  }
}
