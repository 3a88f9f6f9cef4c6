using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BrileTia.Software.Application
{
    /// <summary>
    /// Programs (process names) started and stopped since the last look at the process list.
    /// </summary>
    public class RuntimeService
    {
        private static readonly object _lock = new object();
        private static HashSet<string> _running;
        private static readonly List<string> _started = new List<string>();
        private static readonly List<string> _stopped = new List<string>();

        /// <summary>
        /// Takes the running programs as the baseline, so they are not reported as started.
        /// </summary>
        public static void Init()
        {
            lock (_lock)
            {
                _running = Names();
            }
        }

        /// <summary>
        /// Forgets the baseline and the unsent changes; the next look takes a new baseline.
        /// </summary>
        public static void Reset()
        {
            lock (_lock)
            {
                _running = null;
                _started.Clear();
                _stopped.Clear();
            }
        }

        /// <summary>
        /// At most five started programs, as [{"ProcessName":..}]; the rest come on later calls.
        /// </summary>
        public static JToken RunTop5()
        {
            lock (_lock)
            {
                Look();
                return Take(_started);
            }
        }

        /// <summary>
        /// At most five stopped programs, as [{"ProcessName":..}]; the rest come on later calls.
        /// </summary>
        public static JToken StopTop5()
        {
            lock (_lock)
            {
                Look();
                return Take(_stopped);
            }
        }

        private static void Look()
        {
            var names = Names();
            if (_running != null)
            {
                _started.AddRange(names.Except(_running));
                _stopped.AddRange(_running.Except(names));
            }
            _running = names;
        }

        private static JToken Take(List<string> names)
        {
            var top = names.Take(5).ToList();
            names.RemoveRange(0, top.Count);
            return new JArray(top.Select(it => new JObject { ["ProcessName"] = it }));
        }

        private static HashSet<string> Names()
        {
            var names = new HashSet<string>();
            foreach (var process in Process.GetProcesses())
            {
                try
                {
                    // Kernel threads have no executable file: they are not programs.
                    if (Path.IsPathRooted(process.MainModule.FileName))
                    {
                        names.Add(process.ProcessName);
                    }
                }
                catch (Exception)
                {
                    // The process ended after the list was taken, or may not be read.
                }
                process.Dispose();
            }
            return names;
        }
    }
}
