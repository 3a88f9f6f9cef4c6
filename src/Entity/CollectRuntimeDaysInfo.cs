namespace BrileTia.Entity
{
    /// <summary>
    /// 运行信息实体类
    /// </summary>
    [SqlSugar.SugarTable("collect_runtime_days")]
    public class CollectRuntimeDaysInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false, IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public int days { get; set; }

        /// <summary>
        /// 软件打开次数
        /// </summary>
        public int client_open { get; set; }

        /// <summary>
        /// 连接次数
        /// </summary>
        public int websocket_open { get; set; }

        /// <summary>
        /// 断开次数
        /// </summary>
        public int websocket_close { get; set; }

        /// <summary>
        /// 接收次数
        /// </summary>
        public int websocket_receive { get; set; }

        /// <summary>
        /// 发送次数
        /// </summary>
        public int websocket_send { get; set; }

        /// <summary>
        /// 心跳次数
        /// </summary>
        public int websocket_heartbeat { get; set; }

        /// <summary>
        /// 重连诶次数
        /// </summary>
        public int websocket_reconnect { get; set; }

        /// <summary>
        /// 上传状态
        /// </summary>
        [SqlSugar.SugarColumn(ColumnDataType = "int(12)")]
        public int status { get; set; }

        /// <summary>
        /// 存活次数
        /// </summary>
        [SqlSugar.SugarColumn(ColumnDataType = "int(12)")]
        public int survival { get; set; }
    }
}
