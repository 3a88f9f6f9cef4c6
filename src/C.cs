using System;
using System.Windows.Forms;
using Autofac;
using BrileTia.Config;
using BrileTia.Core.Error;
using Newtonsoft.Json.Linq;

/// <summary>
/// Shortcuts used across the program: the container, error reports, the UI thread and messages to the app.
/// </summary>
public static class C
{
    /// <summary>
    /// Resolves a registered type from the container built at start.
    /// </summary>
    public static T Resolve<T>()
    {
        return GlobalObject.AutofacContainer.Resolve<T>();
    }

    /// <summary>
    /// Queues the error in the error service, which keeps it in Bin\Data\ErrorLog.db until it is uploaded.
    /// </summary>
    public static void ReportError(Exception error, int level = 0, string message = "")
    {
        SystemErrorService.Singleton.Add(error.GetType().Name + "/" + level, message + error);
    }

    /// <summary>
    /// Runs the action on the UI thread when a window is open, else on the calling thread.
    /// </summary>
    public static void MainThread(Action action)
    {
        Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
        if (form != null && form.InvokeRequired)
        {
            form.BeginInvoke(action);
        }
        else
        {
            action();
        }
    }

    /// <summary>
    /// Sends the phone app a pc/push/app message of the given type.
    /// </summary>
    public static void ToApp(string type, int code, JToken data, string message)
    {
        JObject json = new JObject();
        json["type"] = "pc/push/app";
        json["version"] = "v3";
        json["data"] = new JObject();
        json["data"]["type"] = type;
        json["data"]["code"] = code;
        json["data"]["message"] = message;
        json["data"]["data"] = data;
        GlobalPackage.Websocket.V3Ansy("pc/push/app", json, "-1");
    }
}
