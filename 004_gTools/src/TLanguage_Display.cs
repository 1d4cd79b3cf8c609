using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Language page: shows the language file selected in the tree (LocalLanguageFolder\Data\,
    /// read-only) and runs the tree's file commands that need no editor. Editing translations is
    /// not available in this version.
    /// </summary>
    public class TLanguage_Display : UserControl
    {
        private CConfigData ConfigData;
        private Label lb_File;
        private TextBox tb_Content;

        public TLanguage_Display(CConfigData c)
        {
            ConfigData = c;
            tb_Content = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            lb_File = new Label() { Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) };
            Controls.Add(tb_Content);
            Controls.Add(lb_File);
        }

        /// <summary>
        /// Nothing is edited here, so there is nothing to save.
        /// </summary>
        public void SafetyCheck()
        {
        }

        public void SetFile(string filename, bool editable)
        {
            string name = filename.Substring(filename.LastIndexOf('\\') + 1);
            string path = File.Exists(filename) ? filename : ConfigData.LocalLanguageFolder + "Data\\" + name;
            lb_File.Text = name;
            try
            {
                tb_Content.Text = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                tb_Content.Text = "This language file could not be read (" + ex.Message + ").";
            }
            Visible = true;
        }

        public void ExportCommand(string activePath, bool sortMode)
        {
            ConfigData.LanguageLibrary.ExportCommand(activePath, sortMode, DisplayType.Language);
        }

        public void ImportCompressedCommand(string activePath, bool sortMode)
        {
            ConfigData.LanguageLibrary.ImportCompressedCommand(activePath, sortMode);
        }

        public void SetFileCommand(FileCommand command, string activePath, string fromFile, string toFile, bool sortMode)
        {
            try
            {
                switch (command)
                {
                    case FileCommand.Delete:
                        ConfigData.LanguageLibrary.DeleteFileLanguage(activePath);
                        break;
                    case FileCommand.ImportLanguage:
                        ConfigData.MakeSureFoldersExist(toFile);
                        File.Copy(fromFile, toFile, true);
                        ConfigData.LanguageLibrary.AddNewfileLanguage(toFile);
                        break;
                    case FileCommand.Rename:
                        ConfigData.LanguageLibrary.RenameFileLanguage(fromFile, toFile);
                        break;
                    default:
                        MessageBox.Show("Copying and creating language files is not available in this version of g!Tools.", "Language", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Language", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
