using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Db;
using BrileTia.Entity;
using SqlSugar;
using System;
using static C;


namespace BrileTia.Core.Config
{
    [Intercept(typeof(HookInterceptor))]
    public class OS
    {
        /// <summary>
        /// The new row's id comes from Create, so later Save calls update this same row.
        /// </summary>
        private OsConfigInfo Init()
        {
            OsConfigInfo info = new OsConfigInfo();
            var client = App.GetClient();
            info.id = OsConfigDb.Create(client, info);
            return info;
        }
        public virtual void Save(OsConfigInfo info)
        {
            OsConfigDb.Update(App.GetClient(), info);
        }
        /// <summary>
        /// On a database error the error is reported and a default OsConfigInfo is returned, so
        /// callers never receive null.
        /// </summary>
        public virtual OsConfigInfo Load()
        {
            OsConfigInfo info = new OsConfigInfo();
            try
            {
                info = OsConfigDb.Get(App.GetClient());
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
