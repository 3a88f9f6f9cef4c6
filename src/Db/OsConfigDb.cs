/*
 * Reads, inserts and updates the os_config row through a caller-supplied SqlSugar client.
 */
namespace BrileTia.Db
{
    /// <summary>
    /// HiPC客户端操作系统配置
    /// </summary>
    public class OsConfigDb
    {
        #region 获取操作系统的配置信息

        /// <summary>
        /// 获取操作系统的配置信息
        /// </summary>
        /// <returns></returns>
        public static Entity.OsConfigInfo Get(SqlSugar.SqlSugarClient client)
        {
            // Returns the first row, or null when the table is empty.
            return client.Queryable<Entity.OsConfigInfo>().First();
        }

        #endregion

        #region 创建操作系统的配置信息

        /// <summary>
        /// 创建操作系统的配置信息
        /// </summary>
        /// <returns></returns>
        public static int Create(SqlSugar.SqlSugarClient client, Entity.OsConfigInfo info)
        {
            // Returns the identity value given to the inserted row.
            return client.Insertable<Entity.OsConfigInfo>(info).ExecuteReturnIdentity();
        }

        #endregion

        #region 更新操作系统的配置信息

        /// <summary>
        /// 更新操作系统的配置信息
        /// </summary>
        /// <returns></returns>
        public static int Update(SqlSugar.SqlSugarClient client, Entity.OsConfigInfo info)
        {
            // Writes only BootTime and InstallTime into the row with info.id and returns the
            // changed-row count. A result of 0 means no row had that id.
            return client.Updateable<Entity.OsConfigInfo>(info).UpdateColumns(it => new {it.BootTime, it.InstallTime})
                .Where(it => it.id == info.id)
                .ExecuteCommand();
        }

        #endregion
    }
}
