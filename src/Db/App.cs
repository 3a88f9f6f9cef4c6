using BrileTia.Config;
using BrileTia.Entity;
using SqlSugar;

namespace BrileTia.Db
{
    /// <summary>
    /// The program's settings database, Bin\Data\Config.db.
    /// </summary>
    public class App
    {
        private static bool _isInit;

        /// <summary>
        /// A client on the settings database; the first call makes the file and its tables.
        /// </summary>
        public static SqlSugarClient GetClient()
        {
            SqlSugarClient client = new SqlSugarClient(new ConnectionConfig
            {
                ConnectionString = $@"Data Source={GlobalData.StartupPath}\Bin\Data\Config.db;Version=3;",
                DbType = DbType.Sqlite,
                IsAutoCloseConnection = true,
                InitKeyType = InitKeyType.Attribute
            });
            if (!_isInit)
            {
                client.DbMaintenance.CreateDatabase();
                client.CodeFirst.InitTables(typeof(ClientConfigInfo));
                client.CodeFirst.InitTables(typeof(OsConfigInfo));
                client.CodeFirst.InitTables(typeof(CommonConfigInfo));
                client.CodeFirst.InitTables(typeof(CollectRuntimeDaysInfo));
                _isInit = true;
            }
            return client;
        }
    }
}
