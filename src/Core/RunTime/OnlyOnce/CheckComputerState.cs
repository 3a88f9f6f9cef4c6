/*
 * Detects changes to the machine's hardware or operating system. Handle passes Work to the thread
 * factory. Work joins hardware and OS fields into one dash-separated signature and stores it in
 * GlobalData.HardwareSign. It raises the hardware-change event only when that signature differs
 * from the stored sign.
 */
using BrileTia.Core.Config;
using BrileTia.Core.Hardware;
using BrileTia.Entity;
using BrileTia.Config;
using System.Windows.Forms;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

namespace BrileTia.Core.RunTime.OnlyOnce
{
  [Intercept(typeof(HookInterceptor))]
  public class CheckComputerState
  {
    public void Handle()
    {
      var factory = C.Resolve<Package.ThreadFactory>();
      factory.New(Work, false);
    }

    private void Work()
    {
      var hardware = C.Resolve<SystemData>().Get();
      var os = C.Resolve<Core.Software.SystemData>().Get();

      GlobalData.HardwareSign = Sign(hardware, os);
      var current = C.Resolve<Core.Config.HardwareSign>().GetData();
      // An equal sign means nothing changed, so no event fires; this class reads the stored sign
      // but never writes it.
      if (GlobalData.HardwareSign == current) return;
      GlobalEvents.Instance().OnHardwareEquipmentChange(hardware, os);
    }

    private string Sign(HardwareSystemDataInfo hardware, OSDataInfo os)
    {
      // Field order is part of the signature, so reordering or adding fields changes every sign
      // and the next comparison reports a change.
      return ""
      + os.CSName
      + "-" + hardware.CpuName
      + "-" + hardware.PhysicalMemory
      + "-" + os.Caption
      + "-" + os.OSArchitecture
      + "-" + os.NewXiTong
      + "-" + os.InstallTime
      + "-" + hardware.Hd
      + "-" + os.OsVersion
      + "-" + Application.ProductVersion
      + "-" + hardware.Baseboard
      + "-" + hardware.VideoController;
    }
  }
}
