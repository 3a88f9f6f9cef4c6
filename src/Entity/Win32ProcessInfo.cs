#region using

using System;

#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 进程属性类
    /// </summary>
    public class Win32ProcessInfo
    {
        #region CreationClassName

        /// <summary>
        /// 获取和设置创建此对象的类的名称
        /// </summary>
        public string CreationClassName { get; set; }

        #endregion

        #region Caption

        /// <summary>
        /// 获取和设置仅限于进程实例的描述（进程名称）
        /// </summary>
        public string Caption { get; set; }

        #endregion

        #region CommandLine

        /// <summary>
        /// 获取和设置用于运行进程的进程可执行程序（*.exe）的命令行（进程路径）
        /// </summary>
        public string CommandLine { get; set; }

        #endregion

        #region CreationDate

        /// <summary>
        ///获取或设置进程开始执行的日期和时间
        /// </summary>
        public DateTime CreationDate { get; set; }
        

        #endregion

        #region CSCreationClassName

        /// <summary>
        /// 获取和设置托管进程的计算机的类的名称
        /// </summary>
        public string CSCreationClassName { get; set; }

        #endregion

        #region CSName

        /// <summary>
        /// 获取和设置托管进程的计算机的名称
        /// </summary>
        public string CSName { get; set; }

        #endregion

        #region Description

        /// <summary>
        /// 获取和设置描述（用户名称）
        /// </summary>
        public string Description { get; set; }

        #endregion

        #region ExecutablePath

        /// <summary>
        /// 获取和设置文件的完全限定路径
        /// </summary>
        public string ExecutablePath { get; set; }

        #endregion

        #region ExecutionState

        /// <summary>
        ///获取或设置进程的状态
        /// </summary>
        public int ExecutionState { get; set; }

        #endregion

        #region Handle

        /// <summary>
        /// 获取和设置进程的句柄（该进程句柄可能为一个空字符串） 
        /// </summary>
        public string Handle { get; set; }

        #endregion

        #region HandleCount

        /// <summary>
        /// 获取或设置进程句柄数
        /// </summary>
        public int HandleCount { get; set; }

        #endregion

        #region InstallDate

        /// <summary>
        /// 获取或设置进程在其上执行的计算机管理员下安装组件的日期和时间
        /// </summary>
        public DateTime InstallDate { get; set; }

        #endregion

        #region KernelModeTime

        /// <summary>
        /// 获取或设置以100纳秒计时的进程在内核模式下执行的时间
        /// </summary>
        public long KernelModeTime { get; set; }

        #endregion

        #region MaximumWorkingSetSize

        /// <summary>
        /// 获取和设置以字节为单位的进程工作集，此进程的任何页保证保留在物理内存中并直接映射到此地址空间
        /// </summary>
        public int MaximumWorkingSetSize { get; set; }

        #endregion

        #region MinimumWorkingSetSize

        /// <summary>
        /// 获取和设置以字节为单位的最大进程工作集，系统可强制使该进程的页保持在物理内存中，超过此值
        /// </summary>
        public int MinimumWorkingSetSize { get; set; }

        #endregion

        #region Name

        /// <summary>
        /// 获取和设置由用户或应用程序命名的标签
        /// </summary>
        public string Name { get; set; }

        #endregion

        #region OSCreationClassName

        /// <summary>
        /// 获取和设置其上创建此进程的操作系统的类性的名称
        /// </summary>
        public string OSCreationClassName { get; set; }

        #endregion

        #region OSName

        /// <summary>
        /// 获取和设置进程运行的操作系统的名称（操作系统名称）
        /// </summary>
        public string OSName { get; set; }

        #endregion

        #region OtherOperationCount

        /// <summary>
        /// 获取或设置进程发出的I/O而不包括读取或写入操作
        /// </summary>
        public long OtherOperationCount { get; set; }

        #endregion

        #region OtherTransferCount

        /// <summary>
        /// 获取或设置进程的I/O请求
        /// </summary>
        public long OtherTransferCount { get; set; }

        #endregion

        #region PageFaults

        /// <summary>
        /// 获取或设置从指定进程中发生页面错误数
        /// </summary>
        public int PageFaults { get; set; }

        #endregion

        #region PageFileUsage

        /// <summary>
        /// 获取或设置指定进程的页面文件数
        /// </summary>
        public int PageFileUsage { get; set; }

        #endregion

        #region ParentProcessId

        /// <summary>
        /// 获取或设置进程的父级的进程号
        /// </summary>
        public int ParentProcessId { get; set; }

        #endregion

        #region PeakPageFileUsage

        /// <summary>
        /// 获取或设置页面文件使用的高峰数量
        /// </summary>
        public int PeakPageFileUsage { get; set; }

        #endregion

        #region PeakVirtualSize

        /// <summary>
        /// 获取或设置的最大量（以字节为单位）的虚拟地址空间，正在使用或已使用由进程到其寿命瞬时的计算机
        /// </summary>
        public long PeakVirtualSize { get; set; }

        #endregion

        #region PeakWorkingSetSize

        /// <summary>
        /// 获取或设置的最大内存量（字节），该工作集在进程中使用
        /// </summary>
        public int PeakWorkingSetSize { get; set; }

        #endregion

        #region Priority

        /// <summary>
        /// 获取或设置进程优先级
        /// </summary>
        public int Priority { get; set; }

        #endregion

        #region PrivatePageCount

        /// <summary>
        /// 获取和设置由指定私人不共享的内存量进程
        /// </summary>
        public long PrivatePageCount { get; set; }

        #endregion

        #region ProcessId

        /// <summary>
        ///  获取或设置进程为真实进程标识
        /// </summary>
        public int ProcessId { get; set; }

        #endregion

        #region QuotaNonPagedPoolUsage

        /// <summary>
        /// 获取或设置由进程使用的非分页池额度
        /// </summary>
        public int QuotaNonPagedPoolUsage { get; set; }

        #endregion

        #region QuotaPagedPoolUsage

        /// <summary>
        /// 获取或设置由进程使用的分页池额度
        /// </summary>
        public int QuotaPagedPoolUsage { get; set; }

        #endregion

        #region QuotaPeakNonPagedPoolUsage

        /// <summary>
        /// 获取或设置由该进程使用的非分页池额度的最大值
        /// </summary>
        public int QuotaPeakNonPagedPoolUsage { get; set; }

        #endregion

        #region QuotaPeakPagedPoolUsage

        /// <summary>
        /// 获取或设置该进程使用的分页池额度的最大值
        /// </summary>
        public int QuotaPeakPagedPoolUsage { get; set; }

        #endregion

        #region ReadOperationCount

        /// <summary>
        ///获取或设置进程发出有读取I/O设备或文件操作
        /// </summary>
        public long ReadOperationCount { get; set; }

        #endregion

        #region ReadTransferCount

        /// <summary>
        /// 获取或设置进程的读取操作的数据数量
        /// </summary>
        public long ReadTransferCount { get; set; }

        #endregion

        #region SessionId

        /// <summary>
        /// 获取或设置执行的独特标识符进程的会话
        /// </summary>
        public int SessionId { get; set; }

        #endregion

        #region Status

        /// <summary>
        /// 获取和设置该进程的当前状态
        /// </summary>
        public string Status { get; set; }

        #endregion

        #region TerminationDate

        /// <summary>
        /// 获取和设置该进程结束的时间。
        /// </summary>
        public DateTime TerminationDate { get; set; }

        #endregion

        #region ThreadCount

        /// <summary>
        /// 获取或设置当前进程中线程控制的当前数量
        /// </summary>
        public int ThreadCount { get; set; }

        #endregion

        #region UserModeTime

        /// <summary>
        /// 获取或设置以100纳秒计时的进程在用户模式下的执行时间
        /// </summary>
        public long UserModeTime { get; set; }

        #endregion

        #region VirtualSize

        /// <summary>
        /// 获取和设置以字节为单位的当前正在使用或已使用由该进程的虚拟地址空间的大小
        /// </summary>
        public long VirtualSize { get; set; }

        #endregion

        #region WindowsVersion

        /// <summary>
        /// 获取或设置操作数据库平台有字段，模型表无
        /// </summary>
        public string WindowsVersion { get; set; }

        #endregion

        #region WorkingSetSize

        /// <summary>
        /// 获取或设置该进程工作集的大小
        /// </summary>
        public long WorkingSetSize { get; set; }

        #endregion

        #region WriteOperationCount

        /// <summary>
        /// 获取或设置进程发出的写入I/O设备（如磁盘，视频显示器，键盘和鼠标）的操作
        /// </summary>
        public long WriteOperationCount { get; set; }

        #endregion

        #region WriteTransferCount

        /// <summary>
        /// 获取或设置进程的写操作数量
        /// </summary>
        public long WriteTransferCount { get; set; }

        #endregion
    }
}
