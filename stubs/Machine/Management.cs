// Stand-in for System.Management (WMI): answers "SELECT * FROM Win32_..." from the "WMI" section of
// the machine file; only the members the program calls.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace System.Management
{
    /// <summary>
    /// Runs a WMI query.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        /// <summary>
        /// Takes a query such as "SELECT * FROM Win32_Processor".
        /// </summary>
        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// The instances of the queried class, read from the machine file now.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            string className = Regex.Match(queryString, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            JArray instances = MachineFile.Read()["WMI"]?[className] as JArray ?? new JArray();
            return new ManagementObjectCollection(instances.Select(i => new ManagementObject((JObject)i)).ToArray());
        }
    }

    /// <summary>
    /// The objects a query returned.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly ManagementObject[] objects;

        internal ManagementObjectCollection(ManagementObject[] objects)
        {
            this.objects = objects;
        }

        /// <summary>
        /// Enumerates the objects.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    /// <summary>
    /// A WMI object whose properties are read by name.
    /// </summary>
    public class ManagementBaseObject
    {
        private readonly JObject properties;

        internal ManagementBaseObject(JObject properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// The property's value (string, long, double or bool); null when the file leaves it out.
        /// </summary>
        public object this[string propertyName]
        {
            get { return (properties[propertyName] as JValue)?.Value; }
        }
    }

    /// <summary>
    /// A WMI class instance.
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(JObject properties) : base(properties)
        {
        }
    }

    /// <summary>
    /// Converts WMI (DMTF) date strings.
    /// </summary>
    public static class ManagementDateTimeConverter
    {
        /// <summary>
        /// "yyyyMMddHHmmss.ffffff+UUU" (UUU: minutes east of UTC) to local time.
        /// </summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            DateTime time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            int offset = int.Parse(dmtfDate.Substring(21), CultureInfo.InvariantCulture);
            return new DateTimeOffset(time, TimeSpan.FromMinutes(offset)).LocalDateTime;
        }
    }
}
