namespace BrileTia.Entity
{
    /// <summary>
    /// 操作系统配置信息
    /// </summary>
    [SqlSugar.SugarTable("os_config")]
    public class OsConfigInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false, IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        public long BootTime { get; set; }

        /// <summary>
        /// 安装时间
        /// </summary>
        public long InstallTime { get; set; }
    }
}
