/*
 * Subscribes on the main thread to volume notifications from the global audio device.
 */
using CoreAudioApi;
using BrileTia.Config;
using Autofac.Extras.DynamicProxy;
using BrileTia.Core.Aop;

namespace BrileTia.Core.RunTime.OnlyOnce
{
  [Intercept(typeof(HookInterceptor))]
  public class VolumePatrol
  {
    public virtual void Handle()
    {
      // With no audio device there is nothing to subscribe to, and Registered would dereference
      // null.
      if (GlobalObject.AudioDevice == null) return;
      C.MainThread(Registered);
    }

    void Registered()
    {
      GlobalObject.AudioDevice.AudioEndpointVolume.OnVolumeNotification +=
              AudioEndpointVolume_OnVolumeNotification;
    }


    private void AudioEndpointVolume_OnVolumeNotification(AudioVolumeNotificationData data)
    {
    }
  }
}
