using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace WindowsFormsApp1
{
    /// <summary>
    /// Downloads one file over HTTP; a resume asks for the rest with a Range request, keeping the bytes already in the file.
    /// </summary>
    public class MultiThreadDownloader
    {
        private readonly object locker = new object();

        private readonly string url;

        private readonly string path;

        private int runs;

        /// <summary>
        /// The number of the run that should go on, 0 when none should.
        /// </summary>
        private volatile int current;

        private bool cancelled;

        private HttpWebRequest request;

        private Task task;

        public MultiThreadDownloader(string url, string path)
        {
            this.url = url;
            this.path = path;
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
            lock (locker)
            {
                int run = current = ++runs;
                task = Task.Run(() => Run(false, run));
                return task;
            }
        }

        /// <summary>
        /// Stops a running download, keeping its file; false when it is not running.
        /// </summary>
        public bool Pause()
        {
            lock (locker)
            {
                if (current == 0)
                {
                    return false;
                }
                current = 0;
                request?.Abort();
                return true;
            }
        }

        /// <summary>
        /// Goes on with a paused download; false when it is running or cancelled.
        /// </summary>
        public bool Resume()
        {
            lock (locker)
            {
                if (current != 0 || cancelled)
                {
                    return false;
                }
                int run = current = ++runs;
                task = task.ContinueWith(t => Run(true, run));
                return true;
            }
        }

        /// <summary>
        /// Stops the download for good and deletes its file.
        /// </summary>
        public void Cancel()
        {
            lock (locker)
            {
                cancelled = true;
                current = 0;
                request?.Abort();
                task = task.ContinueWith(t => File.Delete(path));
            }
        }

        private void Run(bool resume, int run)
        {
            try
            {
                long offset = resume && File.Exists(path) ? new FileInfo(path).Length : 0;
                var req = (HttpWebRequest)WebRequest.Create(url);
                // Its own connection group, so long downloads do not use up the host's two connections.
                req.ConnectionGroupName = path;
                if (offset > 0)
                {
                    req.AddRange(offset);
                }
                lock (locker)
                {
                    if (current != run)
                    {
                        return;
                    }
                    request = req;
                }
                using (var response = (HttpWebResponse)req.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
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
                        if (current != run)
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
                lock (locker)
                {
                    if (current != run)
                    {
                        return;
                    }
                    current = 0;
                }
                Completed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                // A failure leaves the download paused, so a resume can go on with it.
                lock (locker)
                {
                    if (current != run)
                    {
                        return;
                    }
                    current = 0;
                }
                C.ReportError(e);
            }
        }
    }
}
