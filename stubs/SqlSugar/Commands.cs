// Replacement for the SqlSugar package, which no registry here serves: query, insert and update, matched in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Mono.Data.Sqlite;

namespace SqlSugar
{
    /// <summary>
    /// A query on the table of <typeparamref name="T"/>; the conditions run on the rows read.
    /// </summary>
    public class SugarQueryable<T> where T : class, new()
    {
        private readonly SqlSugarClient _client;
        private readonly List<Func<T, bool>> _where = new List<Func<T, bool>>();

        internal SugarQueryable(SqlSugarClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Keeps only the rows matching <paramref name="expression"/>.
        /// </summary>
        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            _where.Add(expression.Compile());
            return this;
        }

        /// <summary>
        /// The first matching row, or null.
        /// </summary>
        public T First()
        {
            return ToList().FirstOrDefault();
        }

        /// <summary>
        /// All matching rows.
        /// </summary>
        public List<T> ToList()
        {
            return _client.Run(SqlSugarClient.Rows<T>).Select(r => r.Value).Where(row => _where.All(w => w(row))).ToList();
        }
    }

    /// <summary>
    /// An insert of one entity; identity columns are left to the database.
    /// </summary>
    public class SugarInsertable<T> where T : class, new()
    {
        private readonly SqlSugarClient _client;
        private readonly T _entity;

        internal SugarInsertable(SqlSugarClient client, T entity)
        {
            _client = client;
            _entity = entity;
        }

        /// <summary>
        /// Inserts the row; returns the rows inserted.
        /// </summary>
        public int ExecuteCommand()
        {
            return _client.Run(Insert);
        }

        /// <summary>
        /// Inserts the row; returns its new identity (last_insert_rowid).
        /// </summary>
        public int ExecuteReturnIdentity()
        {
            return _client.Run(c =>
            {
                Insert(c);
                using (var command = new SqliteCommand("SELECT last_insert_rowid()", c))
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            });
        }

        private int Insert(SqliteConnection connection)
        {
            var columns = SqlSugarClient.Columns(typeof(T)).Where(p => !SqlSugarClient.Column(p).IsIdentity).ToList();
            string sql = "INSERT INTO " + SqlSugarClient.Table(typeof(T))
                + " (" + string.Join(", ", columns.Select(p => "\"" + p.Name + "\"")) + ")"
                + " VALUES (" + string.Join(", ", columns.Select((p, i) => "@p" + i)) + ")";
            return SqlSugarClient.Execute(connection, sql, columns.Select(p => p.GetValue(_entity)));
        }
    }

    /// <summary>
    /// An update from one entity; the rows are matched in memory and written back by rowid.
    /// </summary>
    public class SugarUpdateable<T> where T : class, new()
    {
        private readonly SqlSugarClient _client;
        private readonly T _entity;
        private readonly List<Func<T, bool>> _where = new List<Func<T, bool>>();
        private readonly List<KeyValuePair<string, Func<T, object>>> _set = new List<KeyValuePair<string, Func<T, object>>>();
        private string[] _columns;

        internal SugarUpdateable(SqlSugarClient client, T entity)
        {
            _client = client;
            _entity = entity;
        }

        /// <summary>
        /// Writes only the entity's members listed in <c>it => new { it.A, it.B }</c>.
        /// </summary>
        public SugarUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns)
        {
            _columns = ((NewExpression)columns.Body).Members.Select(m => m.Name).ToArray();
            return this;
        }

        /// <summary>
        /// Changes only the rows matching <paramref name="expression"/> (default: the entity's primary key).
        /// </summary>
        public SugarUpdateable<T> Where(Expression<Func<T, bool>> expression)
        {
            _where.Add(expression.Compile());
            return this;
        }

        /// <summary>
        /// Sets a column from <c>it => it.Column == value</c>; the value is computed on each row.
        /// </summary>
        public SugarUpdateable<T> SetColumns(Expression<Func<T, bool>> expression)
        {
            var body = (BinaryExpression)expression.Body;
            var value = Expression.Lambda<Func<T, object>>(Expression.Convert(body.Right, typeof(object)), expression.Parameters);
            _set.Add(new KeyValuePair<string, Func<T, object>>(((MemberExpression)body.Left).Member.Name, value.Compile()));
            return this;
        }

        /// <summary>
        /// Runs the update; returns the rows changed.
        /// </summary>
        public int ExecuteCommand()
        {
            PropertyInfo[] properties = SqlSugarClient.Columns(typeof(T));
            PropertyInfo key = properties.FirstOrDefault(p => SqlSugarClient.Column(p).IsPrimaryKey);
            var set = _set.Count > 0 ? _set : properties
                .Where(p => _columns == null ? p != key : _columns.Contains(p.Name))
                .Select(p => new KeyValuePair<string, Func<T, object>>(p.Name, row => p.GetValue(_entity)))
                .ToList();
            var where = _where.Count > 0 ? _where : new List<Func<T, bool>> { row => Equals(key.GetValue(row), key.GetValue(_entity)) };
            string sql = "UPDATE " + SqlSugarClient.Table(typeof(T))
                + " SET " + string.Join(", ", set.Select((s, i) => "\"" + s.Key + "\" = @p" + i))
                + " WHERE rowid = @p" + set.Count;
            return _client.Run(c => SqlSugarClient.Rows<T>(c)
                .Where(r => where.All(w => w(r.Value)))
                .Sum(r => SqlSugarClient.Execute(c, sql, set.Select(s => s.Value(r.Value)).Concat(new object[] { r.Key }))));
        }
    }
}
