using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, editing existing products and their categories: a plain placeholder
    /// until the manuals upload is built.
    /// </summary>
    public class CProduct_Category_Assignment : Form
    {
        private CConfigData ConfigData;

        public CProduct_Category_Assignment(CConfigData c)
        {
            ConfigData = c;
            Label label = new Label();
            label.Text = "Editing existing products and their categories is not available yet.";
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
            this.Text = "Edit Products and Categories";
        }
    }
}
