using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrileTia.Hardware.Computer.Entity;

namespace BrileTia.Hardware.Computer.Utilities
{
    /// <summary>
    /// The fixed drives of this machine.
    /// </summary>
    public static class HardDiskHelper
    {
        /// <summary>
        /// Each ready fixed drive with its space in GB.
        /// </summary>
        public static List<HardDiskInfo> GetDiskList()
        {
            // The system drive is the one holding the runtime's own library (C:\ on Windows, / under Mono).
            string systemRoot = Path.GetPathRoot(typeof(object).Assembly.Location);
            return DriveInfo.GetDrives()
                .Where(d => d.DriveType == DriveType.Fixed && d.IsReady)
                .Select(d => new HardDiskInfo
                {
                    PartitionName = d.Name,
                    VolumeLabel = d.VolumeLabel,
                    SumSpace = Gb(d.TotalSize),
                    UseSpace = Gb(d.TotalSize - d.TotalFreeSpace),
                    FreeSpace = Gb(d.TotalFreeSpace),
                    IsPrimary = d.Name == systemRoot
                })
                .ToList();
        }

        private static double Gb(long bytes)
        {
            return Math.Round(bytes / 1073741824.0, 2);
        }
    }
}
