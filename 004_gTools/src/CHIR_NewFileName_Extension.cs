using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Asks for the extension of a file name that has none. Extension (".HIR", ".HSR" or ".XML")
    /// starts as the one of the given type, so closing the box keeps that.
    /// </summary>
    public class CHIR_NewFileName_Extension : Form
    {
        private ComboBox cb_Extension;

        public CHIR_NewFileName_Extension(DisplayType type)
        {
            Label label = new Label();
            label.Text = "The file name has no extension. Choose the file type:";
            label.SetBounds(12, 12, 256, 20);
            cb_Extension = new ComboBox();
            cb_Extension.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_Extension.Items.AddRange(new object[] { ".HIR", ".HSR", ".XML" });
            cb_Extension.SelectedIndex = (type == DisplayType.Serial) ? 1 : (type == DisplayType.Language) ? 2 : 0;
            cb_Extension.SetBounds(12, 38, 256, 21);
            Button bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.DialogResult = DialogResult.OK;
            bt_OK.SetBounds(102, 70, 75, 25);
            this.Controls.AddRange(new Control[] { label, cb_Extension, bt_OK });
            this.AcceptButton = bt_OK;
            this.ClientSize = new Size(280, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File Type";
        }

        public string Extension
        {
            get { return (string)cb_Extension.SelectedItem; }
        }
    }
}
