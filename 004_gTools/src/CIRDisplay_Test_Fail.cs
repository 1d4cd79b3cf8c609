/*
 * Builds the fixed notice a failed test send shows: mode 1 reports a COM port that could not be
 * opened, and every other mode reports a missing IRL2 learner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Failure notice for a test send: no IRL2 learner found, or (mode 1) the COM port could not
    /// be opened.
    /// </summary>
    public class CIRDisplay_Test_Fail : Form
    {
        /// <summary>
        /// The parameterless form is mode 0, the learner notice.
        /// </summary>
        public CIRDisplay_Test_Fail() : this(0)
        {
        }

        public CIRDisplay_Test_Fail(int mode)
        {
            Label label = new Label();
            label.Text = (mode == 1)
                ? "The COM port could not be opened.\n\nCheck the port settings and that no other program uses the port."
                : "The IRL2 learner was not found.\n\nCheck that it is connected to a COM port of this computer and powered.";
            label.SetBounds(12, 12, 316, 70);
            Button bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.DialogResult = DialogResult.OK;
            bt_OK.SetBounds(132, 88, 75, 25);
            this.Controls.AddRange(new Control[] { label, bt_OK });
            // Enter closes the notice through the OK button, which returns DialogResult.OK.
            this.AcceptButton = bt_OK;
            this.ClientSize = new Size(340, 124);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = (mode == 1) ? "Port Error" : "Learner Not Found";
            // Keeps the notice above other windows.
            this.TopMost = true;
        }
    }
}
