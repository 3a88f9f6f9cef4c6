using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using BrileTia.Core.Config;
using BrileTia.Entity;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;

namespace BrileTia.Software.Application
{
    /// <summary>
    /// Compares the installed software with the list stored under LastSoftUpdate and queues the changes.
    /// </summary>
    public class ApplicationService
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Forgets the stored list and the unsent changes, so the next scan reports all installed software as new.
        /// </summary>
        public static void ReSet()
        {
            lock (_lock)
            {
                new LastSoftUpdate().Set("");
                NewSoft.Queue = new ConcurrentQueue<JToken>();
                UninstallSoft.Queue = new ConcurrentQueue<JToken>();
                RenameSoft.Queue = new ConcurrentQueue<JToken>();
            }
        }

        /// <summary>
        /// One pass: new FilePaths go to NewSoft, missing ones to UninstallSoft, a changed name at
        /// the same FilePath to RenameSoft; then the installed list is stored.
        /// </summary>
        public static void Scan()
        {
            lock (_lock)
            {
                var config = new LastSoftUpdate();
                var installed = SoftHelper.GetSoftWares();
                var last = (config.GetToken()?.ToObject<List<SoftInfo>>() ?? new List<SoftInfo>())
                    .ToDictionary(it => it.FilePath);
                var changed = false;
                foreach (var soft in installed)
                {
                    if (!last.TryGetValue(soft.FilePath, out var old))
                    {
                        NewSoft.Queue.Enqueue(JObject.FromObject(soft));
                        changed = true;
                    }
                    else if (old.ApplicationName != soft.ApplicationName)
                    {
                        var rename = new RenameSoftInfo { Name = soft.ApplicationName, FilePath = soft.FilePath };
                        RenameSoft.Queue.Enqueue(JObject.FromObject(rename));
                        changed = true;
                    }
                    last.Remove(soft.FilePath);
                }
                foreach (var old in last.Values)
                {
                    UninstallSoft.Queue.Enqueue(JObject.FromObject(old));
                    changed = true;
                }
                if (changed)
                {
                    config.Set(JsonHelper.ToString(JArray.FromObject(installed)));
                }
            }
        }
    }
}
