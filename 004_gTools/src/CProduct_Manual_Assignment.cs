using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, editing the existing manual entries: a plain placeholder until the manuals
    /// upload is built.
    /// </summary>
    public class CProduct_Manual_Assignment : Form
    {
        private CConfigData ConfigData;

        public CProduct_Manual_Assignment(CConfigData c)
        {
            ConfigData = c;
            Label label = new Label();
            label.Text = "Editing the existing manual entries is not available yet.";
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
            this.Text = "Manual Entries";
        }
    }
}
