using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace BrileTia.Utility.DownloadHelper
{
    /// <summary>
    /// Downloads one file over HTTP; a resume asks for the rest with a Range request, keeping the bytes already in the file.
    /// </summary>
    public class MultiThreadDownloader
    {
        private readonly object _locker = new object();

        private readonly string _url;

        private readonly string _path;

        private int _runs;

        /// <summary>
        /// The number of the run that should go on, 0 when none should.
        /// </summary>
        private volatile int _current;

        private bool _cancelled;

        private HttpWebRequest _request;

        private Task _task;

        public MultiThreadDownloader(string url, string path)
        {
            _url = url;
            _path = path;
        }

        /// <summary>
        /// Raised at most twice a second while bytes arrive.
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Raised once, when the whole file is written.
        /// </summary>
        public event EventHandler Completed;

        /// <summary>
        /// The file's size in bytes (0 while unknown).
        /// </summary>
        public long Size { get; private set; }

        /// <summary>
        /// Bytes in the file so far.
        /// </summary>
        public long TotalBytesReceived { get; private set; }

        /// <summary>
        /// Bytes per second since the download last started or resumed.
        /// </summary>
        public long TotalSpeedInBytes { get; private set; }

        /// <summary>
        /// Percent done, 0 to 100.
        /// </summary>
        public int TotalProgress
        {
            get { return Size > 0 ? (int)(TotalBytesReceived * 100 / Size) : 0; }
        }

        /// <summary>
        /// Starts the download into an emptied file.
        /// </summary>
        public Task Start()
        {
            lock (_locker)
            {
                int run = _current = ++_runs;
                _task = Task.Run(() => Run(false, run));
                return _task;
            }
        }

        /// <summary>
        /// Stops a running download, keeping its file; false when it is not running.
        /// </summary>
        public bool Pause()
        {
            lock (_locker)
            {
                if (_current == 0)
                {
                    return false;
                }
                _current = 0;
                _request?.Abort();
                return true;
            }
        }

        /// <summary>
        /// Goes on with a paused download; false when it is running or cancelled.
        /// </summary>
        public bool Resume()
        {
            lock (_locker)
            {
                if (_current != 0 || _cancelled)
                {
                    return false;
                }
                int run = _current = ++_runs;
                _task = _task.ContinueWith(t => Run(true, run));
                return true;
            }
        }

        /// <summary>
        /// Stops the download for good and deletes its file.
        /// </summary>
        public void Cancel()
        {
            lock (_locker)
            {
                _cancelled = true;
                _current = 0;
                _request?.Abort();
                _task = _task.ContinueWith(t => File.Delete(_path));
            }
        }

        private void Run(bool resume, int run)
        {
            try
            {
                long offset = resume && File.Exists(_path) ? new FileInfo(_path).Length : 0;
                var req = (HttpWebRequest)WebRequest.Create(_url);
                // Its own connection group, so long downloads do not use up the host's two connections.
                req.ConnectionGroupName = _path;
                if (offset > 0)
                {
                    req.AddRange(offset);
                }
                lock (_locker)
                {
                    if (_current != run)
                    {
                        return;
                    }
                    _request = req;
                }
                using (var response = (HttpWebResponse)req.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var file = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    if (response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        offset = 0;
                    }
                    file.SetLength(offset);
                    file.Position = offset;
                    Size = response.ContentLength < 0 ? 0 : offset + response.ContentLength;
                    TotalBytesReceived = offset;
                    DateTime start = DateTime.Now;
                    DateTime reported = DateTime.MinValue;
                    var buffer = new byte[65536];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, read);
                        TotalBytesReceived += read;
                        if (_current != run)
                        {
                            return;
                        }
                        if ((DateTime.Now - reported).TotalMilliseconds >= 500)
                        {
                            reported = DateTime.Now;
                            TotalSpeedInBytes = (long)((TotalBytesReceived - offset) / Math.Max((reported - start).TotalSeconds, 0.001));
                            ProgressChanged?.Invoke(this, EventArgs.Empty);
                        }
                    }
                    if (TotalBytesReceived < Size)
                    {
                        throw new IOException("The connection closed before the whole file arrived.");
                    }
                }
                lock (_locker)
                {
                    if (_current != run)
                    {
                        return;
                    }
                    _current = 0;
                }
                Completed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                // A failure leaves the download paused, so a resume can go on with it.
                lock (_locker)
                {
                    if (_current != run)
                    {
                        return;
                    }
                    _current = 0;
                }
                C.ReportError(e);
            }
        }
    }
}
