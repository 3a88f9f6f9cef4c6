// Stand-in support: reads the machine file (machine.json beside the program) from which the
// System.Management, OpenHardwareMonitor and CoreAudioApi stand-ins answer.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

internal static class MachineFile
{
    /// <summary>
    /// Reads the whole file afresh, so an edit shows in the next query.
    /// </summary>
    public static JObject Read()
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "machine.json")));
    }
}
