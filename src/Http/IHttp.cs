using System;
using System.Text;
using System.Net;

namespace BrileTia.Http
{
    public abstract class IHttp
    {
        public abstract Encoding Encoding { get; set; }
        public abstract WebHeaderCollection Headers { get; set; }
        public abstract CookieContainer Cookies { get; set; }
        public abstract string UploadString(String address, string data);

        public abstract string DownloadString(string address);
        public abstract string DownloadString(Uri address);
        public abstract byte[] UploadData2(string address, byte[] data);

        public abstract string UploadData(string address, byte[] data);
    }
}
