using System;
using Autofac;
using BrileTia.Entity;
using BrileTia.Utility.DownloadHelper;
using CoreAudioApi;

namespace BrileTia.Config
{
    /// <summary>
    /// The objects shared by the whole program.
    /// </summary>
    public static class GlobalObject
    {
        public static ContainerBuilder AutofacBuilder;

        public static IContainer AutofacContainer;

        public static ClientConfigInfo ClientConfig;

        public static OsConfigInfo OsConfig;

        /// <summary>
        /// The default audio device, set by Core.Start at start.
        /// </summary>
        public static MMDevice AudioDevice;

        public static DateTime StartDateTime;

        public static DownloaderXFactory DownloaderXFactory;
    }
}
