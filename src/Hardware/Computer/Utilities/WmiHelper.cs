using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;

namespace BrileTia.Hardware.Computer.Utilities
{
    /// <summary>
    /// Reads WMI classes into info types whose property names are the WMI property names.
    /// </summary>
    internal static class WmiHelper
    {
        /// <summary>
        /// Every instance of the WMI class, each property of T set from the WMI property of the
        /// same name (left unset when WMI gives null).
        /// </summary>
        public static List<T> Get<T>(string className) where T : new()
        {
            List<T> list = new List<T>();
            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM " + className).Get())
            {
                T info = new T();
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    object value = mo[property.Name];
                    if (value != null)
                    {
                        property.SetValue(info, Convert.ChangeType(value, property.PropertyType));
                    }
                }
                list.Add(info);
            }
            return list;
        }
    }
}
