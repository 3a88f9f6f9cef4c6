/*
 * Holds an integer ID and a full path, with no table mapping attributes.
 */
#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 计算机加载快捷方式
    /// </summary>
    public class ScLauncherInfo
    {
        public int ID { get; set; }

        public string FullPath { get; set; }
    }
}
