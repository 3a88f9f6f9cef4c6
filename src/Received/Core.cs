using System;
using System.Collections.Generic;
using Autofac.Extras.DynamicProxy;
using BrileTia.Config;
using BrileTia.Core.Aop;
using BrileTia.Package;
using BrileTia.UserExperiencePlan.Collect;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;
using File = BrileTia.Received.V3.App.File;

namespace BrileTia.Received
{
    /// <summary>
    /// Routes each message from the backend by its type; a type that nothing handles is ignored.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class Core
    {
        /// <summary>
        /// The v3/app/file/ commands, each run on a thread of its own with the whole message.
        /// </summary>
        private static readonly Dictionary<string, Action<File, JToken>> _fileCommands = new Dictionary<string, Action<File, JToken>>
        {
            ["createfile"] = (file, data) => file.Createfile(data),
            ["movefile"] = (file, data) => file.Movefile(data),
            ["removefile"] = (file, data) => file.Removefile(data),
            ["delfile"] = (file, data) => file.Delfile(data),
            ["preview"] = (file, data) => file.Preview(data),
            ["share_file"] = (file, data) => file.Sharefile(data),
            ["send_file_to_computer"] = (file, data) => file.Send_File_To_Computer(data),
            ["upload_file"] = (file, data) => file.Upload_Multiple_File(data),
            ["upload_file_pause"] = (file, data) => file.Upload_File_Pause(data),
            ["upload_file_restart"] = (file, data) => file.Upload_File_Restart(data),
            ["upload_file_cancel"] = (file, data) => file.Upload_File_Cancel(data),
            ["share_save_download"] = (file, data) => file.Share_Save_Download(data)
        };

        public virtual void Handle(string message)
        {
            try
            {
                JToken json = JsonHelper.Token(message);
                string type = json["type"].ToString();
                Action<File, JToken> command;
                if (type.StartsWith("v3/app/file/") && _fileCommands.TryGetValue(type.Substring("v3/app/file/".Length), out command))
                {
                    C.Resolve<ThreadFactory>().New(() => command(new File(), json), true);
                }
                else if (type == "pc/oauth")
                {
                    Guard.Oauth.Instance().Received(json);
                }
                else if (type == "app/online")
                {
                    GlobalData.MobileOnline = (bool)json["data"]["online"];
                }
                else if (type == "pong")
                {
                    C.Resolve<CollectRuntimeDays>().Survival();
                }
            }
            catch (Exception error)
            {
                C.ReportError(error, 1, message);
            }
        }
    }
}
