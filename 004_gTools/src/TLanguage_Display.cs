/*
 * Builds its controls in code: a title label, a bar with the character-set list and two buttons,
 * and a grid in which each row keeps the string element it shows in its Tag. SetFile maps the
 * given path onto the local language folder, and LoadFile parses that file into Doc and fills the
 * grid. Edits to the Text column or to the character set are written straight into that
 * XmlDocument and set FileChanged, so saving is one Doc.Save. Loading is held during a load, so
 * the events raised while filling do not count as edits. SetFile, the file commands, export,
 * download and Dispose all call SafetyCheck first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace gTools
{
    /// <summary>
    /// Language page: the strings (/NewDataSet/language/string: id, value, vendor) of the language
    /// file chosen in the tree (LocalLanguageFolder\Data\) for editing, with the language's
    /// character set (the codepage attribute of its language element). An edited string of the
    /// vendor (e) becomes the user's (u), so a download that replaces the file offers to keep it;
    /// kept words (k) stay kept. Library files are edited too: their strings are what the user
    /// translates. Changes are written on Save, when another file is chosen, before a file command
    /// or a download, and when the page is left. Download Language Files opens TLanguage_Download.
    /// </summary>
    public class TLanguage_Display : UserControl
    {
        private CConfigData ConfigData;
        /// <summary>
        /// Converts in both directions between the character-set names listed in cb_CharacterSet
        /// and codepage numbers.
        /// </summary>
        private TLanguage_Supported_Languages Languages = new TLanguage_Supported_Languages();
        private Label lb_File;
        private ComboBox cb_CharacterSet;
        private DataGridView dg_Strings;
        /// <summary>
        /// Doc is null whenever no file has loaded completely, and SaveFile then refuses to write.
        /// Language is the /NewDataSet/language element inside Doc; it holds the string elements
        /// and the codepage attribute.
        /// </summary>
        private XmlDocument Doc;
        private XmlElement Language;
        /// <summary>
        /// Full path under LocalLanguageFolder\Data\, whatever folder the caller's path named.
        /// </summary>
        private string FileName;
        /// <summary>
        /// Label text without any load error. LoadFile appends the error message to it.
        /// </summary>
        private string Title;
        private bool FileChanged;
        /// <summary>
        /// True while LoadFile writes into the grid and the list, so their change handlers ignore
        /// those writes.
        /// </summary>
        private bool Loading;

        public TLanguage_Display(CConfigData c)
        {
            ConfigData = c;
            lb_File = new Label() { Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0), Text = "Choose a language file in the tree." };
            FlowLayoutPanel bar = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 34, Padding = new Padding(6, 3, 0, 0) };
            cb_CharacterSet = new ComboBox() { Name = "cb_CharacterSet", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            foreach (TLanguage_Supported_Language language in Languages.Entries)
            {
                cb_CharacterSet.Items.Add(language.Name);
            }
            cb_CharacterSet.SelectedIndexChanged += new EventHandler(cb_CharacterSet_SelectedIndexChanged);
            Button bt_Save = new Button() { Name = "bt_Save", Text = "Save", Width = 90 };
            bt_Save.Click += delegate { SaveFile(); };
            Button bt_Download = new Button() { Name = "bt_Download", Text = "Download Language Files", Width = 170 };
            bt_Download.Click += new EventHandler(bt_Download_Click);
            bar.Controls.AddRange(new Control[] { new Label() { Text = "Character set:", AutoSize = true, Margin = new Padding(3, 7, 3, 0) }, cb_CharacterSet, bt_Save, bt_Download });
            dg_Strings = new DataGridView() { Name = "dg_Strings", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            dg_Strings.Columns.Add("id", "ID");
            dg_Strings.Columns.Add("value", "Text");
            dg_Strings.Columns.Add("vendor", "Vendor");
            // Only the Text column can be edited. CellValueChanged also acts on column 1 alone.
            dg_Strings.Columns[0].ReadOnly = true;
            dg_Strings.Columns[0].Width = 200;
            dg_Strings.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dg_Strings.Columns[2].ReadOnly = true;
            dg_Strings.Columns[2].Width = 60;
            dg_Strings.CellValueChanged += new DataGridViewCellEventHandler(dg_Strings_CellValueChanged);
            // Docked controls are laid out from the last one added. The label therefore sits at
            // the top with the bar below it, and the grid fills the rest.
            Controls.Add(dg_Strings);
            Controls.Add(bar);
            Controls.Add(lb_File);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Pending edits are written before the base class disposes the child controls,
                // grid included.
                SafetyCheck();
            }
            base.Dispose(disposing);
        }

        public void SafetyCheck()
        {
            // A text still being typed counts.
            dg_Strings.EndEdit();
            // EndEdit commits the open cell, which raises CellValueChanged and may set FileChanged
            // just before this test.
            if (FileChanged)
            {
                SaveFile();
            }
        }

        public bool SaveFile()
        {
            // Repeated here so that the Save button also commits a cell that is still being
            // edited.
            dg_Strings.EndEdit();
            // No file, or a load that failed, gives false without any message.
            if ((Doc == null) || (FileName == null))
            {
                return false;
            }
            try
            {
                // A downloaded library file is read-only.
                File.SetAttributes(FileName, FileAttributes.Normal);
                // The whole document is written back, including the elements and attributes the
                // grid does not show.
                Doc.Save(FileName);
                FileChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("The language file could not be saved (" + ex.Message + ").", "Language", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The tree gives the file below the language folder ("Data\Lang_x.xml"); a full path is
        /// taken by its name too.
        /// </summary>
        public void SetFile(string filename, bool editable)
        {
            SafetyCheck();
            // For example, "Data\Lang_x.xml" gives "Lang_x.xml". A name with no separator gives
            // LastIndexOfAny -1, and -1 + 1 = 0 keeps the whole string.
            string name = filename.Substring(filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            FileName = ConfigData.LocalLanguageFolder + "Data\\" + name;
            // editable only changes the title; the grid can be edited either way.
            Title = name + (editable ? "" : "  (library file)");
            // LoadFile drops Doc and FileChanged, which is why SafetyCheck above must already have
            // saved the previous file.
            LoadFile();
            Visible = true;
        }

        private void LoadFile()
        {
            Loading = true;
            // Everything is reset first. A failed load then leaves an empty grid and a null Doc,
            // which SaveFile will not write.
            Doc = null;
            Language = null;
            FileChanged = false;
            dg_Strings.Rows.Clear();
            cb_CharacterSet.SelectedIndex = -1;
            try
            {
                if (!File.Exists(FileName))
                {
                    // A missing file goes into the catch below, and its message is added to the
                    // title.
                    throw new FileNotFoundException("not on this computer: Download Language Files fetches it");
                }
                XmlDocument doc = new XmlDocument();
                // DTDs are ignored and no resolver is set, so reading pulls in no outside
                // entities.
                XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(FileName, settings))
                {
                    doc.Load(reader);
                }
                // A well-formed XML file without this element is reported as not a language file.
                Language = doc.SelectSingleNode("/NewDataSet/language") as XmlElement;
                if (Language == null)
                {
                    throw new XmlException("not a language file");
                }
                foreach (XmlElement s in Language.SelectNodes("string"))
                {
                    int row = dg_Strings.Rows.Add(s.GetAttribute("id"), s.GetAttribute("value"), s.GetAttribute("vendor"));
                    // The Tag ties the row to its element, so an edited cell is written back
                    // without any search.
                    dg_Strings.Rows[row].Tag = s;
                }
                int codePage;
                // A missing or non-numeric codepage leaves codePage at 0. Loading is still true,
                // so setting SelectedItem here does not mark the file changed.
                int.TryParse(Language.GetAttribute("codepage"), out codePage);
                cb_CharacterSet.SelectedItem = Languages.GetLangString(codePage);
                // Doc is set only after the whole parse has succeeded, so a partly read file is
                // never saved.
                Doc = doc;
                lb_File.Text = Title;
            }
            catch (Exception ex)
            {
                lb_File.Text = Title + ": " + ex.Message;
            }
            // Loading is cleared after the catch, so it is reset on success and on failure alike.
            Loading = false;
        }

        private void dg_Strings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips changes made by LoadFile, header cells and other columns. Setting Vendor to u
            // below raises this event again for column 2, and that call returns here.
            if (Loading || (e.RowIndex < 0) || (e.ColumnIndex != 1))
            {
                return;
            }
            DataGridViewRow row = dg_Strings.Rows[e.RowIndex];
            XmlElement s = (XmlElement)row.Tag;
            // Convert.ToString turns a cleared cell (null) into "", so the attribute is kept
            // rather than removed.
            s.SetAttribute("value", Convert.ToString(row.Cells[1].Value));
            // Vendor e becomes u, and so does a missing vendor attribute. Vendors u and k stay as
            // they are.
            if ((s.GetAttribute("vendor") != "u") && (s.GetAttribute("vendor") != "k"))
            {
                s.SetAttribute("vendor", "u");
                // The Vendor cell is updated as well, so the grid matches the element.
                row.Cells[2].Value = "u";
            }
            FileChanged = true;
        }

        private void cb_CharacterSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after a reset, and Language is null when no file is loaded;
            // both cases are skipped.
            if (!Loading && (Language != null) && (cb_CharacterSet.SelectedItem != null))
            {
                // The chosen name is turned back into a codepage number and stored as text.
                Language.SetAttribute("codepage", Languages.GetLangID((string)cb_CharacterSet.SelectedItem).ToString());
                FileChanged = true;
            }
        }

        /// <summary>
        /// Edits are saved first, so the download's merge sees the user's words; the tree and the
        /// file shown are read again afterwards.
        /// </summary>
        private void bt_Download_Click(object sender, EventArgs e)
        {
            SafetyCheck();
            using (TLanguage_Download download = new TLanguage_Download(ConfigData, LibraryType.Language, ConfigData.LanguageLibrary.Folder))
            {
                download.ShowDialog(this);
            }
            // The download may have added or replaced files, so the library is loaded again and
            // the tree's images refreshed.
            ConfigData.LanguageLibrary.Load();
            ConfigData.tc_Tree.SetBitmaps();
            if (FileName != null)
            {
                // The file is read again from disk. Edits were saved by the SafetyCheck above, so
                // none are lost.
                LoadFile();
            }
        }

        /// <summary>
        /// Export writes the chosen user file (the tree offers only those) where the user says.
        /// </summary>
        public void ExportCommand(string activePath, bool sortMode)
        {
            // Null for a folder node or any path not ending in .xml.
            string source = DataFile(activePath);
            if (source == null)
            {
                MessageBox.Show("Please select a file to export", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            SafetyCheck();
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = ConfigData.LocalDataTransferFolder;
            // Only the file's name is offered as the suggestion, e.g. Lang_x.xml.
            dialog.FileName = Path.GetFileName(source.Replace('\\', '/'));
            dialog.DefaultExt = "XML";
            dialog.Filter = "Transfer Files (*.XML)|*.XML";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The file on disk is what gets copied, so the SafetyCheck above is what puts
                // unsaved edits into the export. An existing target is overwritten.
                File.Copy(source, dialog.FileName, true);
            }
        }

        public void ImportCompressedCommand(string activePath, bool sortMode)
        {
            // Handed straight to the library; the file shown is neither saved nor loaded again
            // here.
            ConfigData.LanguageLibrary.ImportCompressedCommand(activePath, sortMode);
        }

        public void SetFileCommand(FileCommand command, string activePath, string fromFile, string toFile, bool sortMode)
        {
            // Any exception from these steps, an invalid import included, is shown in one message
            // box, and the command stops there.
            try
            {
                SafetyCheck();
                switch (command)
                {
                    case FileCommand.Create:
                    case FileCommand.Copy:
                        // Create and Copy both start from a copy: of the file the tree names, or
                        // of the file shown when the tree points at a folder.
                        SetFileCopy(DataFile(activePath) ?? FileName);
                        break;
                    case FileCommand.Delete:
                        ConfigData.LanguageLibrary.DeleteFileLanguage(activePath);
                        // If the file deleted was the one shown, the page is cleared so that no
                        // later save writes it back.
                        if ((FileName != null) && !File.Exists(FileName))
                        {
                            FileName = null;
                            Doc = null;
                            Language = null;
                            dg_Strings.Rows.Clear();
                            cb_CharacterSet.SelectedIndex = -1;
                            lb_File.Text = "";
                        }
                        break;
                    case FileCommand.ImportLanguage:
                        // The file is checked before anything is written; a failed check goes into
                        // the catch below.
                        if (!ConfigData.LanguageLibrary.LanguageFile_Valid(fromFile))
                        {
                            throw new XmlException("This is not a language file.");
                        }
                        ConfigData.MakeSureFoldersExist(toFile);
                        File.Copy(fromFile, toFile, true);
                        // File.Copy keeps the source's attributes, so a read-only library file is
                        // made writable again here.
                        File.SetAttributes(toFile, FileAttributes.Normal);
                        ConfigData.LanguageLibrary.AddNewfileLanguage(toFile);
                        // The imported file is shown right away as a user file.
                        SetFile(toFile, true);
                        break;
                    case FileCommand.Rename:
                        ConfigData.LanguageLibrary.RenameFileLanguage(fromFile, toFile);
                        if (String.Equals(FileName, fromFile, StringComparison.OrdinalIgnoreCase))
                        {
                            // Under its new name the file is no catalog file.
                            SetFile(toFile, true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Language", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A new language starts as a copy of the file chosen (or shown), under the name given in
        /// TLanguage_CopyLaguageFileDlg; it is a user file.
        /// </summary>
        private void SetFileCopy(string source)
        {
            if ((source == null) || !File.Exists(source))
            {
                MessageBox.Show("Please select the language file to start from.", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            TLanguage_CopyLaguageFileDlg dialog = new TLanguage_CopyLaguageFileDlg(ConfigData.LocalLanguageFolder);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // An existing file of that name is overwritten, and the copy is made writable in the
            // same way as an import.
            File.Copy(source, dialog.Filename, true);
            File.SetAttributes(dialog.Filename, FileAttributes.Normal);
            ConfigData.LanguageLibrary.AddNewfileLanguage(dialog.Filename);
            // The new file is shown as editable.
            SetFile(dialog.Filename, true);
        }

        /// <summary>
        /// The language file a tree path ("Language Library\Data\Lang_x.xml") names, or null for a
        /// folder.
        /// </summary>
        private string DataFile(string activePath)
        {
            // The extension test ignores case, so ".XML" passes as well.
            if ((activePath == null) || !activePath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // "Language Library\Data\Lang_x.xml" keeps "Lang_x.xml" after its last backslash and
            // gives LocalLanguageFolder + "Data\Lang_x.xml".
            return ConfigData.LocalLanguageFolder + "Data\\" + activePath.Substring(activePath.LastIndexOf('\\') + 1);
        }
    }
}
