using System;
using System.Collections.Generic;

namespace BrileTia.Utility.DownloadHelper
{
    /// <summary>
    /// The running and paused downloads by id; a download leaves when it completes or is stopped.
    /// </summary>
    public class DownloaderXFactory
    {
        private readonly Dictionary<string, DownloaderX<DownloaderXModel>> _downloads = new Dictionary<string, DownloaderX<DownloaderXModel>>();

        /// <summary>
        /// Raised while a download runs; sender is its DownloaderX.
        /// </summary>
        public event EventHandler<MultiThreadDownloader> DownloadProgressChanged;

        /// <summary>
        /// Raised once when a download completes; sender is its DownloaderX.
        /// </summary>
        public event EventHandler<MultiThreadDownloader> DownloadFileCompleted;

        /// <summary>
        /// A new download for id, or null when id has one already.
        /// </summary>
        public DownloaderX<DownloaderXModel> Create(string id, DownloaderXModel model)
        {
            lock (_downloads)
            {
                if (_downloads.ContainsKey(id))
                {
                    return null;
                }
                var download = new DownloaderX<DownloaderXModel>(id, model, this);
                _downloads.Add(id, download);
                return download;
            }
        }

        /// <summary>
        /// Cancels the download and deletes its partial file; throws when id has none.
        /// </summary>
        public void Stop(string id)
        {
            DownloaderX<DownloaderXModel> download;
            lock (_downloads)
            {
                if (!_downloads.TryGetValue(id, out download))
                {
                    throw new Exception("文件下载任务不存在");
                }
                _downloads.Remove(id);
            }
            download.Downloader?.Cancel();
        }

        /// <summary>
        /// Pauses a running download; false when id has none running.
        /// </summary>
        public bool Pause(string id)
        {
            return Find(id)?.Pause() ?? false;
        }

        /// <summary>
        /// Resumes a paused download from the bytes already in its file; false when id has none paused.
        /// </summary>
        public bool Resume(string id)
        {
            return Find(id)?.Resume() ?? false;
        }

        internal void OnProgress(object sender, MultiThreadDownloader downloader)
        {
            DownloadProgressChanged?.Invoke(sender, downloader);
        }

        internal void OnCompleted(string id, object sender, MultiThreadDownloader downloader)
        {
            lock (_downloads)
            {
                if (_downloads.TryGetValue(id, out var download) && download == sender)
                {
                    _downloads.Remove(id);
                }
            }
            DownloadFileCompleted?.Invoke(sender, downloader);
        }

        private MultiThreadDownloader Find(string id)
        {
            lock (_downloads)
            {
                return _downloads.TryGetValue(id, out var download) ? download.Downloader : null;
            }
        }
    }
}
