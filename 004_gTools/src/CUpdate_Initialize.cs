/*
 * Displays a fixed message in a topmost box without a close button, so it stays up until the code
 * that showed it calls Treminate.
 */
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Modeless "please wait" box shown while the whole library loads for the update page.
    /// </summary>
    public class CUpdate_Initialize : Form
    {
        public CUpdate_Initialize()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = "Initializing the library, please wait...";
            this.Controls.Add(label);
            this.ClientSize = new Size(320, 90);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "g!Tools";
            this.TopMost = true;
        }

        public void Treminate()
        {
            // Close hides the form and Dispose frees it, so this instance cannot be shown again.
            this.Close();
            this.Dispose();
        }
    }
}
