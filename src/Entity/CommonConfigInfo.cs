#region using

using System.Reflection.Emit;

#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 通用数据库配置类
    /// </summary>
    [SqlSugar.SugarTable("common_config")]
    public class CommonConfigInfo
    {
        /// <summary>
        /// 配置内容属性
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 配置内容
        /// </summary>
        public string Context { get; set; }
    }
}
