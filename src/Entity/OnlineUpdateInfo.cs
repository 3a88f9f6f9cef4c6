#region using

using System;

#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 在线更新信息类
    /// </summary>
    public class OnlineUpdateInfo
    {
        /// <summary>
        /// 下载地址属性
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 文件属性
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// 最新版本化属性
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 发布日期属性
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// 软件名称
        /// </summary>
        public string SoftName { get; set; }

        /// <summary>
        /// 文件md5值
        /// </summary>
        public string FileMd5 { get; set; }
    }
}
