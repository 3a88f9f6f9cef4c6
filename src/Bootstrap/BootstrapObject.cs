using BrileTia.Config;
using BrileTia.Received.V3.App;
using BrileTia.Utility.DownloadHelper;

namespace BrileTia.Bootstrap
{
    public class BootstrapObject
    {
        /// <summary>
        /// Creates the downloader factory, whose progress and completion go to the file commands.
        /// </summary>
        public static void Load()
        {
            GlobalObject.DownloaderXFactory = new DownloaderXFactory();
            GlobalObject.DownloaderXFactory.DownloadProgressChanged += File.DownloaderXFactory_DownloadProgressChanged;
            GlobalObject.DownloaderXFactory.DownloadFileCompleted += File.DownloaderXFactory_DownloadFileCompleted;
        }
    }
}
