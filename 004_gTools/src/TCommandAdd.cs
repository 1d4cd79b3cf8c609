/*
 * Builds a small fixed-size dialog in code. On Add it checks the trimmed name against the list
 * given to the constructor and, if the name passes, appends a new code to that same list. The
 * caller's list is changed inside the dialog, so after ShowDialog returns OK the caller only reads
 * NewCode_IR or NewCode_Serial. Which list is used depends on whether IRCodes is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Asks for the name of a new IR or serial command. On OK the new code is appended to the list
    /// given and returned in NewCode_IR or NewCode_Serial. Names must be new and not empty.
    /// </summary>
    public class TCommandAdd : Form
    {
        /// <summary>
        /// Each constructor sets only one of the two lists, and bt_OK_Click picks between them by
        /// testing IRCodes for null.
        /// </summary>
        private List<CIRCode> IRCodes;
        private List<CSerialCode> SerialCodes;
        private TextBox tb_Name;

        /// <summary>
        /// Both stay null until Add succeeds, and only the one matching the constructor's list is
        /// set.
        /// </summary>
        public CIRCode NewCode_IR;
        public CSerialCode NewCode_Serial;

        public TCommandAdd(List<CIRCode> codes)
        {
            IRCodes = codes;
            Setup();
        }

        public TCommandAdd(List<CSerialCode> codes)
        {
            SerialCodes = codes;
            Setup();
        }

        private void Setup()
        {
            Label label = new Label();
            label.Text = "Name of the new command:";
            label.SetBounds(12, 12, 276, 20);
            tb_Name = new TextBox();
            tb_Name.SetBounds(12, 36, 276, 20);
            Button bt_OK = new Button();
            bt_OK.Text = "Add";
            bt_OK.SetBounds(122, 68, 80, 25);
            bt_OK.Click += new EventHandler(bt_OK_Click);
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            // Cancel closes the dialog through its own DialogResult. Add sets DialogResult only
            // after the name passes the check, so a refused name keeps the dialog open.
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
            this.Text = "Add Command";
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // Names are compared after trimming, with case-sensitive ==. So " Power " clashes with
            // an existing "Power", but "power" does not.
            string name = tb_Name.Text.Trim();
            bool used = false;
            if (IRCodes != null)
            {
                used = IRCodes.Exists(delegate(CIRCode code) { return code.Name == name; });
            }
            else
            {
                used = SerialCodes.Exists(delegate(CSerialCode code) { return code.Name == name; });
            }
            // A blank entry such as "   " trims to length 0 and is refused, as is a name already
            // in the list.
            if ((name.Length == 0) || used)
            {
                MessageBox.Show("Please enter a command name that is not used yet.", "Add Command", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (IRCodes != null)
            {
                NewCode_IR = new CIRCode();
                NewCode_IR.Name = name;
                IRCodes.Add(NewCode_IR);
            }
            else
            {
                NewCode_Serial = new CSerialCode();
                NewCode_Serial.Name = name;
                SerialCodes.Add(NewCode_Serial);
            }
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
