using System;
using System.Management;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Entity;
using Microsoft.Win32;

namespace BrileTia.Core.Software
{
    /// <summary>
    /// The operating system, for the restart and reinstall checks and the change signature.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class SystemData
    {
        /// <summary>
        /// Reads Win32_OperatingSystem now; install and boot times also as second stamps.
        /// </summary>
        public virtual OSDataInfo Get()
        {
            OSDataInfo info = new OSDataInfo();
            foreach (ManagementObject os in new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get())
            {
                DateTime installDate = ManagementDateTimeConverter.ToDateTime(os["InstallDate"].ToString());
                DateTime bootUpDate = ManagementDateTimeConverter.ToDateTime(os["LastBootUpTime"].ToString());
                string caption = os["Caption"].ToString();
                // Name is "caption|Windows folder|partition".
                info.Name = os["Name"].ToString().Split('|')[0];
                info.Caption = caption;
                info.OSArchitecture = os["OSArchitecture"]?.ToString();
                info.CSName = os["CSName"]?.ToString();
                info.OsVersion = os["Version"]?.ToString();
                info.InstallDate = installDate.ToString("yyyy-MM-dd HH:mm:ss");
                info.InstallTime = TimeStamp(installDate, false);
                info.BootUpDate = bootUpDate.ToString("yyyy-MM-dd HH:mm:ss");
                info.BootUpTime = TimeStamp(bootUpDate, false);
                info.NewXiTong = caption.Replace("Microsoft ", "");
                info.NewxitongVersion = os["BuildNumber"]?.ToString();
                // The release, such as 22H2, is kept only in the registry.
                info.Win10Version = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "DisplayVersion", null) as string;
            }
            return info;
        }

        /// <summary>
        /// Unix time stamp of a local time, in milliseconds or seconds.
        /// </summary>
        public virtual long TimeStamp(DateTime time, bool milliseconds)
        {
            DateTimeOffset offset = new DateTimeOffset(time);
            return milliseconds ? offset.ToUnixTimeMilliseconds() : offset.ToUnixTimeSeconds();
        }
    }
}
