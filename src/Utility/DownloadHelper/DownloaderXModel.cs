using Newtonsoft.Json.Linq;

namespace BrileTia.Utility.DownloadHelper
{
    /// <summary>
    /// What a download is about: the app's file entry and the server's task id.
    /// </summary>
    public class DownloaderXModel
    {
        public int Id { get; set; }

        public string key { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The file entry of the upload_file command.
        /// </summary>
        public JToken Data { get; set; }

        public string TaskId { get; set; }
    }
}
