#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 系统硬件实体类
    /// </summary>
    public class HardwareSystemDataInfo
    {
        /// <summary>
        /// 唯一识别码
        /// </summary>
        public string UniqueIdentification { get; set; }

        /// <summary>
        /// CPU属性
        /// </summary>
        public string CpuName { get; set; }

        /// <summary>
        /// 核心属性
        /// </summary>
        public int CpuKernel { get; set; }

        /// <summary>
        /// CPu识别码属性
        /// </summary>
        public string CpuIdentification { get; set; }

        /// <summary>
        /// 物理内存属性
        /// </summary>
        public long PhysicalMemory { get; set; }

        /// <summary>
        /// 硬盘属性
        /// </summary>
        public int Hd { get; set; }

        /// <summary>
        /// 主板属性
        /// </summary>
        public string Baseboard { get; set; }

        /// <summary>
        /// 显卡属性
        /// </summary>
        public string VideoController { get; set; }
    }
}
