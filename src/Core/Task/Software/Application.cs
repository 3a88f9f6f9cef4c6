/*
 * On each cycle of 3000 given to the thread factory, takes at most one item from each of NewSoft,
 * UninstallSoft and RenameSoft through FirstToEnd. Each item is forwarded over the websocket to
 * its matching pc/computerapp route.
 */
using BrileTia.Db;
using BrileTia.Software.Application;
using BrileTia.Utility;
using System;
using System.Threading.Tasks;
using BrileTia.Config;
using BrileTia.Package;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

namespace BrileTia.Core.Task.Software
{
  [Intercept(typeof(HookInterceptor))]
  public class Application
  {
    public virtual void Handle()
    {
      var factory = C.Resolve<ThreadFactory>();
      factory.Cycle(CallBack, 3000);
    }
    public void CallBack()
    {
      
      var newJToken = NewSoft.FirstToEnd();
      if (newJToken != null)
      {
        // A new-software item is sent unchanged as the only element of a data array.
        var newToken = new JObject();
        newToken["data"] = new JArray();
        ((JArray)newToken["data"]).Add(newJToken);
        GlobalPackage.Websocket.V1("pc/computerapp/news", newToken);
      }
      var uninstallToken = UninstallSoft.FirstToEnd();
      if (uninstallToken != null)
      {
        // Only FilePath is copied from the uninstall item, so its other fields are not sent.
        var uninstallEntry = new JObject();
        uninstallEntry["FilePath"] = uninstallToken["FilePath"];
        var uninstallJToken = new JObject();
        uninstallJToken["data"] = new JArray();
        ((JArray)uninstallJToken["data"]).Add(uninstallEntry);
        GlobalPackage.Websocket.V1("pc/computerapp/uninstall", uninstallJToken);
      }
      var renameToken = RenameSoft.FirstToEnd();
      if (renameToken != null)
      {
        // Rename is sent as a flat object, not a data array, mapping FilePath to local_path and
        // Name to filedescription.
        var renameJToken = new JObject();
        renameJToken["local_path"] = renameToken["FilePath"];
        renameJToken["filedescription"] = renameToken["Name"];
        GlobalPackage.Websocket.V1("pc/computerapp/rename", renameJToken);
      }
    }
  }
}
