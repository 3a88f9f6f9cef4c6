using System;
using System.IO;
using SqlSugar;

namespace BrileTia.Utility.Crontab
{
    public class CrontabScreenDbHelper
    {
        /// <summary>
        /// The path is built from the working directory when the type loads, so the database
        /// location depends on where the process was started.
        /// </summary>
        public static string _connectionString = $@"Data Source={Directory.GetCurrentDirectory()}\Bin\Data\CrontabScreen.db;Version=3;";
        
        private SqlSugarClient _client;

        public CrontabScreenDbHelper()
        {
            _client = new SqlSugarClient(new ConnectionConfig
            {
                ConnectionString = _connectionString,
                DbType = DbType.Sqlite,
                IsAutoCloseConnection = true,
                InitKeyType = InitKeyType.Attribute
            });
            // Creates the database and both tables from their attributes before any query
            // runs; the client stays open for the queries below.
            _client.DbMaintenance.CreateDatabase();
            _client.CodeFirst.InitTables(typeof(CrontabScreenRunLoggin));
            _client.CodeFirst.InitTables(typeof(CrontabScreenTaskModel));
        }


        /// <summary>
        /// Returns null when no task has this name.
        /// </summary>
        public CrontabScreenTaskModel GetCrontabScreenTask(string name)
        {
            return _client.Queryable<CrontabScreenTaskModel>().Where(c => c.Name.Equals(name)).First();
        }

        /// <summary>
        /// Sets Status to 0 on the first task with this name. Returns false if there is no such
        /// task or no row changed.
        /// </summary>
        public bool CloseTaskName(CrontabScreenTaskModel crontabScreen)
        {
            var model = _client.Queryable<CrontabScreenTaskModel>().Where(c => c.Name == crontabScreen.Name).First();
            if (model != null)
            {
                model.Status = 0;
                return _client.Updateable(model).ExecuteCommand()>0;
            }
            return false;
        }

        /// <summary>
        /// An existing task of the same name is only set back to Status 1, and the other values
        /// passed in are ignored. Only a new name inserts the given task.
        /// </summary>
        public bool CreateTaskName(CrontabScreenTaskModel task)
        {
            var model = _client.Queryable<CrontabScreenTaskModel>().Where(c => c.Name == task.Name).First();
            if (model != null)
            {
                model.Status = 1;
                return _client.Updateable(model).ExecuteCommand() > 0;
            }
            return _client.Insertable(task).ExecuteCommand() > 0;
        }

        public bool CreateLoggin(CrontabScreenRunLoggin log)
        {
            return _client.Insertable(log).ExecuteCommand() > 0;
        }
    }
}
