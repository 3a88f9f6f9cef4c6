#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 系统属性类
    /// </summary>
    public class OSDataInfo
    {
        #region Name

        /// <summary>
        /// 系统名称
        /// </summary>
        public string Name { get; set; }

        #endregion

        #region OSArchitecture

        /// <summary>
        /// 系统架构
        /// </summary>
        public string OSArchitecture { get; set; }

        #endregion

        #region CSName

        /// <summary>
        /// 计算机名称（服务器）
        /// </summary>
        public string CSName { get; set; }

        #endregion

        #region InstallDate

        /// <summary>
        /// 安装时间
        /// </summary>
        public string InstallDate { get; set; }

        #endregion

        /// <summary>
        /// 作为排序使用的秒数安装时间
        /// </summary>
        public long InstallTime { get; set; }
        
        #region BootUpTime

        /// <summary>
        /// 启动时间
        /// </summary>
        public string BootUpDate { get; set; }

        #endregion

        /// <summary>
        /// 作为排序使用的秒数启动时间
        /// </summary>
        public long BootUpTime { get; set; }
        
        #region Caption

        /// <summary>
        /// 系统操作系统的描述
        /// </summary>
        public string Caption { get; set; }

        #endregion

        #region OsVersion

        /// <summary>
        /// 是指操作系统版本
        /// </summary>
        public string OsVersion { get; set; }

        #endregion

        #region Win10Version

        /// <summary>
        /// 操作数据库平台有字段，模型表无
        /// </summary>
        public string Win10Version { get; set; }
        
        #endregion

        #region NewXiTong

        /// <summary>
        /// 操作数据库平台有字段，模型表无；是系统名称  
        /// </summary>
        public string NewXiTong { get; set; }

        #endregion

        #region NewxitongVersion
        /// <summary>
        /// 操作数据库平台有字段，模型表无
        /// </summary>
        public string NewxitongVersion { get; set; }

        #endregion
    }
}
