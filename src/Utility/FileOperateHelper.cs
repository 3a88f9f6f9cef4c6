using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrileTia.Utility
{
    /// <summary>
    /// File checksums.
    /// </summary>
    public static class FileOperateHelper
    {
        /// <summary>
        /// The MD5 of the file's bytes, as 32 lowercase hex digits.
        /// </summary>
        public static string GetMD5HashFromFile(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                var hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
