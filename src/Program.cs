using System;
using System.IO;
using System.Windows.Forms;
using BrileTia.Bootstrap;
using BrileTia.Config;
using BrileTia.Core.Error;
using BrileTia.Forms;

namespace BrileTia
{
    static class Program
    {
        /// <summary>
        /// The entry point: the folders, the error service, the audio device, the container and the guards, the
        /// configs, then the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Directory.CreateDirectory(GlobalData.StartupPath + "\\Bin\\Data");
            Directory.CreateDirectory(GlobalData.StartupPath + "\\Bin\\Debug");
            GlobalObject.StartDateTime = DateTime.Now;
            SystemErrorService.Singleton.Start();
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => SystemErrorService.Singleton.SaveLocal(e.ExceptionObject.ToString());
            Application.ThreadException += (sender, e) => SystemErrorService.Singleton.SaveLocal(e.Exception.ToString());
            Application.EnableVisualStyles();
            Core.Start.Handle();
            BootstrapService.Load();
            BootstrapService.Run();
            Application.Run(C.Resolve<Main>());
        }
    }
}
