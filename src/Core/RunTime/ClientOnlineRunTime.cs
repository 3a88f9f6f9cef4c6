/*
 * Collects handler actions, here the resolved ClientNotice handler, and runs each in order; an
 * exception from one is reported through C.ReportError and does not stop the rest.
 */
using System;
using System.Collections.Generic;
using BrileTia.Core.RunTime.ClientOnline;

namespace BrileTia.Core.RunTime
{
  public class ClientOnlineRunTime
  {
    public void Work()
    {
      var actions = new List<Action>();
      Registered(actions);
      foreach (var action in actions)
      {
        try
        {
          action();
        }
        catch (Exception err)
        {
          C.ReportError(err);
        }
      }
    }

    private void Registered(List<Action> actions)
    {
      var clientNotice = C.Resolve<ClientNotice>();
      actions.Add(clientNotice.Handle);
    }
  }
}
