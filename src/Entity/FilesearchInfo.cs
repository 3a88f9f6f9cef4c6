#region using

using System;

#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 文件搜索实体类
    /// </summary>
    public class FilesearchInfo
    {
        /// <summary>
        /// 名称属性
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 路径属性
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 长度属性
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// 最后时间属性
        /// </summary>
        public DateTime LastWriteTime { get; set; }

        /// <summary>
        /// 属性属性
        /// </summary>
        public string Attributes { get; set; }

        /// <summary>
        /// 后缀属性
        /// </summary>
        public string Extension { get; set; }
    }
}
