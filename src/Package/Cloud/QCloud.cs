using System;
using System.IO;
using System.Linq;
using System.Net;
using BrileTia.Config;
using Newtonsoft.Json.Linq;

namespace BrileTia.Package.Cloud
{
    /// <summary>
    /// The cloud storage at GlobalConfig.CloudURL; token is the whole /pc/qcloudcossts/pc answer.
    /// </summary>
    public static class QCloud
    {
        /// <summary>
        /// True when an object with this key is stored.
        /// </summary>
        public static bool ValidateFile(JToken token, string key)
        {
            try
            {
                var request = Request(token, key, "HEAD");
                request.GetResponse().Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the file under key; progress(file name, bytes sent, total) is called as the bytes go.
        /// </summary>
        public static bool Upload(JToken token, string key, string path, Action<string, long, long> progress = null)
        {
            try
            {
                var request = Request(token, key, "PUT");
                string name = Path.GetFileName(path);
                using (var file = File.OpenRead(path))
                {
                    request.ContentLength = file.Length;
                    request.AllowWriteStreamBuffering = false;
                    long sent = 0;
                    progress?.Invoke(name, 0, file.Length);
                    using (var stream = request.GetRequestStream())
                    {
                        var buffer = new byte[65536];
                        int read;
                        while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, read);
                            sent += read;
                            progress?.Invoke(name, sent, file.Length);
                        }
                    }
                }
                request.GetResponse().Close();
                return true;
            }
            catch (Exception e)
            {
                C.ReportError(e);
                return false;
            }
        }

        /// <summary>
        /// A request for the object, carrying the token's session token. A leading "/" of the key is ignored.
        /// </summary>
        private static HttpWebRequest Request(JToken token, string key, string method)
        {
            string path = string.Join("/", key.TrimStart('/').Split('/').Select(Uri.EscapeDataString));
            var request = (HttpWebRequest)WebRequest.Create(GlobalConfig.CloudURL + "/" + path);
            request.Method = method;
            request.Headers["x-cos-security-token"] = token["data"]["sessionToken"].ToString();
            return request;
        }
    }
}
