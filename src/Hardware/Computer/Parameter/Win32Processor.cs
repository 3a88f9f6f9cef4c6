using System.Linq;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_Processor.
    /// </summary>
    public class Win32Processor
    {
        /// <summary>
        /// The first instance (an empty one when WMI has none).
        /// </summary>
        public Win32ProcessorInfo Get()
        {
            return WmiHelper.Get<Win32ProcessorInfo>("Win32_Processor").FirstOrDefault() ?? new Win32ProcessorInfo();
        }
    }
}
