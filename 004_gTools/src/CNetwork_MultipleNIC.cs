/*
 * Lists the given address strings with the first one preselected. After the dialog closes,
 * SelectedNIC turns the chosen address into a subnet pattern by replacing its last octet with XXX.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Picks one of several local IPv4 addresses. SelectedNIC is its subnet as "a.b.c.XXX".
    /// </summary>
    public class CNetwork_MultipleNIC : Form
    {
        private ListBox lb_Addresses;

        public CNetwork_MultipleNIC(List<string> addresses)
        {
            Label label = new Label();
            label.Text = "This computer has more than one network address. Choose the network to scan:";
            label.SetBounds(12, 9, 276, 32);
            lb_Addresses = new ListBox();
            lb_Addresses.SetBounds(12, 44, 276, 110);
            lb_Addresses.Items.AddRange(addresses.ToArray());
            if (lb_Addresses.Items.Count > 0)
            {
                // Preselecting means OK or Enter returns a real address whenever the list has any
                // entries.
                lb_Addresses.SelectedIndex = 0;
            }
            // A double click on an entry confirms it as OK does, and closes the dialog.
            lb_Addresses.DoubleClick += delegate { this.DialogResult = DialogResult.OK; };
            Button bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.DialogResult = DialogResult.OK;
            bt_OK.SetBounds(112, 162, 75, 25);
            this.Controls.AddRange(new Control[] { label, lb_Addresses, bt_OK });
            this.AcceptButton = bt_OK;
            this.ClientSize = new Size(300, 198);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Network";
        }

        public string SelectedNIC
        {
            get
            {
                string address = (lb_Addresses.SelectedItem ?? "0.0.0.0").ToString();
                return address.Substring(0, address.LastIndexOf('.')) + ".XXX";
            }
        }
    }
}
