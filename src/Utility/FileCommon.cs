using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json.Linq;

namespace BrileTia.Utility
{
    /// <summary>
    /// File operations for the app's file commands.
    /// </summary>
    public static class FileCommon
    {
        /// <summary>
        /// The file's name, path, extension, size and times.
        /// </summary>
        public static JToken FileToJson(FileInfo file)
        {
            return new JObject
            {
                ["name"] = file.Name,
                ["path"] = file.FullName,
                ["extension"] = file.Extension,
                ["size"] = file.Length,
                ["create_time"] = file.CreationTime.ToString("yyyy-MM-dd HH:mm:ss"),
                ["update_time"] = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss")
            };
        }

        /// <summary>
        /// True when the file or folder must not be deleted: it is marked system or read-only.
        /// </summary>
        public static bool IsFileDelete(string path)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return false;
            }
            return (File.GetAttributes(path) & (FileAttributes.System | FileAttributes.ReadOnly)) != 0;
        }

        /// <summary>
        /// Sends the file or folder to the recycle bin; 0 on success, 1 on failure.
        /// </summary>
        public static int MoveToTrash(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
                else
                {
                    FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Moves (renames) a file or folder; false when it fails.
        /// </summary>
        public static bool ReName(string source, string newPath)
        {
            try
            {
                if (Directory.Exists(source))
                {
                    Directory.Move(source, newPath);
                }
                else
                {
                    File.Move(source, newPath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
