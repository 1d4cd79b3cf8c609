using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, creating new products: a plain placeholder until the manuals
    /// upload is built.
    /// </summary>
    public class CProduct_New : Form
    {
        private CConfigData ConfigData;

        public CProduct_New(CConfigData c)
        {
            ConfigData = c;
            Label label = new Label();
            label.Text = "Creating new products is not available yet.";
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.SetBounds(12, 12, 316, 50);
            Button bt_Close = new Button();
            bt_Close.Text = "Close";
            bt_Close.DialogResult = DialogResult.Cancel;
            bt_Close.SetBounds(132, 70, 75, 25);
            this.Controls.AddRange(new Control[] { label, bt_Close });
            this.CancelButton = bt_Close;
            this.ClientSize = new Size(340, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Product";
        }
    }
}
