#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 修改原名工具信息类
    /// </summary>
    public class RenameSoftInfo
    {
        /// <summary>
        /// 软件名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 文件目录
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 处理数量
        /// </summary>
        public int Number { get; set; }
    }
}
