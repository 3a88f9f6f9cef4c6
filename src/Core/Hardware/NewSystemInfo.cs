using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using BrileTia.Hardware.Computer.Utilities;
using OpenHardwareMonitor.Hardware;

namespace BrileTia.Core.Hardware
{
    /// <summary>
    /// Power and network values for the running-state report.
    /// </summary>
    public class NewSystemInfo
    {
        /// <summary>
        /// The processor package's power draw, W.
        /// </summary>
        public float GetPower()
        {
            return SensorHelper.Value(HardwareType.CPU, SensorType.Power, "CPU Package");
        }

        /// <summary>
        /// "AddressV4" and "AddressV6" ("" when it has none) of the first connected interface with
        /// an IPv4 address; null when there is none.
        /// </summary>
        public Dictionary<string, string> GetIPV4V6()
        {
            foreach (NetworkInterface adapter in Connected())
            {
                List<IPAddress> addresses = adapter.GetIPProperties().UnicastAddresses.Select(a => a.Address).ToList();
                IPAddress v4 = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                if (v4 != null)
                {
                    return new Dictionary<string, string>
                    {
                        ["AddressV4"] = v4.ToString(),
                        ["AddressV6"] = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetworkV6)?.ToString() ?? ""
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// The connected interfaces: name, description, MAC, speed (bit/s) and bytes received and
        /// sent.
        /// </summary>
        public List<object> GetNetworkList()
        {
            return Connected().Select(n =>
            {
                IPv4InterfaceStatistics statistics = n.GetIPv4Statistics();
                return (object)new
                {
                    n.Name,
                    n.Description,
                    Mac = n.GetPhysicalAddress().ToString(),
                    n.Speed,
                    statistics.BytesReceived,
                    statistics.BytesSent
                };
            }).ToList();
        }

        private static IEnumerable<NetworkInterface> Connected()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }
    }
}
