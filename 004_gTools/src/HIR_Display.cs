using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// IR library page, the IR twin of HSR_Display: lists the codes of the .HIR file selected in
    /// the tree and runs the tree's file commands. Editing, learning and testing codes are not
    /// available in this version, so nothing here is ever unsaved.
    /// </summary>
    public class HIR_Display : UserControl
    {
        private CUniversalCommands UniversalCommands;
        private CConfigData ConfigData;
        private CIRDevice IRDevice = new CIRDevice();
        private bool LastVisibleState = true;
        private Label lb_File;
        private ListView lv_Codes;

        public HIR_Display(CUniversalCommands u, CConfigData c)
        {
            UniversalCommands = u;
            ConfigData = c;
            lv_Codes = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            lv_Codes.Columns.Add("Command", 250);
            lv_Codes.Columns.Add("Function", 250);
            lb_File = new Label() { Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) };
            Controls.Add(lv_Codes);
            Controls.Add(lb_File);
        }

        #region File Handling

        /// <summary>
        /// A missing file hides the panel and returns false, as in HSR_Display.
        /// </summary>
        public bool SetFile(string filename, bool edit)
        {
            if (!File.Exists(filename))
            {
                this.Visible = false;
                return false;
            }
            IRDevice.Read(filename);
            lb_File.Text = filename.Substring(filename.LastIndexOf('\\') + 1) + "   (editing not available in this version)";
            DisplaySelectedFile();
            return true;
        }

        private void DisplaySelectedFile()
        {
            lv_Codes.Items.Clear();
            foreach (CIRCode code in IRDevice.Codes)
            {
                lv_Codes.Items.Add(new ListViewItem(new string[] { code.Name, UniversalCommands.GetCommand((int)code.Function) }));
            }
            this.Visible = true;
        }

        public void SafetyCheck()
        {
        }

        public void CloseRequest()
        {
            SafetyCheck();
        }

        #endregion

        #region File Command Handling

        public void SetFileCommand(FileCommand command, string activePath, string fromFile, string toFile, bool sortMode)
        {
            string file = activePath != null ? activePath.ToUpper() : "";
            switch (command)
            {
                case FileCommand.Copy:
                    if (file.EndsWith(".HIR"))
                        SetFileNew(activePath, false);
                    break;
                case FileCommand.Create:
                    // The path is padded to root\brand\category\file, as HSR_Display does, so the
                    // dialog can take the extension from it.
                    int parts = activePath != null ? activePath.Split('\\').Length : 0;
                    if (parts < 2)
                        activePath = "IR Library\\BRIVELOR\\Amplifier\\NewFile.HIR";
                    else if (parts == 2)
                        activePath += "\\Amplifier\\NewFile.HIR";
                    else if (parts == 3)
                        activePath += "\\NewFile.HIR";
                    SetFileNew(activePath, true);
                    break;
                case FileCommand.Delete:
                    ConfigData.IRLibrary.DeleteFile(activePath);
                    break;
                case FileCommand.ImportIR:
                case FileCommand.Rename:
                    ConfigData.MakeSureFoldersExist(toFile);
                    if (!File.Exists(fromFile))
                        break;
                    try
                    {
                        if (command == FileCommand.Rename)
                        {
                            ConfigData.IRLibrary.RenameFile(fromFile, toFile);
                            break;
                        }
                        CIRDevice device = new CIRDevice();
                        device.Read(fromFile, true);
                        device.Write(toFile);
                        ConfigData.IRLibrary.AddNewfile(toFile);
                    }
                    catch
                    {
                        MessageBox.Show("Unable to " + (command == FileCommand.Rename ? "rename" : "copy") + " file.", "File error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the loaded codes (Copy) or a template's codes (Create) under the name chosen in
        /// the new-file dialog. Templates are LocalIRFolder\BRIVELOR\_Templates\*.HIR.
        /// </summary>
        private void SetFileNew(string activePath, bool create)
        {
            CHIR_NewFileName dialog = new CHIR_NewFileName(ConfigData, activePath, DisplayType.IR);
            if (DialogResult.OK != dialog.ShowDialog())
                return;
            ConfigData.MakeSureFoldersExist(dialog.Filename);
            if (create)
            {
                IRDevice = new CIRDevice();
                string templateFileName = ConfigData.LocalIRFolder + "BRIVELOR\\_Templates\\" + dialog.Template + ".HIR";
                if (File.Exists(templateFileName))
                    IRDevice.Read(templateFileName);
            }
            IRDevice.Write(dialog.Filename);
            ConfigData.IRLibrary.AddNewfile(dialog.Filename);
            lb_File.Text = dialog.Filename.Substring(dialog.Filename.LastIndexOf('\\') + 1);
            DisplaySelectedFile();
        }

        #endregion

        #region Display Settings

        public void HideDisplay()
        {
            LastVisibleState = this.Visible;
            this.Visible = false;
        }

        public void UnhideDisplay()
        {
            this.Visible = LastVisibleState;
        }

        #endregion
    }
}
