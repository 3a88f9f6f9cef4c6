/*
 * Maps one client_config row. id is the identity primary key, and every other public property is a
 * column that ClientConfigDb.Update writes back by id.
 */
#region using


#endregion

namespace BrileTia.Entity
{
    /// <summary>
    /// 客户端配置信息
    /// </summary>
    [SqlSugar.SugarTable("client_config")]
    public class ClientConfigInfo
    {
        #region 编号

        /// <summary>
        /// 编号
        /// </summary>
        [SqlSugar.SugarColumn(IsNullable = false, IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }

        #endregion


        #region 机器码

        /// <summary>
        /// 机器码
        /// </summary>
        public string MachineCode { get; set; }

        #endregion

        #region 任务栏显示

        /// <summary>
        /// 任务栏显示
        /// </summary>
        public bool NotifyIcon
        {
            get { return this._notifyIcon; }
            set { this._notifyIcon = value; }
        }

        /// <summary>
        /// The backing field starts true, so a new instance has NotifyIcon set, while OauthState,
        /// an auto-property, starts false.
        /// </summary>
        private bool _notifyIcon = true;

        #endregion

        #region Oauth认证状态

        /// <summary>
        /// Oauth状态
        /// </summary>
        public bool OauthState { get; set; }

        #endregion

        #region 唯一识别码

        /// <summary>
        /// 唯一识别码
        /// </summary>
        public string UniqueIdentification { get; set; }

        #endregion

        /// <summary>
        /// 计算机表自增编号ID
        /// </summary>
        public int ComputerId { get; set; }
    }
}
