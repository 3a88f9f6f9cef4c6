#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 软件信息类
    /// </summary>
    public class SoftInfo
    {
        #region FileSpecification

        /// <summary>
        /// 文件描述
        /// </summary>
        public string FileSpecification { get; set; }

        #endregion

        #region FileVersion

        /// <summary>
        /// 文件版本
        /// </summary>
        public string FileVersion { get; set; }

        #endregion

        #region FilePath

        /// <summary>
        /// 文件目录
        /// </summary>
        public string FilePath { get; set; }

        #endregion

        #region ParentPath

        /// <summary>
        /// 父级目录
        /// </summary>
        public string ParentPath { get; set; }

        #endregion

        #region InfoName

        /// <summary>
        /// 属性——留作他用
        /// </summary>
        public string ProductName { get; set; }

        #endregion

        #region FileDescription

        /// <summary>
        /// 文件描述
        /// </summary>
        public string FileDescription { get; set; }

        #endregion

        #region ProductVersion

        /// <summary>
        /// 产品版本
        /// </summary>
        public string ProductVersion { get; set; }

        #endregion

        #region WorkingDirectory

        /// <summary>
        /// 工作目录
        /// </summary>
        public string WorkingDirectory { get; set; }

        #endregion

        #region ApplicationName

        /// <summary>
        /// 软件名称
        /// </summary>
        public string ApplicationName { get; set; }

        #endregion

        #region ProcessName

        /// <summary>
        /// 进程名称
        /// </summary>
        public string ProcessName { get; set; }

        #endregion

        #region IsRun

        /// <summary>
        /// 是否运行
        /// </summary>
        public bool IsRun { get; set; }

        #endregion

        #region Types

        /// <summary>
        /// 类型
        /// </summary>
        public int Types { get; set; }

        #endregion

        #region Number

        /// <summary>
        /// 安装次数
        /// </summary>
        public int Number { get; set; }

        #endregion

        #region RunNumber

        /// <summary>
        /// 运行次数
        /// </summary>
        public long RunNumber { get; set; }

        #endregion

        #region RunTime

        /// <summary>
        /// 运行时长
        /// </summary>
        public long RunTime { get; set; }

        #endregion
    }
}
