/*
 * Looks up, inserts and updates common_config rows through a caller-supplied SqlSugar client. The
 * entity has no key column, so Name is what picks rows.
 */
#region using

using System.Linq;

#endregion

namespace BrileTia.Db
{
    /// <summary>
    /// HiPC通用数据库配置
    /// </summary>
    public class CommonConfigDb
    {
        #region 获取配置信息

        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public static Entity.CommonConfigInfo Get(SqlSugar.SqlSugarClient client, string name)
        {
            // Returns the first row with this Name, or null if there is none. When names are
            // duplicated, whichever row comes first is returned.
            return client.Queryable<Entity.CommonConfigInfo>().Where(it => it.Name == name).First();
        }

        #endregion

        #region 创建配置信息

        /// <summary>
        /// 创建配置信息
        /// </summary>
        /// <returns></returns>
        public static int Create(SqlSugar.SqlSugarClient client, Entity.CommonConfigInfo info)
        {
            return client.Insertable<Entity.CommonConfigInfo>(info).ExecuteReturnIdentity();
        }

        #endregion

        #region 修改配置信息

        /// <summary>
        /// 修改配置信息
        /// </summary>
        /// <returns></returns>
        public static int Update(SqlSugar.SqlSugarClient client, Entity.CommonConfigInfo info)
        {
            // Writes only Context, to every row whose Name matches info.Name, and returns the
            // count of changed rows.
            return client.Updateable<Entity.CommonConfigInfo>(info).UpdateColumns(it => new {it.Context})
                .Where(it => it.Name == info.Name)
                .ExecuteCommand();
        }

        #endregion
    }
}
