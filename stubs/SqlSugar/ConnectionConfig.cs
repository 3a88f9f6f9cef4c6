// Replacement for the SqlSugar package, which no registry here serves: connection settings and mapping attributes.
using System;

namespace SqlSugar
{
    /// <summary>
    /// The database engines; only SQLite is used.
    /// </summary>
    public enum DbType
    {
        Sqlite
    }

    /// <summary>
    /// Where keys and identities are read from; only attributes are used.
    /// </summary>
    public enum InitKeyType
    {
        Attribute
    }

    /// <summary>
    /// Settings of a <see cref="SqlSugarClient"/>.
    /// </summary>
    public class ConnectionConfig
    {
        /// <summary>
        /// SQLite connection string, e.g. <c>Data Source=path;Version=3;</c>.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// The database engine.
        /// </summary>
        public DbType DbType { get; set; }

        /// <summary>
        /// Each command opens and closes its own connection either way.
        /// </summary>
        public bool IsAutoCloseConnection { get; set; }

        /// <summary>
        /// Where keys and identities are read from.
        /// </summary>
        public InitKeyType InitKeyType { get; set; }
    }

    /// <summary>
    /// Names the table of an entity class (default: the class name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SugarTableAttribute : Attribute
    {
        /// <summary>
        /// Maps the class to the table <paramref name="tableName"/>.
        /// </summary>
        public SugarTableAttribute(string tableName)
        {
            TableName = tableName;
        }

        /// <summary>
        /// The table name.
        /// </summary>
        public string TableName { get; }
    }

    /// <summary>
    /// Column settings of an entity property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumnAttribute : Attribute
    {
        /// <summary>
        /// False makes the column NOT NULL.
        /// </summary>
        public bool IsNullable { get; set; } = true;

        /// <summary>
        /// The column is the primary key.
        /// </summary>
        public bool IsPrimaryKey { get; set; }

        /// <summary>
        /// The database assigns the value on insert.
        /// </summary>
        public bool IsIdentity { get; set; }

        /// <summary>
        /// The column type used in CREATE TABLE instead of the one derived from the property.
        /// </summary>
        public string ColumnDataType { get; set; }
    }
}
