using System;
using System.IO;
using System.Windows.Forms;
using BrileTia.Bootstrap;
using BrileTia.Config;
using BrileTia.Core.Error;
using BrileTia.Forms;

namespace BrileTia
{
    public static class Program
    {
        /// <summary>
        /// The entry point: the start, then the main window's message loop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Start();
            Application.Run(C.Resolve<Main>());
        }

        /// <summary>
        /// Everything before the main window: the folders, the error service, the audio device, the container
        /// and the guards, then the configs.
        /// </summary>
        public static void Start()
        {
            Directory.CreateDirectory(GlobalData.StartupPath + "\\Bin\\Data");
            Directory.CreateDirectory(GlobalData.StartupPath + "\\Bin\\Debug");
            GlobalObject.StartDateTime = DateTime.Now;
            SystemErrorService.Singleton.Start();
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => SystemErrorService.Singleton.SaveLocal(e.ExceptionObject.ToString());
            Application.ThreadException += (sender, e) => SystemErrorService.Singleton.SaveLocal(e.Exception.ToString());
            Core.Start.Handle();
            BootstrapService.Load();
            BootstrapService.Run();
        }
    }
}
