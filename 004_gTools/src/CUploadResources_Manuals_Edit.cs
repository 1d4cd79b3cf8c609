using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, the Edit Manual page: a plain placeholder until the manuals
    /// upload is built.
    /// </summary>
    public class CUploadResources_Manuals_Edit : UserControl
    {
        private CConfigData ConfigData;

        public CUploadResources_Manuals_Edit()
        {
            Label label = new Label();
            label.Text = "Editing manual entries is not available yet.";
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            this.Controls.Add(label);
        }

        public void SetupPointer(CConfigData c)
        {
            ConfigData = c;
        }
    }
}
