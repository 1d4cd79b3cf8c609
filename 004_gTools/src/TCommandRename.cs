/*
 * Shows a dialog filled in with the current name. On Rename it sets the code's Name to the trimmed
 * text through a delegate made by the constructor, so one Setup serves both IR and serial codes.
 * Only a blank name is refused, and the dialog is given no list of other codes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Asks for a new name of an IR or serial command; on OK the code's Name is set.
    /// </summary>
    public class TCommandRename : Form
    {
        /// <summary>
        /// Setup creates the text box. The delegates built in the constructors read it only when
        /// Rename is clicked, which is after Setup has run.
        /// </summary>
        private TextBox tb_Name;

        public TCommandRename(CIRCode code)
        {
            Setup(code.Name, delegate { code.Name = tb_Name.Text.Trim(); });
        }

        public TCommandRename(CSerialCode code)
        {
            Setup(code.Name, delegate { code.Name = tb_Name.Text.Trim(); });
        }

        private void Setup(string name, MethodInvoker rename)
        {
            Label label = new Label();
            label.Text = "New name of the command \"" + name + "\":";
            label.SetBounds(12, 12, 276, 20);
            tb_Name = new TextBox();
            // Because the box starts with the old name, clicking Rename without typing sets the
            // name to its own trimmed form.
            tb_Name.Text = name;
            tb_Name.SetBounds(12, 36, 276, 20);
            Button bt_OK = new Button();
            bt_OK.Text = "Rename";
            bt_OK.SetBounds(122, 68, 80, 25);
            bt_OK.Click += delegate
            {
                // A text of only spaces trims to length 0. It gets the message and the dialog
                // stays open with the name unchanged.
                if (tb_Name.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please enter a name.", "Rename Command", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // The name changes before DialogResult is set, and Cancel never calls the
                // delegate.
                rename();
                this.DialogResult = DialogResult.OK;
            };
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(208, 68, 80, 25);
            this.Controls.AddRange(new Control[] { label, tb_Name, bt_OK, bt_Cancel });
            this.AcceptButton = bt_OK;
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(300, 104);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename Command";
        }
    }
}
