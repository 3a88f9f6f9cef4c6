using System;

namespace BrileTia.Patrol
{
    /// <summary>
    /// Members must stay virtual, like Handle, for the interceptor proxy to hook them.
    /// </summary>
    [Autofac.Extras.DynamicProxy.Intercept(typeof(Core.Aop.HookInterceptor))]
    public class VolumePatrolHelper
    {
        private int _currentVolume = 0;

        /// <summary>
        /// 开启
        /// </summary>
        public virtual void Handle()
        {
            // With no audio device, no handler is attached and no volume is reported.
            if (BrileTia.Config.GlobalObject.AudioDevice == null) return;
            C.MainThread(Register);
        }

        private void Register()
        {
            Config.GlobalObject.AudioDevice.AudioEndpointVolume.OnVolumeNotification +=
                AudioEndpointVolume_OnVolumeNotification;
        }

        private void AudioEndpointVolume_OnVolumeNotification(CoreAudioApi.AudioVolumeNotificationData data)
        {
            // The volume scalar runs from 0 to 1, so 0.5 becomes 50. Changes smaller than one
            // percent round to the same value.
            int value = Convert.ToInt32(data.MasterVolume * 100);
            // Sends only when the whole percent changes. A mute change at the same level is not
            // sent.
            if (value == _currentVolume) return;
            
            _currentVolume = value;
            Newtonsoft.Json.Linq.JObject message = new Newtonsoft.Json.Linq.JObject();
            message["value"] = _currentVolume;
            message["mute"] = Config.GlobalObject.AudioDevice.AudioEndpointVolume.Mute;
            Utility.WebsocketV1Helper.To("0", "v2/notify/media/volume", message, 0, "来自客户端的消息");
        }
    }
}
