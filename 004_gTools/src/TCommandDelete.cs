/*
 * Asks for confirmation with a dialog that names the code. Each constructor wraps the removal from
 * its own list in a delegate, so one Setup serves both IR and serial codes. The list changes only
 * when Delete is clicked; Cancel, Escape or closing the window leave it untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Confirms deleting an IR or serial command; on OK the code is removed from the list given.
    /// </summary>
    public class TCommandDelete : Form
    {
        public TCommandDelete(List<CIRCode> codes, CIRCode code)
        {
            // The delegate captures both the list and the code. List.Remove drops the first
            // matching entry and does nothing if the code is not in the list.
            Setup(code.Name, delegate { codes.Remove(code); });
        }

        public TCommandDelete(List<CSerialCode> codes, CSerialCode code)
        {
            Setup(code.Name, delegate { codes.Remove(code); });
        }

        private void Setup(string name, MethodInvoker remove)
        {
            Label label = new Label();
            label.Text = "Delete the command \"" + name + "\"?";
            label.SetBounds(12, 12, 276, 40);
            Button bt_OK = new Button();
            bt_OK.Text = "Delete";
            bt_OK.SetBounds(122, 60, 80, 25);
            // The code is removed before DialogResult is set, so an OK from ShowDialog means the
            // list has already changed.
            bt_OK.Click += delegate
            {
                remove();
                this.DialogResult = DialogResult.OK;
            };
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(208, 60, 80, 25);
            this.Controls.AddRange(new Control[] { label, bt_OK, bt_Cancel });
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(300, 96);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delete Command";
        }
    }
}
