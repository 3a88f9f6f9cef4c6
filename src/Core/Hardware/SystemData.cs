using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Entity;
using BrileTia.Hardware.Computer.Entity;
using BrileTia.Hardware.Computer.Parameter;

namespace BrileTia.Core.Hardware
{
    /// <summary>
    /// The hardware summary behind the change signature and the running-state report.
    /// </summary>
    [Intercept(typeof(HookInterceptor))]
    public class SystemData
    {
        /// <summary>
        /// Reads the summary from WMI now.
        /// </summary>
        public virtual HardwareSystemDataInfo Get()
        {
            Win32ProcessorInfo cpu = new Win32Processor().Get();
            Win32BaseBoardInfo board = new Win32BaseBoard().Get();
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(cpu.ProcessorId + "-" + board.SerialNumber));
            return new HardwareSystemDataInfo
            {
                // The processor id and board serial, hashed: the same machine gives the same value.
                UniqueIdentification = string.Concat(hash.Select(b => b.ToString("x2"))),
                CpuName = cpu.Name,
                CpuKernel = cpu.NumberOfCores,
                CpuIdentification = cpu.ProcessorId,
                // Installed memory, MB.
                PhysicalMemory = new PhysicalMemory().Get().Sum(m => m.Capacity) / 1048576,
                // All disks together, GB.
                Hd = (int)(new Win32DiskDrive().Get().Sum(d => d.Size) / 1073741824),
                Baseboard = board.Manufacturer + " " + board.Product,
                VideoController = string.Join(",", new Win32VideoController().Get().Select(v => v.Name))
            };
        }
    }
}
