using System.Windows.Forms;

namespace BrileTia.Forms
{
    /// <summary>
    /// The start window.
    /// </summary>
    public class AppStart : Form
    {
        public AppStart()
        {
            Text = Application.ProductName;
        }
    }
}
