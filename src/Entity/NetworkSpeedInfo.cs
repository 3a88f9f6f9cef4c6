#region using

using System.Linq;

#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 网速测试实体类
    /// </summary>
    public class NetworkSpeedInfo
    {
        /// <summary>
        /// IP属性
        /// </summary>
        public string ip { get; set; }

        /// <summary>
        /// 来自属性
        /// </summary>
        public string from { get; set; }

        /// <summary>
        /// 系统属性
        /// </summary>
        public string system { get; set; }

        /// <summary>
        /// 测试时间属性
        /// </summary>
        public string test_time { get; set; }

        /// <summary>
        /// 上传速度属性
        /// </summary>
        public string uoload_speed { get; set; }

        /// <summary>
        /// 上传宽带属性
        /// </summary>
        public string uoload_adsl { get; set; }

        /// <summary>
        /// 下载速度属性
        /// </summary>
        public string down_speed { get; set; }

        /// <summary>
        /// 下载宽带属性
        /// </summary>
        public string down_adsl { get; set; }

        /// <summary>
        /// 区域宽带属性
        /// </summary>
        public string adsl_speed { get; set; }
    }
}
