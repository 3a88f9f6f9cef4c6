/*
 * Builds a JSON snapshot of this machine's CPU, disk, memory and installed-software figures, with
 * the given computer id copied into each section. GetInfo reads the shared Cpu, Mainboard and
 * Memory singletons, a SystemData resolved through C, and the disk and software helpers. Each call
 * passes through HookInterceptor, which is why the method is virtual: class proxies can only wrap
 * virtual members.
 */
using System;
using System.Linq;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;
using BrileTia.Core.Hardware;
using BrileTia.Hardware.Computer.Package;
using BrileTia.Hardware.Computer.Utilities;
using BrileTia.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrileTia.Package {
    [Intercept(typeof(HookInterceptor))]
    public class ComputerRunTime {
        public virtual JToken GetInfo(string computerId) {
            var systemInfo = C.Resolve<SystemData>().Get();
            var info = new JObject {
                ["Cpu"] = new JObject()
            };
            info["Cpu"]["cid"] = computerId;
            info["Cpu"]["temperature"] = Cpu.Singleton.TemperatureValue;
            // Math.Round uses banker's rounding by default, so 42.5 becomes 42.
            info["Cpu"]["usedpercentum"] = Math.Round(Cpu.Singleton.Value);
            info["Cpu"]["numberofprocessors"] = Cpu.Singleton.CoreCount;
            // The cast truncates rather than rounds, so 1234.9 becomes 1234.
            info["Cpu"]["rpm"] = (int) Mainboard.Singleton.Value;
            info["Hd"] = new JObject();
            info["Hd"]["cid"] = computerId;
            info["Hd"]["disk_space"] = new JObject();
            var diskInfo = new JObject {
                ["hd"] = new JArray()
            };
            var harddiskList = HardDiskHelper.GetDiskList();
            foreach (var item in harddiskList) {
                var p = new JObject {
                    ["FreeSpace"] = item.FreeSpace,
                    ["UseSpace"] = item.UseSpace,
                    ["SumSpace"] = item.SumSpace,
                    ["PartitionName"] = item.PartitionName,
                    ["IsPrimary"] = item.IsPrimary
                };
                ((JArray) diskInfo["hd"]).Add(p);
            }

            // Replaces the empty object from above with a JSON string, so consumers must parse
            // disk_space a second time.
            info["Hd"]["disk_space"] = JsonConvert.SerializeObject(diskInfo);
            info["Memory"] = new JObject();
            // Scaled by 1024 and rounded.
            double AvailableMemory = Math.Round(Memory.Singleton.AvailableMemory * 1024);
            var MemoryScale = Math.Round(Memory.Singleton.MemoryScale);
            info["Memory"]["cid"] = computerId;
            info["Memory"]["usedpercentum"] = MemoryScale;
            info["Memory"]["freememory"] = AvailableMemory;
            info["Memory"]["physical_memory"] = systemInfo.PhysicalMemory;
            info["Soft"] = new JObject();
            info["Soft"]["cid"] = computerId;
            // Count() walks the whole software sequence each call.
            info["Soft"]["number"] = SoftHelper.GetSoftWares().Count();
            return info;
        }
    }
}
