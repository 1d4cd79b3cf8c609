/*
 * Shows three buttons that each close the dialog and record a choice in ActionRequested, which the
 * caller reads after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// My Systems options: ActionRequested is 0 for export, 1 for import, -1 when closed.
    /// </summary>
    public class CMySystems_Options : Form
    {
        /// <summary>
        /// Stays -1 when the dialog is closed from its title bar, because only the buttons change
        /// it.
        /// </summary>
        public int ActionRequested = -1;

        public CMySystems_Options()
        {
            AddButton("Export My Systems", 0, 20);
            AddButton("Import My Systems", 1, 60);
            AddButton("Cancel", -1, 100);
            this.ClientSize = new Size(240, 145);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "My Systems Options";
        }

        private void AddButton(string text, int action, int top)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(40, top, 160, 30);
            button.Click += delegate
            {
                ActionRequested = action;
                // Setting DialogResult closes a modal form; the Cancel choice maps to
                // DialogResult.Cancel, and both actions map to OK.
                this.DialogResult = (action < 0) ? DialogResult.Cancel : DialogResult.OK;
            };
            this.Controls.Add(button);
        }
    }
}
