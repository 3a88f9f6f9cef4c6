using System;
using System.IO;

namespace BrileTia.Utility
{
    /// <summary>
    /// Paths sent by the app.
    /// </summary>
    public static class RouteHelper
    {
        /// <summary>
        /// Replaces a leading &lt;Tag&gt; (an Environment.SpecialFolder name) with that folder, e.g. &lt;Desktop&gt;\a; \ in the rest becomes the system's separator.
        /// </summary>
        public static string ReplaceTags(string path)
        {
            int end = path.IndexOf('>');
            var folder = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), path.Substring(1, end - 1), true);
            return Environment.GetFolderPath(folder) + path.Substring(end + 1).Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
