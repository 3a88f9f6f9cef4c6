using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BrileTia.Service.Tasks
{
    /// <summary>
    /// The timed tasks, each a JSON object with its "types".
    /// </summary>
    public class TimeTaskService
    {
        public static TimeTaskService Singleton = new TimeTaskService();

        private List<JToken> _tasks = new List<JToken>();

        /// <summary>
        /// Removes every task of the given type.
        /// </summary>
        public void RemoveByTypes(string types)
        {
            lock (_tasks)
            {
                _tasks.RemoveAll(task => (string)task["types"] == types);
            }
        }
    }
}
