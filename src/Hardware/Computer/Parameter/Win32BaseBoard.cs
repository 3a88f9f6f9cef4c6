using System.Linq;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Utilities;

namespace BrileTia.Hardware.Computer.Parameter
{
    /// <summary>
    /// Reads Win32_BaseBoard.
    /// </summary>
    public class Win32BaseBoard
    {
        /// <summary>
        /// The first instance (an empty one when WMI has none).
        /// </summary>
        public Win32BaseBoardInfo Get()
        {
            return WmiHelper.Get<Win32BaseBoardInfo>("Win32_BaseBoard").FirstOrDefault() ?? new Win32BaseBoardInfo();
        }
    }
}
