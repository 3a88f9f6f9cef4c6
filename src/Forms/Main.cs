using System.Drawing;
using System.Windows.Forms;
using BrileTia.Config;

namespace BrileTia.Forms
{
    /// <summary>
    /// The main window; its tray icon shows when the client config's NotifyIcon is set.
    /// </summary>
    public class Main : Form
    {
        private NotifyIcon _notifyIcon = new NotifyIcon();

        public Main()
        {
            Text = Application.ProductName;
            ClientSize = new Size(360, 120);
            _notifyIcon.Icon = SystemIcons.Application;
            _notifyIcon.Text = Text;
            Load += (sender, e) => _notifyIcon.Visible = GlobalObject.ClientConfig.NotifyIcon;
            FormClosed += (sender, e) => _notifyIcon.Dispose();
        }
    }
}
