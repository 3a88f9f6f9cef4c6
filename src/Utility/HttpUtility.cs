using System;
using System.Linq;
using System.Text;

namespace BrileTia.Utility
{
    /// <summary>
    /// Builds the form strings posted to the backend.
    /// </summary>
    public class HttpUtility
    {
        /// <summary>
        /// URL-encodes the text's bytes in the given encoding, a space as "+".
        /// </summary>
        public static string UrlEncode(string str, Encoding encoding)
        {
            StringBuilder builder = new StringBuilder();
            foreach (byte b in encoding.GetBytes(str ?? string.Empty))
            {
                char c = (char)b;
                if (b < 128 && (char.IsLetterOrDigit(c) || "-_.!*()".IndexOf(c) >= 0))
                {
                    builder.Append(c);
                }
                else if (c == ' ')
                {
                    builder.Append('+');
                }
                else
                {
                    builder.Append('%').Append(b.ToString("x2"));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The object's public properties as a form string, name=value joined by "&amp;".
        /// </summary>
        public static string ToPostString(object obj)
        {
            return string.Join("&", obj.GetType().GetProperties()
                .Select(property => property.Name + "=" + UrlEncode(Convert.ToString(property.GetValue(obj)), Encoding.UTF8)));
        }
    }
}
