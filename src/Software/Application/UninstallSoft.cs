using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;

namespace BrileTia.Software.Application
{
    /// <summary>
    /// Uninstalled software (SoftInfo tokens) waiting to be sent.
    /// </summary>
    public class UninstallSoft
    {
        internal static ConcurrentQueue<JToken> Queue = new ConcurrentQueue<JToken>();

        /// <summary>
        /// Takes the oldest entry off, or gives null when there is none.
        /// </summary>
        public static JToken FirstToEnd()
        {
            return Queue.TryDequeue(out var token) ? token : null;
        }
    }
}
