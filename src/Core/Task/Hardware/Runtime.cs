/*
 * Sends a periodic snapshot over the websocket under pc/computer/runtime, covering CPU, disks,
 * memory, installed-software count, uptime, GPU, power, addresses and network. Handle passes
 * CallBack to the thread factory's Cycle with 3000. Each call adds 3 to Number and then sends only
 * if the mobile side is online and a nonzero device id exists. GetSurvival refreshes Survival from
 * the daily runtime table at most once a minute, using LastSurvivalTime as the next allowed query
 * time.
 */
using System;
using System.Linq;
using BrileTia.Package;
using BrileTia.Db;
using BrileTia.Config;
using BrileTia.Utility;
using BrileTia.Hardware.Computer.Utilities;
using BrileTia.Hardware.ComputerExtend;
using Newtonsoft.Json;
using BrileTia.Core.Hardware;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using Newtonsoft.Json.Linq;
using Computer = BrileTia.Hardware.Computer;

namespace BrileTia.Core.Task.Hardware
{
  [Intercept(typeof(HookInterceptor))]
  public class Runtime
  {
    /// <summary>
    /// Static, so shared by all Runtime instances; grows by 3 on every CallBack, including ticks
    /// that send nothing.
    /// </summary>
    public static int Number = 0;
    public static int Survival = 1;
    public static DateTime LastSurvivalTime;

    public virtual void Handle()
    {
      var factory = C.Resolve<ThreadFactory>();
      factory.Cycle(CallBack, 3000);
    }

    private void GetSurvival()
    {
      // LastSurvivalTime starts at DateTime.MinValue, so the first call always queries; afterwards
      // it blocks queries for one minute.
      if (LastSurvivalTime > DateTime.Now) return;
      var db = App.GetClient();
      // Year, month and day digits are joined into an eight-digit integer that serves as the daily
      // row key.
      var newTime = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
      var collectRuntimeDaysInfo = CollectRuntimeDaysDb.GetByDays(db, newTime);
      // With no row for today, Survival keeps its previous value, which starts at 1.
      if (collectRuntimeDaysInfo != null)
      {
        Survival = collectRuntimeDaysInfo.survival;
      }
      LastSurvivalTime = System.DateTime.Now.AddMinutes(1);
    }

    public void CallBack()
    {
      Number += 3;
      
      if (!GlobalData.MobileOnline) return;
      var cid = GlobalData.DeviceID;
      if (cid == 0) return;
      GetSurvival();
      JObject data = new JObject();

      var hardwareBll = new NewSystemInfo();
      data["Cpu"] = new JObject();
      data["Cpu"]["cid"] = cid;
      data["Cpu"]["temperature"] = Computer.Package.Cpu.Singleton.TemperatureValue;
      data["Cpu"]["usedpercentum"] = Math.Round(Computer.Package.Cpu.Singleton.Value);
      data["Cpu"]["numberofprocessors"] = Computer.Package.Cpu.Singleton.CoreCount; //用核心数当做进程数
      data["Cpu"]["rpm"] = (int)Computer.Package.Mainboard.Singleton.Value;

      var fans = OpenHardwareMonitorExtend.GetFan();
      if (fans != null)
      {
        // The fan list is stored as a JSON string inside the object, not as nested JSON; the disk
        // and network lists below are sent the same way.
        data["Cpu"]["CpuSpeedList"] = JsonConvert.SerializeObject(fans);
      }

      //磁盘信息
      data["Hd"] = new JObject();
      data["Hd"]["cid"] = cid;

      data["Hd"]["disk_space"] = new JObject();

      JObject diskJson = new JObject();
      diskJson["hd"] = new JArray();

      var disks = HardDiskHelper.GetDiskList();
      foreach (var item in disks)
      {
        JObject dataItem = new JObject();
        dataItem["FreeSpace"] = item.FreeSpace;
        dataItem["UseSpace"] = item.UseSpace;
        dataItem["SumSpace"] = item.SumSpace;
        dataItem["PartitionName"] = item.PartitionName;
        dataItem["IsPrimary"] = item.IsPrimary;
        dataItem["VolumeLabel"] = item.VolumeLabel;
        ((JArray)diskJson["hd"]).Add(dataItem);
      }
      data["Hd"]["disk_space"] = JsonConvert.SerializeObject(diskJson);

      // 内存梆
      data["Memory"] = new JObject();
      // Available memory is multiplied by 1024 before rounding, so 3.5 becomes 3584.
      var fm = Math.Round(Computer.Package.Memory.Singleton.AvailableMemory * 1024);

      var ms = Math.Round(Computer.Package.Memory.Singleton.MemoryScale);

      data["Memory"]["cid"] = cid;
      data["Memory"]["usedpercentum"] = ms;
      data["Memory"]["freememory"] = fm;
      data["Memory"]["physical_memory"] = C.Resolve<SystemData>().Get().PhysicalMemory;
      // 内存

      data["Soft"] = new JObject();
      data["Soft"]["cid"] = cid;
      data["Soft"]["number"] = SoftHelper.GetSoftWares().Count();
      // 软件平铺数量

      // 系统运行时间
      data["Run"] = new JObject();
      // Whole seconds since GlobalObject.StartDateTime, with the fraction cut off by the int cast.
      data["Run"]["time"] = (int)(DateTime.Now - GlobalObject.StartDateTime).TotalSeconds;
      data["Run"]["survival"] = Survival;

      var dic = OpenHardwareMonitorExtend.GetGPUInfo();
      data["Gpu"] = new JObject();
      data["Gpu"]["GpuModel"] = dic["gpu_model"].ToString();
      data["Gpu"]["GpuTemperature"] = dic["gpu_temperature"].ToString();
      data["Gpu"]["GpuUsage"] = dic["gpu_usage"].ToString();
      data["Gpu"]["GpuXcUsage"] = dic["gpu_xc_usage"].ToString();
      data["Gpu"]["GpuXcMemory"] = dic["gpu_xc_memory"].ToString();
      data["Gpu"]["GpuUsed"] = dic["gpu_used"].ToString();
      data["Gpu"]["GpuFanSpeed"] = dic["gpu_fan_speed"].ToString();

      data["Power"] = new JObject();
      data["Power"]["PowerValue"] = hardwareBll.GetPower();

      var dicAddresses = hardwareBll.GetIPV4V6();
      // When no address dictionary is returned, the IpMac block is left out of the message.
      if (dicAddresses != null)
      {
        data["IpMac"] = new JObject();
        data["IpMac"]["Ip"] = dicAddresses["AddressV4"].ToString();
        data["IpMac"]["Mac"] = dicAddresses["AddressV6"].ToString();
      }
      var NetworkModelList = hardwareBll.GetNetworkList();
      data["Network"] = new JObject();
      data["Network"]["Network"] = JsonConvert.SerializeObject(NetworkModelList);
      GlobalPackage.Websocket.V1("pc/computer/runtime", data, "-1");
    }
  }
}
