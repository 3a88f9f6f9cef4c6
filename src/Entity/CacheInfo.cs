#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 缓存信息实体类
    /// </summary>
    [SqlSugar.SugarTable("cache")]
    public class CacheInfo
    {
        /// <summary>
        /// ID编号属性
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false, IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 缓存名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 缓存内容
        /// </summary>
        public string context { get; set; }
    }
}
