/*
 * Builds four borderless three-character text boxes with dot labels between them and keeps each to
 * a number from 0 to 255. KeyPress lets only digits and control keys through, turning '.' or space
 * into a jump to the next field; TextChanged clamps values above 255 to "255" and moves on once a
 * focused field holds three characters. Text joins the four parsed fields with dots, and its
 * setter spreads a dotted string back over them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace iptb
{
    /// <summary>
    /// An IPv4 address box of four number fields (0-255). Text reads and writes "a.b.c.d"; an
    /// empty field reads as 0. A '.' or space moves on to the next field.
    /// </summary>
    public class IPTextBox : UserControl
    {
        private TextBox[] Parts = new TextBox[4];
        private ToolTip tt_Tip = new ToolTip();
        private string m_ToolTipText = "";

        public IPTextBox()
        {
            this.BorderStyle = BorderStyle.Fixed3D;
            this.BackColor = SystemColors.Window;
            this.Size = new Size(128, 18);
            for (int i = 0; i < 4; i++)
            {
                TextBox part = new TextBox();
                part.BorderStyle = BorderStyle.None;
                part.MaxLength = 3;
                part.TextAlign = HorizontalAlignment.Center;
                // Fields sit at x 2, 32, 62, 92, and each dot label 22 pixels after its field, at
                // 24, 54, 84.
                part.SetBounds(2 + i * 30, 1, 22, 14);
                part.KeyPress += new KeyPressEventHandler(Part_KeyPress);
                part.TextChanged += new EventHandler(Part_TextChanged);
                this.Controls.Add(part);
                Parts[i] = part;
                if (i < 3)
                {
                    Label dot = new Label();
                    dot.Text = ".";
                    dot.SetBounds(24 + i * 30, 1, 8, 14);
                    this.Controls.Add(dot);
                }
            }
        }

        public override string Text
        {
            get
            {
                string[] values = new string[4];
                for (int i = 0; i < 4; i++)
                {
                    int value;
                    // Parsing drops leading zeros, so "010" reads as 10.
                    values[i] = int.TryParse(Parts[i].Text, out value) ? value.ToString() : "0";
                }
                return String.Join(".", values);
            }
            set
            {
                string[] values = (value ?? "").Split('.');
                for (int i = 0; i < 4; i++)
                {
                    Parts[i].Text = (i < values.Length) ? values[i].Trim() : "";
                }
            }
        }

        public string ToolTipText
        {
            get { return m_ToolTipText; }
            set
            {
                m_ToolTipText = value;
                foreach (TextBox part in Parts)
                {
                    tt_Tip.SetToolTip(part, value);
                }
            }
        }

        private void Part_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '.') || (e.KeyChar == ' '))
            {
                MoveNext((TextBox)sender);
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void Part_TextChanged(object sender, EventArgs e)
        {
            TextBox part = (TextBox)sender;
            int value;
            // Writing "255" raises TextChanged again; that pass sees three characters and moves a
            // focused field on, so typing 300 ends in the next field.
            if (int.TryParse(part.Text, out value) && (value > 255))
            {
                part.Text = "255";
            }
            else if ((part.Text.Length == 3) && part.Focused)
            {
                MoveNext(part);
            }
        }

        private void MoveNext(TextBox part)
        {
            // Parts order is field order; the last field, index 3, has no next one.
            int index = Array.IndexOf(Parts, part);
            if (index < 3)
            {
                Parts[index + 1].Focus();
                Parts[index + 1].SelectAll();
            }
        }
    }
}
