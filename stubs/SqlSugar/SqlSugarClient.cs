// Replacement for the SqlSugar package, which no registry here serves: the client over Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace SqlSugar
{
    /// <summary>
    /// Entry point; every command opens its own connection, so the client stays usable after Dispose.
    /// </summary>
    public class SqlSugarClient : IDisposable
    {
        // Serialises commands in this process, so read-then-write updates do not interleave.
        private static readonly object Gate = new object();
        private readonly ConnectionConfig _config;

        /// <summary>
        /// Creates a client with the given settings.
        /// </summary>
        public SqlSugarClient(ConnectionConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// Database maintenance.
        /// </summary>
        public DbMaintenance DbMaintenance => new DbMaintenance(this);

        /// <summary>
        /// Table creation from entity classes.
        /// </summary>
        public CodeFirst CodeFirst => new CodeFirst(this);

        /// <summary>
        /// Starts a query on the table of <typeparamref name="T"/>.
        /// </summary>
        public SugarQueryable<T> Queryable<T>() where T : class, new()
        {
            return new SugarQueryable<T>(this);
        }

        /// <summary>
        /// Starts an insert of <paramref name="entity"/>.
        /// </summary>
        public SugarInsertable<T> Insertable<T>(T entity) where T : class, new()
        {
            return new SugarInsertable<T>(this, entity);
        }

        /// <summary>
        /// Starts an update from <paramref name="entity"/>.
        /// </summary>
        public SugarUpdateable<T> Updateable<T>(T entity) where T : class, new()
        {
            return new SugarUpdateable<T>(this, entity);
        }

        /// <summary>
        /// Nothing to release: connections are closed after each command.
        /// </summary>
        public void Dispose()
        {
        }

        // The database file path, with \ turned into / on Unix.
        internal string DataSource =>
            new SqliteConnectionStringBuilder(_config.ConnectionString).DataSource.Replace('\\', Path.DirectorySeparatorChar);

        // Runs work on a freshly opened connection.
        internal TResult Run<TResult>(Func<SqliteConnection, TResult> work)
        {
            var builder = new SqliteConnectionStringBuilder(_config.ConnectionString) { DataSource = DataSource };
            lock (Gate)
            {
                using (var connection = new SqliteConnection(builder.ToString()))
                {
                    connection.Open();
                    return work(connection);
                }
            }
        }

        // Executes sql with the values bound to @p0, @p1, ...; returns the rows changed.
        internal static int Execute(SqliteConnection connection, string sql, IEnumerable<object> values)
        {
            using (var command = new SqliteCommand(sql, connection))
            {
                int i = 0;
                foreach (object value in values)
                {
                    command.Parameters.AddWithValue("@p" + i++, value ?? DBNull.Value);
                }
                return command.ExecuteNonQuery();
            }
        }

        internal static string Table(Type type)
        {
            var table = (SugarTableAttribute)Attribute.GetCustomAttribute(type, typeof(SugarTableAttribute));
            return "\"" + (table?.TableName ?? type.Name) + "\"";
        }

        // The mapped columns: public read-write properties.
        internal static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToArray();
        }

        internal static SugarColumnAttribute Column(PropertyInfo property)
        {
            return (SugarColumnAttribute)Attribute.GetCustomAttribute(property, typeof(SugarColumnAttribute)) ?? new SugarColumnAttribute();
        }

        // Reads every row of T's table with its rowid.
        internal static List<KeyValuePair<long, T>> Rows<T>(SqliteConnection connection) where T : class, new()
        {
            PropertyInfo[] columns = Columns(typeof(T));
            string sql = "SELECT rowid, " + string.Join(", ", columns.Select(p => "\"" + p.Name + "\"")) + " FROM " + Table(typeof(T)) + " ORDER BY rowid";
            var rows = new List<KeyValuePair<long, T>>();
            using (var command = new SqliteCommand(sql, connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new T();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        object value = reader.GetValue(i + 1);
                        if (!(value is DBNull))
                        {
                            columns[i].SetValue(row, Convert.ChangeType(value, columns[i].PropertyType, CultureInfo.InvariantCulture));
                        }
                    }
                    rows.Add(new KeyValuePair<long, T>(Convert.ToInt64(reader.GetValue(0)), row));
                }
            }
            return rows;
        }
    }

    /// <summary>
    /// Database maintenance.
    /// </summary>
    public class DbMaintenance
    {
        private readonly SqlSugarClient _client;

        internal DbMaintenance(SqlSugarClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Creates the database file's folder (SQLite makes the file on first open).
        /// </summary>
        public bool CreateDatabase()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_client.DataSource)));
            return true;
        }
    }

    /// <summary>
    /// Table creation from entity classes.
    /// </summary>
    public class CodeFirst
    {
        private readonly SqlSugarClient _client;

        internal CodeFirst(SqlSugarClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Creates the table of <paramref name="entityType"/> when it does not exist.
        /// </summary>
        public void InitTables(Type entityType)
        {
            var columns = SqlSugarClient.Columns(entityType).Select(p =>
            {
                SugarColumnAttribute column = SqlSugarClient.Column(p);
                if (column.IsPrimaryKey && column.IsIdentity)
                {
                    return "\"" + p.Name + "\" INTEGER PRIMARY KEY AUTOINCREMENT";
                }
                return "\"" + p.Name + "\" " + (column.ColumnDataType ?? SqlType(p.PropertyType))
                    + (column.IsPrimaryKey ? " PRIMARY KEY" : "") + (column.IsNullable ? "" : " NOT NULL");
            });
            string sql = "CREATE TABLE IF NOT EXISTS " + SqlSugarClient.Table(entityType) + " (" + string.Join(", ", columns) + ")";
            _client.Run(c => SqlSugarClient.Execute(c, sql, new object[0]));
        }

        private static string SqlType(Type type)
        {
            if (type == typeof(int) || type == typeof(long) || type == typeof(bool))
            {
                return "INTEGER";
            }
            return type == typeof(DateTime) ? "DATETIME" : "TEXT";
        }
    }
}
