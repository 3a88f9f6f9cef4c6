using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrileTia.Utility
{
    public class JsonHelper
    {
        /// <summary>
        /// Parses the text; null or empty text gives null.
        /// </summary>
        public static JToken Token(string json)
        {
            return string.IsNullOrEmpty(json) ? null : JToken.Parse(json);
        }

        public static string ToString(JToken token)
        {
            return token.ToString(Formatting.None);
        }
    }
}
