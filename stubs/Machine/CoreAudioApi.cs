// Stand-in for CoreAudioApi (the managed Windows Core Audio wrapper): the default audio device,
// its volume and mute taken from the "Audio" section of the machine file, re-read once a second.
using System;
using System.Threading;

namespace CoreAudioApi
{
    /// <summary>Direction of the audio endpoint.</summary>
    public enum EDataFlow
    {
        eRender,
        eCapture,
        eAll
    }

    /// <summary>Role of the audio endpoint.</summary>
    public enum ERole
    {
        eConsole,
        eMultimedia,
        eCommunications
    }

    /// <summary>
    /// Finds audio devices.
    /// </summary>
    public class MMDeviceEnumerator
    {
        /// <summary>
        /// The default device (this machine has one).
        /// </summary>
        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole eRole)
        {
            return new MMDevice();
        }
    }

    /// <summary>
    /// An audio device.
    /// </summary>
    public class MMDevice
    {
        /// <summary>The device's master volume.</summary>
        public AudioEndpointVolume AudioEndpointVolume { get; } = new AudioEndpointVolume();
    }

    /// <summary>
    /// Handler of a volume or mute change.
    /// </summary>
    public delegate void AudioEndpointVolumeNotificationDelegate(AudioVolumeNotificationData data);

    /// <summary>
    /// The master volume of a device.
    /// </summary>
    public class AudioEndpointVolume
    {
        private readonly Timer timer;
        private float volume;

        internal AudioEndpointVolume()
        {
            Read();
            timer = new Timer(Poll, null, 1000, 1000);
        }

        /// <summary>Whether the device is muted.</summary>
        public bool Mute { get; private set; }

        /// <summary>Raised when the volume or mute changes.</summary>
        public event AudioEndpointVolumeNotificationDelegate OnVolumeNotification;

        private bool Read()
        {
            var audio = MachineFile.Read()["Audio"];
            float newVolume = (float)audio["Volume"];
            bool newMute = (bool)audio["Mute"];
            bool changed = newVolume != volume || newMute != Mute;
            volume = newVolume;
            Mute = newMute;
            return changed;
        }

        private void Poll(object state)
        {
            try
            {
                if (Read())
                {
                    OnVolumeNotification?.Invoke(new AudioVolumeNotificationData(volume));
                }
            }
            catch (Exception)
            {
                // A half-written file is read again on the next tick; as with the COM callback, a
                // handler's exception does not reach the caller.
            }
        }
    }

    /// <summary>
    /// The state after a volume change.
    /// </summary>
    public class AudioVolumeNotificationData
    {
        internal AudioVolumeNotificationData(float masterVolume)
        {
            MasterVolume = masterVolume;
        }

        /// <summary>Master volume, 0 to 1.</summary>
        public float MasterVolume { get; }
    }
}
