/*
 * Lets the user move an IR or Serial library file that sits outside a brand-and-category folder
 * into Brand\Category under the library folder. The constructor splits the given path, derives
 * RemoveFile from it and fills the brand and category choices. bt_Move_Click checks the choice and
 * moves the file on disk, and only then sets AddFile and Moved and closes with OK. Leave closes
 * with Cancel, leaving Moved false and AddFile empty.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// An IR or Serial file lies above the category level ("Root\file" or "Root\Brand\file").
    /// Move asks for brand and category and moves the file on disk; RemoveFile ("file" or
    /// "Brand\file") and AddFile ("brand\category\file") are then relative to the library folder.
    /// </summary>
    public class CFileLocationCorrection : Form
    {
        private CConfigData ConfigData;
        private DisplayType Type;
        private string File_Name;
        private ComboBox cb_Brand;
        private ComboBox cb_Category;

        /// <summary>
        /// The caller reads these results after the dialog closes; they change only after a
        /// successful move.
        /// </summary>
        public bool Moved = false;
        public string RemoveFile = "";
        public string AddFile = "";

        public CFileLocationCorrection(CConfigData c, string tagLine, DisplayType type)
        {
            ConfigData = c;
            Type = type;
            string[] tokens = tagLine.Split('\\');
            // The last segment is the file name, and a brand is taken only when there are at least
            // three segments: "Root\Brand\a.HIR" gives brand "Brand", while "Root\a.HIR" or a bare
            // "a.HIR" gives none. The first segment is never used.
            File_Name = tokens[tokens.Length - 1];
            string brand = (tokens.Length > 2) ? tokens[tokens.Length - 2] : "";
            // This path is relative to the library folder, e.g. "Brand\a.HIR" or "a.HIR", and
            // bt_Move_Click moves the file from it.
            RemoveFile = (brand.Length > 0) ? brand + "\\" + File_Name : File_Name;
            Label label = new Label();
            label.Text = "\"" + tagLine + "\" is not inside a brand and category folder.\nChoose where to move it:";
            label.SetBounds(12, 9, 376, 32);
            cb_Brand = AddCombo("Brand", 48);
            // Serial lists the serial library's brands; every other type lists the IR library's.
            foreach (string name in ((type == DisplayType.Serial) ? (CBaseLibrary)c.SerialLibrary : c.IRLibrary).GetBrands())
            {
                cb_Brand.Items.Add(name);
            }
            cb_Brand.Text = brand;
            cb_Category = AddCombo("Category", 78);
            try
            {
                // A missing or unreadable Categories.dat leaves the category list empty, but a
                // category can still be typed.
                cb_Category.Items.AddRange(File.ReadAllLines(c.LocalgToolsFolder + "Categories.dat"));
            }
            catch
            {
            }
            // Move sets no DialogResult of its own, so a click that fails the check or the move
            // leaves the dialog open.
            Button bt_Move = new Button();
            bt_Move.Text = "Move";
            bt_Move.SetBounds(208, 114, 85, 25);
            bt_Move.Click += new EventHandler(bt_Move_Click);
            Button bt_Leave = new Button();
            bt_Leave.Text = "Leave";
            bt_Leave.DialogResult = DialogResult.Cancel;
            bt_Leave.SetBounds(303, 114, 85, 25);
            this.Controls.AddRange(new Control[] { label, bt_Move, bt_Leave });
            this.CancelButton = bt_Leave;
            this.ClientSize = new Size(400, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "File Location";
        }

        private ComboBox AddCombo(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, top + 3, 80, 20);
            ComboBox box = new ComboBox();
            box.SetBounds(100, top, 288, 21);
            this.Controls.AddRange(new Control[] { label, box });
            return box;
        }

        private void bt_Move_Click(object sender, EventArgs e)
        {
            string brand = cb_Brand.Text.Trim();
            string category = cb_Category.Text.Trim();
            char[] invalid = "\\/:*?\"<>|".ToCharArray();
            // A name that is empty or holds any of these characters is refused, since each part
            // must be a single folder name.
            if ((brand.Length == 0) || (category.Length == 0) || (brand.IndexOfAny(invalid) >= 0) || (category.IndexOfAny(invalid) >= 0))
            {
                MessageBox.Show("Please enter a brand and a category.", "File Location", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Paths are joined by plain concatenation, so the library folder must end in a
            // backslash. For example, brand "Sony" and category "TV" give folder +
            // "Sony\TV\a.HIR".
            string folder = (Type == DisplayType.Serial) ? ConfigData.LocalSerialFolder : ConfigData.LocalIRFolder;
            string add = brand + "\\" + category + "\\" + File_Name;
            try
            {
                // An existing target stops the move before anything on disk changes.
                if (File.Exists(folder + add))
                {
                    MessageBox.Show("A file of this name is already in that category.", "File Location", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // This creates the brand and category folders where needed; existing ones are
                // kept.
                Directory.CreateDirectory(folder + brand + "\\" + category);
                File.Move(folder + RemoveFile, folder + add);
            }
            catch (Exception ex)
            {
                // On any failure the dialog stays open, with AddFile and Moved unchanged.
                MessageBox.Show("The file could not be moved: " + ex.Message, "File Location", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            AddFile = add;
            Moved = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
