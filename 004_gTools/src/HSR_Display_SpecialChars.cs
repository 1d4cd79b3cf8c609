/*
 * Lets the user pick a control byte from a list or type one in hex, then returns it as two hex
 * digits or wrapped as <0xNN>.
 */
using System;
using System.Windows.Forms;

namespace gTools
{
    public partial class HSR_Display_SpecialChars : Form
    {
        /// <summary>
        /// Parses the box as hex without a 0x prefix and keeps the low 8 bits, so "1FF" yields
        /// "&lt;0xFF&gt;". Read it only after OK, which bt_Add_Click grants only for text that
        /// parses.
        /// </summary>
        public string NewByte
        {
            get 
            {
                string s = tb_NewByte.Text;
                
                int ret = int.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                ret &= 0xFF;
                return "<0x" + ret.ToString("X2") + ">";
            }
        }

        public string NewByteHex
        {
            get
            {
                string s = tb_NewByte.Text;

                int ret = int.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                ret &= 0xFF;
                return ret.ToString("X2");
            }
        }
        public HSR_Display_SpecialChars()
        {
            InitializeComponent();           
        }

        /// <summary>
        /// Parses only to validate the text; callers read the result later through the properties.
        /// </summary>
        private void bt_Add_Click(object sender, EventArgs e)
        {
            try
            {
                string s = tb_NewByte.Text;

                int ret = int.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                MessageBox.Show("Not a valid hex value.\nPlease correct yourself.", "Value Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tb_NewByte.Focus();
            }
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // List item i is byte i, so the index in hex is the byte value; for example, index 13
            // gives "0D".
            tb_NewByte.Text = listBox1.SelectedIndex.ToString("X2");
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // Double-click accepts immediately, with the same validation as the Add button.
            bt_Add_Click(null, null);
        }
    }
}
