using System;
using System.Net;
using System.Text;

namespace BrileTia.Http
{
    /// <summary>
    /// IHttp over WebClient, UTF-8 by default; UploadString posts a form.
    /// </summary>
    public class WebclientFactory : IHttp
    {
        private WebClient _client = new WebClient { Encoding = Encoding.UTF8 };

        public override Encoding Encoding
        {
            get { return _client.Encoding; }
            set { _client.Encoding = value; }
        }

        public override WebHeaderCollection Headers
        {
            get { return _client.Headers; }
            set { _client.Headers = value; }
        }

        public override CookieContainer Cookies { get; set; } = new CookieContainer();

        public override string UploadString(string address, string data)
        {
            _client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return _client.UploadString(address, data);
        }

        public override string DownloadString(string address)
        {
            return _client.DownloadString(address);
        }

        public override string DownloadString(Uri address)
        {
            return _client.DownloadString(address);
        }

        public override byte[] UploadData2(string address, byte[] data)
        {
            return _client.UploadData(address, data);
        }

        public override string UploadData(string address, byte[] data)
        {
            return Encoding.GetString(_client.UploadData(address, data));
        }
    }
}
