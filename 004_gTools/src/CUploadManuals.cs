/*
 * Builds eight labelled text boxes that the caller fills and reads through properties, each mapped
 * to one entry of Fields. Post parses the product ID out of the Product text and hands every field
 * to ConfigData.PostFile_Manual. The dialog closes with OK only when that returns true and
 * otherwise stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Shows the details of a manual about to be posted, for checking and editing. Post writes the
    /// manual's docdata row for the product ("Name <ID>") and closes with OK.
    /// </summary>
    public class CUploadManuals : Form
    {
        private static readonly string[] Names = { "Product", "File type", "Document type", "File name", "Title", "Version", "Date", "Folder" };
        /// <summary>
        /// Fields[i] is the box for Names[i], and the properties below depend on this order.
        /// </summary>
        private TextBox[] Fields = new TextBox[Names.Length];
        private CConfigData ConfigData;

        public CUploadManuals(CConfigData c)
        {
            ConfigData = c;
            for (int i = 0; i < Names.Length; i++)
            {
                Label label = new Label();
                label.Text = Names[i];
                // Rows are 28 pixels apart, with each label 3 pixels lower than its box so the
                // texts line up.
                label.SetBounds(12, 15 + i * 28, 100, 20);
                Fields[i] = new TextBox();
                Fields[i].SetBounds(120, 12 + i * 28, 348, 20);
                this.Controls.AddRange(new Control[] { label, Fields[i] });
            }
            Button bt_OK = new Button();
            bt_OK.Text = "Post";
            bt_OK.Click += new EventHandler(bt_OK_Click);
            bt_OK.SetBounds(302, 240, 80, 25);
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(388, 240, 80, 25);
            this.Controls.AddRange(new Control[] { bt_OK, bt_Cancel });
            this.AcceptButton = bt_OK;
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(480, 276);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Post Manual";
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            int product;
            // The ID is read from after the last '<', with the closing '>' trimmed, so Amp <12>
            // gives 12. Without a '<' the whole text is parsed: 12 alone works, but a bare name,
            // zero or a negative number brings up the request to choose a product.
            if (!int.TryParse(Product.Substring(Product.LastIndexOf('<') + 1).TrimEnd('>'), out product) || product <= 0)
            {
                MessageBox.Show("Please choose the product in the tree.", "Post Manual", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (ConfigData.PostFile_Manual(product, DocType, FileType, Filename, FilePath, FileTitle, FileVersion, FileDate))
            {
                // A false return from PostFile_Manual keeps the dialog open for another try.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Each property reads and writes one box directly, so values set before ShowDialog appear
        /// when the form opens.
        /// </summary>
        public string Product { get { return Fields[0].Text; } set { Fields[0].Text = value; } }
        public string FileType { get { return Fields[1].Text; } set { Fields[1].Text = value; } }
        public string DocType { get { return Fields[2].Text; } set { Fields[2].Text = value; } }
        public string Filename { get { return Fields[3].Text; } set { Fields[3].Text = value; } }
        public string FileTitle { get { return Fields[4].Text; } set { Fields[4].Text = value; } }
        public string FileVersion { get { return Fields[5].Text; } set { Fields[5].Text = value; } }
        public string FileDate { get { return Fields[6].Text; } set { Fields[6].Text = value; } }
        public string FilePath { get { return Fields[7].Text; } set { Fields[7].Text = value; } }
    }
}
