/*
 * Reads and updates collect_runtime_days rows, matched by their days value, through a
 * caller-supplied SqlSugar client. Create inserts a row. Each Addition method and AddSurvival adds
 * val to one counter column in the rows matching days. Draw selects rows whose status is 0, and
 * UpdateStatus changes status by id. The counter methods update but never insert, so a row for
 * that days value must exist first; otherwise they change nothing and return 0.
 */
namespace BrileTia.Db
{
    /// <summary>
    /// 收集运行时长统计表
    /// </summary>
    public class CollectRuntimeDaysDb
    {
        #region 获取表记录

        /// <summary>
        /// 获取表记录
        /// </summary>
        /// <returns></returns>
        public static Entity.CollectRuntimeDaysInfo Get(SqlSugar.SqlSugarClient client)
        {
            // Returns the first row in no set order, or null when the table has none.
            return client.Queryable<Entity.CollectRuntimeDaysInfo>().First();
        }

        /// <summary>
        /// 获取需要上传的数据
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<Entity.CollectRuntimeDaysInfo> Draw(
            SqlSugar.SqlSugarClient client, int days)
        {
            // Example: with days 5, rows with status 0 and days 0 to 4 are returned, while a row
            // for day 5 is not, because the bound is strict.
            return
                client.Queryable<Entity.CollectRuntimeDaysInfo>()
                    .Where(it => (it.status == 0) && (it.days < days))
                    .ToList();
        }

        #endregion

        #region 创建表信息

        /// <summary>
        /// 创建语句
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        public static int Create(SqlSugar.SqlSugarClient client, Entity.CollectRuntimeDaysInfo info)
        {
            // Returns the identity value given to the new row.
            return client.Insertable<Entity.CollectRuntimeDaysInfo>(info).ExecuteReturnIdentity();
        }

        #endregion

        #region 根据指定的id修改上传上传状态

        /// <summary>
        /// 根据指定的id修改上传上传状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int UpdateStatus(SqlSugar.SqlSugarClient client, int id, int val)
        {
            // The Where on id picks the row, and the return is the number of rows changed.
            var modelInfo = new Entity.CollectRuntimeDaysInfo();
            modelInfo.id = id;
            modelInfo.status = val;
            // In SetColumns, it.status == val is SqlSugar's way to write status = val; it is not a
            // comparison.
            return client.Updateable<Entity.CollectRuntimeDaysInfo>(modelInfo).Where(it => it.id == id).SetColumns(it => it.status == val).ExecuteCommand();
        }

        /// <summary>
        /// 根据days获取数据
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        public static Entity.CollectRuntimeDaysInfo GetByDays(SqlSugar.SqlSugarClient client, int days)
        {
            // Returns the first row whose days equals the argument, or null when none matches.
            return client.Queryable<Entity.CollectRuntimeDaysInfo>().Where(it => it.days == days).First();
        }

        #endregion

        #region 累计客户端打开

        /// <summary>
        /// 累计客户端打开
        /// </summary>
        ///<param name="days"></param>
        ///<param name="val"></param>
        /// <returns></returns>
        public static int AdditionClientOpen(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Only the days field of this object feeds the Where clause.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            // The update runs as one SQL statement, client_open = client_open + val, so the sum is
            // done in the database. With client_open 3 and val 2, the row then holds 5.
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.client_open == it.client_open + val)
                    .ExecuteCommand();
        }
        #endregion

        #region 累计Websocket打开

        /// <summary>
        /// 累计Websocket打开
        /// </summary>
        ///<param name="days"></param>
        ///<param name="val"></param>
        /// <returns></returns>
        public static int AdditionWebsocketOpen(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Same pattern as AdditionClientOpen, applied to websocket_open. A negative val lowers
            // the count.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_open == it.websocket_open + val)
                    .ExecuteCommand();
        }
        #endregion

        #region 累计Websocket关闭

        /// <summary>
        /// 累计Websocket关闭
        /// </summary>
        /// <returns></returns>
        public static int AdditionWebsocketClose(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to websocket_close; every row sharing this days value is changed.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_close == it.websocket_close + val)
                    .ExecuteCommand();
        }

        #endregion

        #region 累计Websocket接收

        /// <summary>
        /// 累计Websocket接收
        /// </summary>
        /// <returns></returns>
        public static int AdditionWebsocketReceive(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to websocket_receive. The return is the number of rows updated, which is 0
            // when no row has this days value.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_receive == it.websocket_receive + val)
                    .ExecuteCommand();
        }

        #endregion

        #region 累计Websocket发送

        /// <summary>
        /// 累计Websocket发送
        /// </summary>
        /// <returns></returns>
        public static int AdditionWebsocketSend(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to websocket_send in the matching row.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_send == it.websocket_send + val)
                    .ExecuteCommand();
        }

        #endregion

        #region 累计Websocket心跳

        /// <summary>
        /// 累计Websocket心跳
        /// </summary>
        /// <returns></returns>
        public static int AdditionWebsocketHeartbeat(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to websocket_heartbeat. The sum is computed in SQL, not from a value read
            // first.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_heartbeat == it.websocket_heartbeat + val)
                    .ExecuteCommand();
        }

        #endregion

        #region 累计Websocket重连

        /// <summary>
        /// 累计Websocket重连
        /// </summary>
        /// <returns></returns>
        public static int AdditionWebsocketReconnect(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to websocket_reconnect for the matching days row.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.websocket_reconnect == it.websocket_reconnect + val)
                    .ExecuteCommand();
        }

        #endregion

        #region 累计Websocket存活

        /// <summary>
        /// 累计Websocket存活
        /// </summary>
        /// <returns></returns>
        public static int AddSurvival(SqlSugar.SqlSugarClient client, int days, int val)
        {
            // Adds val to survival, the int(12) column, in the row matching days.
            var info = new Entity.CollectRuntimeDaysInfo();
            info.days = days;
            return
                client.Updateable<Entity.CollectRuntimeDaysInfo>(info)
                    .Where(it => it.days == info.days)
                    .SetColumns(it => it.survival == it.survival + val)
                    .ExecuteCommand();
        }
        #endregion
    }
}
