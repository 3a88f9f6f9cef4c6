using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Db;
using BrileTia.Entity;

using System;
using static C;

namespace BrileTia.Core.Config
{
    [Intercept(typeof(HookInterceptor))]
    public class Client
    {
        /// <summary>
        /// Creates an empty row and keeps its id, so later Save calls target it.
        /// </summary>
        private ClientConfigInfo Init()
        {
            ClientConfigInfo info = new ClientConfigInfo();
            var client = App.GetClient();
            info.id = ClientConfigDb.Create(client, info);
            return info;
        }
        public virtual void Save(ClientConfigInfo info)
        {
            ClientConfigDb.Update(App.GetClient(), info);
        }
        /// <summary>
        /// If loading fails, the error is reported and a default config is returned instead of
        /// null.
        /// </summary>
        public virtual ClientConfigInfo Load()
        {
            ClientConfigInfo info = new ClientConfigInfo();
            try
            {
                info = ClientConfigDb.Get(App.GetClient());
                if (null == info)
                {
                    info = this.Init();
                }
            }
            catch (Exception error)
            {
                ReportError(error,1);
            }
            return info;
        }

    }
}
