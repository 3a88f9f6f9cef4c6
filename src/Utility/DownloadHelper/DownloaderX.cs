using System.Threading.Tasks;

namespace BrileTia.Utility.DownloadHelper
{
    /// <summary>
    /// One download made by DownloaderXFactory, carrying its data.
    /// </summary>
    public class DownloaderX<T>
    {
        private readonly string _id;

        private readonly DownloaderXFactory _factory;

        internal DownloaderX(string id, T data, DownloaderXFactory factory)
        {
            _id = id;
            _factory = factory;
            GetData = data;
        }

        /// <summary>
        /// The data the download was created with.
        /// </summary>
        public T GetData { get; }

        internal MultiThreadDownloader Downloader { get; private set; }

        /// <summary>
        /// Starts downloading url into path; the task ends when the download completes, pauses or stops.
        /// </summary>
        public Task DownloadFileTaskAsync(string url, string path)
        {
            Downloader = new MultiThreadDownloader(url, path);
            Downloader.ProgressChanged += (sender, e) => _factory.OnProgress(this, Downloader);
            Downloader.Completed += (sender, e) => _factory.OnCompleted(_id, this, Downloader);
            return Downloader.Start();
        }
    }
}
