using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using BrileTia.Config;
using BrileTia.Http;
using BrileTia.Utility;
using Newtonsoft.Json.Linq;

namespace BrileTia.Core.API
{
    /// <summary>
    /// Calls the backend's HTTP API at GlobalConfig.ApiURL, the computer id sent along; gives the JSON answer.
    /// </summary>
    public static class HttpAPI
    {
        /// <summary>
        /// Posts a form string such as "a=1&amp;b=2".
        /// </summary>
        public static JToken Post(string path, string data)
        {
            string body = "computer_id=" + ComputerId();
            if (!string.IsNullOrEmpty(data))
            {
                body = data + "&" + body;
            }
            return JsonHelper.Token(new WebclientFactory().UploadString(GlobalConfig.ApiURL + path, body));
        }

        public static JToken Post(string path, Dictionary<string, string> data)
        {
            return Post(path, string.Join("&", data.Select(item => item.Key + "=" + HttpUtility.UrlEncode(item.Value, Encoding.UTF8))));
        }

        /// <summary>
        /// Gets the path, trying again up to retry times when the request fails.
        /// </summary>
        public static JToken Get(string path, int retry)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return JsonHelper.Token(new WebclientFactory().DownloadString(GlobalConfig.ApiURL + path + "?computer_id=" + ComputerId()));
                }
                catch (WebException) when (i < retry)
                {
                }
            }
        }

        private static int ComputerId()
        {
            return GlobalObject.ClientConfig != null ? GlobalObject.ClientConfig.ComputerId : 0;
        }
    }
}
