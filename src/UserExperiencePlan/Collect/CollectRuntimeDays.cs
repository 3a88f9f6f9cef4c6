using System;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.API;
using BrileTia.Core.Aop;
using BrileTia.Db;
using BrileTia.Entity;
using BrileTia.Utility;
using SqlSugar;

namespace BrileTia.UserExperiencePlan.Collect
{
    /// <summary>
    /// Counts the client's and the WebSocket's daily usage in today's row of collect_runtime_days, and uploads
    /// the rows of past days.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class CollectRuntimeDays
    {
        private object _lock = new object();

        public void ClientOpen()
        {
            Addition(CollectRuntimeDaysDb.AdditionClientOpen);
        }

        public void WebsocketOpen()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketOpen);
        }

        public void WebsocketClose()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketClose);
        }

        public void WebsocketReceive()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketReceive);
        }

        public void WebsocketSend()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketSend);
        }

        public void WebsocketHeartbeat()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketHeartbeat);
        }

        public void WebsocketReconnect()
        {
            Addition(CollectRuntimeDaysDb.AdditionWebsocketReconnect);
        }

        /// <summary>
        /// Counted when the backend answers a heartbeat.
        /// </summary>
        public void Survival()
        {
            Addition(CollectRuntimeDaysDb.AddSurvival);
        }

        /// <summary>
        /// Uploads each row of a past day not uploaded yet, and marks it uploaded.
        /// </summary>
        public virtual void Upload()
        {
            var client = App.GetClient();
            foreach (CollectRuntimeDaysInfo info in CollectRuntimeDaysDb.Draw(client, Today()))
            {
                if ((int)HttpAPI.Post("/pc/collectruntimedays/add", HttpUtility.ToPostString(info))["code"] == 100)
                {
                    CollectRuntimeDaysDb.UpdateStatus(client, info.id, 1);
                }
            }
        }

        /// <summary>
        /// Adds one to a counter of today's row, made first when missing; a failure is reported.
        /// </summary>
        private void Addition(Func<SqlSugarClient, int, int, int> addition)
        {
            try
            {
                lock (_lock)
                {
                    var client = App.GetClient();
                    int days = Today();
                    if (CollectRuntimeDaysDb.GetByDays(client, days) == null)
                    {
                        CollectRuntimeDaysDb.Create(client, new CollectRuntimeDaysInfo { days = days });
                    }
                    addition(client, days, 1);
                }
            }
            catch (Exception error)
            {
                C.ReportError(error, 1);
            }
        }

        private static int Today()
        {
            return Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
        }
    }
}
