/*
 * Reads, inserts and updates client_config rows through a caller-supplied SqlSugar client. No
 * method here opens or disposes a connection.
 */
#region using

using System.Linq;

#endregion

namespace BrileTia.Db
{
    /// <summary>
    /// HiPC客户端配置
    /// </summary>
    public class ClientConfigDb
    {
        #region 获取用户配置信息

        /// <summary>
        /// 获取用户配置信息
        /// </summary>
        /// <returns></returns>
        public static Entity.ClientConfigInfo Get(SqlSugar.SqlSugarClient client)
        {
            // Returns the first row in no set order, or null when the table is empty.
            return client.Queryable<Entity.ClientConfigInfo>().First();
        }

        #endregion

        #region 创建用户配置信息

        /// <summary>
        /// 创建用户配置信息
        /// </summary>
        /// <returns></returns>
        public static int Create(SqlSugar.SqlSugarClient client, Entity.ClientConfigInfo info)
        {
            // Returns the identity value the database assigned to the new row.
            return client.Insertable<Entity.ClientConfigInfo>(info).ExecuteReturnIdentity();
        }

        #endregion

        #region 更新用户配置信息

        /// <summary>
        /// 更新用户配置信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int Update(SqlSugar.SqlSugarClient client, Entity.ClientConfigInfo info)
        {
            // Writes only the five listed columns, in the row whose id equals info.id. The return
            // is the affected-row count, which is 0 when no row has that id.
            return client.Updateable<Entity.ClientConfigInfo>(info)
                .UpdateColumns(it => new
                            {
                                it.NotifyIcon,
                                it.OauthState,
                                it.MachineCode,
                                it.UniqueIdentification,
                                it.ComputerId
                            }).Where(it => it.id == info.id)
                .ExecuteCommand();
        }

        #endregion
    }
}
