/*
 * Reads the default audio render endpoint for the multimedia role through CoreAudioApi and stores
 * it in GlobalObject.AudioDevice, replacing any device set earlier.
 */
#region using

using CoreAudioApi;

#endregion

namespace BrileTia.Core
{
    /// <summary>
    /// 启动时的初始化处理
    /// </summary>
    public class Start
    {
        #region 加载声音控制区域

        /// <summary>
        /// 加载声音控制区域
        /// </summary>
        public static void Handle()
        {
            //加载声音设备
            MMDeviceEnumerator DevEnum = new MMDeviceEnumerator();
            BrileTia.Config.GlobalObject.AudioDevice = DevEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
        }

        #endregion
    }
}
