using BrileTia.Db;
using BrileTia.Entity;
using Newtonsoft.Json.Linq;
using SqlSugar;
using BrileTia.Utility;

namespace BrileTia.Core.Config
{
    public class CommonBase
    {
        private string _keyName = string.Empty;
        CommonConfigInfo _info = null;
        JToken _token = null;
        public CommonBase(string keyName)
        {
            _keyName = keyName;
        }
        /// <summary>
        /// This reloads from the database on every call and keeps the parsed result, so SetToken
        /// writes onto the latest copy that was read.
        /// </summary>
        public JToken GetToken()
        {
            _info = this.Get(_keyName);

            if (null == _info)
            {
                return null;
            }

            _token = JsonHelper.Token(_info.Context);
            return _token;
        }

        /// <summary>
        /// If GetToken was never called or found nothing, a fresh object is started, and the whole
        /// object is written back, which replaces the keys stored before.
        /// </summary>
        public void SetToken(string name, JToken val)
        {
            if (null == _token)
            {
                _token = new JObject();
            }
            _token[name] = val;

            string str = JsonHelper.ToString(_token);
            this.Update(_keyName, str);
        }

        public void Set(string val)
        {
           Update(_keyName, val);
        }

        public string GetData()
        {
            return this.Get(_keyName).Context;
        }

        /// <summary>
        /// A missing row is created empty and a blank info carrying only Name is returned; it is
        /// never null.
        /// </summary>
        public CommonConfigInfo Get(string name)
        {   var client = App.GetClient();
            var mod = CommonConfigDb.Get(client,name);
            if (null == mod)
            {
                mod = new CommonConfigInfo();
                mod.Name = name;
                this.Init(client,name);
            }
            return mod;
        }

        public int Init(SqlSugarClient client, string name)
        {
            CommonConfigInfo info = new CommonConfigInfo();
            info.Name = name;
            return CommonConfigDb.Create(client, info);
        }

        /// <summary>
        /// When the row is missing, it is created first and then updated with the new Context.
        /// </summary>
        public int Update(string name, string val)
        {
            var client = App.GetClient();
            CommonConfigInfo info = CommonConfigDb.Get(client,name);

            if (null == info)
            {
                info = new CommonConfigInfo();
                info.Name = name;
                info.Context = val;
                this.Init(client, name);
            }
            else 
            {
                info.Context = val;
            }
            return CommonConfigDb.Update(client, info);
        }
    }
}
