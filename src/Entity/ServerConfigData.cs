#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 服务器ws返回的配置数据
    /// </summary>
    public class ServerConfigData
    {
        /// <summary>
        /// 计算机表自增编号ID
        /// </summary>
        public int ComputerId { get; set; }
    }
}
