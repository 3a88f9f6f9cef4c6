using System.Collections.Generic;
using System.Linq;
using BrileTia.Entity;
using Microsoft.Win32;

namespace BrileTia.Utility
{
    /// <summary>
    /// Installed software, read from the registry's Uninstall keys.
    /// </summary>
    public class SoftHelper
    {
        private static readonly string[] _uninstallPaths =
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };

        /// <summary>
        /// Every Uninstall entry with a DisplayName, one per FilePath (the install folder, else the
        /// icon's file, else the registry key).
        /// </summary>
        public static List<SoftInfo> GetSoftWares()
        {
            var list = new List<SoftInfo>();
            foreach (var path in _uninstallPaths)
            {
                // Every key is disposed: Mono keeps an open key's values cached, so a value
                // edited on disk is read afresh only after its key has been closed.
                using (var uninstall = Registry.LocalMachine.OpenSubKey(path))
                {
                    if (uninstall == null)
                    {
                        continue;
                    }
                    foreach (var name in uninstall.GetSubKeyNames())
                    {
                        using (var key = uninstall.OpenSubKey(name))
                        {
                            var info = Read(key);
                            if (info != null)
                            {
                                list.Add(info);
                            }
                        }
                    }
                }
            }
            return list.GroupBy(it => it.FilePath).Select(it => it.First()).ToList();
        }

        private static SoftInfo Read(RegistryKey key)
        {
            var displayName = key?.GetValue("DisplayName") as string;
            if (string.IsNullOrEmpty(displayName))
            {
                return null;
            }
            var location = key.GetValue("InstallLocation") as string;
            var icon = (key.GetValue("DisplayIcon") as string ?? "").Split(',')[0].Trim('"');
            var version = key.GetValue("DisplayVersion") as string;
            var filePath = !string.IsNullOrEmpty(location) ? location : icon != "" ? icon : key.Name;
            return new SoftInfo
            {
                ApplicationName = displayName,
                FileDescription = displayName,
                FileVersion = version,
                ProductVersion = version,
                FilePath = filePath,
                WorkingDirectory = location
            };
        }
    }
}
