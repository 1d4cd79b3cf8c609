using System;
using System.IO;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// IR library page, the IR twin of HSR_Display: the codes of the .HIR file selected in the tree
    /// with add, rename and delete, the universal function, the two waveforms (part A and the
    /// toggle part B), the repeat count and preamble with copy to all codes, and the tree's file
    /// commands. Only user files are editable. Changes are written when another file is chosen, on
    /// SafetyCheck and before a file command. A code of a user file can be captured with the IRL2
    /// learner, and each waveform sent to it with Transmit IR (both on ConfigData.ComPort).
    /// </summary>
    public partial class HIR_Display : UserControl
    {
        #region Variables

        private CUniversalCommands UniversalCommands;
        private CConfigData ConfigData;
        private CIRDevice IRDevice = new CIRDevice();
        private string FileName = null;
        private bool FileChanged = false;
        private bool Editible = false;
        // Held while a code is shown, so the controls' change events do not mark the file changed.
        private bool ProcessingCommand = false;
        bool LastVisibleState = true;
        // Capturing from Capture until the capture ends, Cancelling after Cancel; the code replaced.
        private DisplayModes Mode = DisplayModes.Normal;
        private CIRCode CaptureCode = null;

        #endregion

        #region Constructor

        public HIR_Display(CUniversalCommands u, CConfigData c)
        {
            UniversalCommands = u;
            ConfigData = c;

            InitializeComponent();

            UniversalCommands.SetupUniversalCommands(cb_UniversalCommands);
            uc_WaveForm0.SetupControls(2, ConfigData);
            uc_WaveForm1.SetupControls(2, ConfigData);
            uc_WaveForm0.SetComPort(ConfigData.ComPort);
            uc_WaveForm1.SetComPort(ConfigData.ComPort);
            // Once only: each call adds another handler to the port.
            uc_IRCapture.SetPointers(ConfigData);
            SetEditState();
        }

        #endregion

        #region File Handling

        public bool SetFile(string filename, bool edit)
        {
            // A missing file hides the panel and returns false; the loaded codes stay.
            if (!File.Exists(filename))
            {
                this.Visible = false;
                return false;
            }

            // The file being left is saved before Read replaces the codes.
            SaveFile();

            IRDevice.Read(filename);
            FileName = filename;
            Editible = edit;
            SetEditState();
            DisplaySelectedFile();

            return true;
        }

        public void SafetyCheck()
        {
            if (FileChanged)
            {
                SaveFile();
            }
        }

        public void CloseRequest()
        {
            if (Mode == DisplayModes.Capturing)
            {
                Mode = DisplayModes.Cancelling;
                uc_IRCapture.Close();
            }
            SafetyCheck();
        }

        public bool SaveFile()
        {
            // Writes only when something has changed.
            if (FileChanged && (FileName != null))
            {
                IRDevice.Write(FileName);
                FileChanged = false;
            }

            return true;
        }

        private void SetEditState()
        {
            bt_AddCommand.Enabled = Editible;
            bt_RenameCommand.Enabled = Editible;
            bt_DeleteCommand.Enabled = Editible;
            cb_UniversalCommands.Enabled = Editible;
            nud_Repeat.Enabled = Editible;
            bt_CopyRepeat.Enabled = Editible;
            bt_CopyPreamble.Enabled = Editible;
            bt_Capture.Enabled = (Mode == DisplayModes.Capturing) || (Editible && (Mode == DisplayModes.Normal));
            uc_WaveForm0.SetControlState(Editible);
            uc_WaveForm1.SetControlState(Editible);
        }

        private void DisplaySelectedFile()
        {
            tc_Commands.Nodes.Clear();

            foreach (CIRCode code in IRDevice.Codes)
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(code.Name);
                node.Tag = code;

                tc_Commands.Nodes.Add(node);
            }

            if (tc_Commands.Nodes.Count > 0)
            {
                // Selecting raises AfterSelect, which shows the code.
                tc_Commands.Nodes[0].Select();
            }
            else
            {
                DisplaySelectedCommand();
            }

            this.Visible = true;
        }

        private CIRCode SelectedCode
        {
            get
            {
                CIRCode code = (tc_Commands.SelectedNode != null) ? tc_Commands.SelectedNode.Tag as CIRCode : null;
                // A cleared tree can still report its old selection.
                return IRDevice.Codes.Contains(code) ? code : null;
            }
        }

        private void DisplaySelectedCommand()
        {
            ProcessingCommand = true;

            CIRCode code = SelectedCode;
            titleBar3.Text = "Selected IR Code:  " + ((code != null) ? code.Name : "");
            cb_UniversalCommands.SelectedIndex = (code != null) ? cb_UniversalCommands.Items.IndexOf(UniversalCommands.GetCommand(code.Function)) : -1;
            nud_Repeat.Value = (code != null) ? Math.Min(code.WaveForm0.TransmitRepeatCount, (int)nud_Repeat.Maximum) : 0;
            uc_WaveForm0.SetWaveForm1((code != null) ? code.WaveForm0 : null, true);
            uc_WaveForm1.SetWaveForm1((code != null) ? code.WaveForm1 : null, false);
            lb_Preamble.Text = (code != null) ? code.WaveForm0.NRepeat.ToString() : "";
            // A learner notice of the last capture is cleared once another code is shown.
            if (Mode == DisplayModes.Normal)
            {
                uc_IRCapture.Visible = false;
            }

            ProcessingCommand = false;
        }

        #endregion

        #region File Command Handling

        public void SetFileCommand(FileCommand command, string activePath, string fromFile, string toFile, bool sortMode)
        {
            // The upper-cased copy is used only for the extension test. A null path leaves "", so
            // Copy does nothing.
            string file = (activePath != null) ? activePath.ToUpper() : "";

            switch (command)
            {
                case FileCommand.Copy:
                    if (file.EndsWith(".HIR"))
                    {
                        SetFileNew(activePath, false);
                    }
                    break;

                case FileCommand.Create:
                    // The path is padded to root\brand\category\file, as HSR_Display does, so the
                    // dialog can take the extension from it.
                    int parts = (activePath != null) ? activePath.Split('\\').Length : 0;
                    if (parts < 2)
                    {
                        activePath = "IR Library\\BRIVELOR\\Amplifier\\NewFile.HIR";
                    }
                    else if (parts == 2)
                    {
                        activePath += "\\Amplifier\\NewFile.HIR";
                    }
                    else if (parts == 3)
                    {
                        activePath += "\\NewFile.HIR";
                    }
                    SetFileNew(activePath, true);
                    break;

                case FileCommand.Delete:
                    SetFileDelete(activePath);
                    break;

                case FileCommand.ImportIR:
                    SetFileImport(fromFile, toFile);
                    break;

                case FileCommand.Rename:
                    SetFileRename(fromFile, toFile);
                    break;
            }
        }

        private void SetFileDelete(string activePath)
        {
            SafetyCheck();
            ConfigData.IRLibrary.DeleteFile(activePath);

            // The page forgets a file it showed that is now gone, so nothing writes it back.
            if ((FileName != null) && !File.Exists(FileName))
            {
                FileName = null;
                IRDevice = new CIRDevice();
                this.Visible = false;
            }
        }

        private void SetFileImport(string fromFile, string toFile)
        {
            ConfigData.MakeSureFoldersExist(toFile);
            if (File.Exists(fromFile))
            {
                try
                {
                    SafetyCheck();
                    // A separate device converts an .IRF and writes the copy; the new file is then
                    // shown, as the tree selects it.
                    CIRDevice device = new CIRDevice();

                    device.Read(fromFile, true);
                    device.Write(toFile);

                    ConfigData.IRLibrary.AddNewfile(toFile);
                    SetFile(toFile, true);
                }
                catch
                {
                    MessageBox.Show("Unable to copy file.", "Copy error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void SetFileRename(string fromFile, string toFile)
        {
            ConfigData.MakeSureFoldersExist(toFile);
            if (File.Exists(fromFile))
            {
                try
                {
                    SafetyCheck();
                    ConfigData.IRLibrary.RenameFile(fromFile, toFile);
                    if (String.Equals(FileName, fromFile, StringComparison.OrdinalIgnoreCase))
                    {
                        FileName = toFile;
                    }
                }
                catch
                {
                    MessageBox.Show("Unable to rename file.", "Rename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Copy writes the loaded codes under the name chosen in the new-file dialog; Create writes
        /// the chosen template: a file LocalIRFolder\BRIVELOR\_Templates\name.HIR, else the
        /// built-in template of that name (CIRDevice.LoadTemplate), else no codes.
        /// </summary>
        private void SetFileNew(string activePath, bool create)
        {
            CHIR_NewFileName dialog = new CHIR_NewFileName(ConfigData, activePath, DisplayType.IR);
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            ConfigData.MakeSureFoldersExist(dialog.Filename);
            // Pending edits are saved first, so a copy includes them.
            SafetyCheck();

            CIRDevice device = IRDevice;
            if (create)
            {
                device = new CIRDevice();
                string templateFileName = ConfigData.LocalIRFolder + "BRIVELOR\\_Templates\\" + dialog.Template + ".HIR";
                if (File.Exists(templateFileName))
                {
                    device.Read(templateFileName);
                }
                else
                {
                    device.LoadTemplate(dialog.Template, UniversalCommands);
                }
            }

            device.Write(dialog.Filename);
            ConfigData.IRLibrary.AddNewfile(dialog.Filename);
            SetFile(dialog.Filename, true);
        }

        #endregion

        #region Events

        private void tc_Commands_AfterSelect(Crownwood.DotNetMagic.Controls.TreeControl tc, Crownwood.DotNetMagic.Controls.NodeEventArgs e)
        {
            DisplaySelectedCommand();
        }

        private void bt_AddCommand_Click(object sender, EventArgs e)
        {
            CIRCode code = IRDevice.AddCommand();
            if (code != null)
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(code.Name);
                node.Tag = code;
                tc_Commands.Nodes.Add(node);
                node.Select();
                FileChanged = true;
            }
        }

        private void bt_RenameCommand_Click(object sender, EventArgs e)
        {
            if (SelectedCode == null)
            {
                MessageBox.Show("Please select a command.", "selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (IRDevice.RenameCommand(SelectedCode))
            {
                tc_Commands.SelectedNode.Text = SelectedCode.Name;
                titleBar3.Text = "Selected IR Code:  " + SelectedCode.Name;
                FileChanged = true;
            }
        }

        private void bt_DeleteCommand_Click(object sender, EventArgs e)
        {
            if (SelectedCode == null)
            {
                MessageBox.Show("Please select a command.", "selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (IRDevice.DeleteCommand(SelectedCode))
            {
                // The dialog has removed the code from Codes; the list is rebuilt from them.
                DisplaySelectedFile();
                FileChanged = true;
            }
        }

        private void cb_UniversalCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ProcessingCommand && (SelectedCode != null))
            {
                SelectedCode.Function = UniversalCommands.GetCommand(cb_UniversalCommands.Text);
                FileChanged = true;
            }
        }

        private void nud_Repeat_ValueChanged(object sender, EventArgs e)
        {
            if (!ProcessingCommand && (SelectedCode != null))
            {
                SelectedCode.WaveForm0.TransmitRepeatCount = (int)nud_Repeat.Value;
                SelectedCode.WaveForm1.TransmitRepeatCount = (int)nud_Repeat.Value;
                FileChanged = true;
            }
        }

        private void bt_CopyRepeat_Click(object sender, EventArgs e)
        {
            IRDevice.CopyRepeat((int)nud_Repeat.Value);
            FileChanged = true;
        }

        private void bt_CopyPreamble_Click(object sender, EventArgs e)
        {
            if (SelectedCode != null)
            {
                IRDevice.CopyPreamble(SelectedCode.WaveForm0.NRepeat);
                FileChanged = true;
                DisplaySelectedCommand();
            }
        }

        /// <summary>
        /// A waveform's CCF code or preamble was changed; the code is shown again for its new
        /// total time and preamble.
        /// </summary>
        private void WaveForm_FileChange()
        {
            FileChanged = true;
            DisplaySelectedCommand();
        }

        /// <summary>
        /// Capture starts the learner search and capture for the selected code; while it runs the
        /// button cancels it.
        /// </summary>
        private void bt_Capture_Click(object sender, EventArgs e)
        {
            if (Mode == DisplayModes.Capturing)
            {
                Mode = DisplayModes.Cancelling;
                SetEditState();
                uc_IRCapture.Close();
                return;
            }
            if (SelectedCode == null)
            {
                MessageBox.Show("Please select a command.", "selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Mode = DisplayModes.Capturing;
            CaptureCode = SelectedCode;
            bt_Capture.Text = "Cancel Capture";
            uc_IRCapture.Visible = true;
            uc_IRCapture.StartCature();
        }

        /// <summary>
        /// A code was captured (raised on the capture's worker thread): it replaces the waveforms of
        /// the code the capture was started for, if that code is still shown; a single capture has
        /// no toggle part B.
        /// </summary>
        private void IRCapture_Pending(TIRCommand_Captured command)
        {
            if (Mode != DisplayModes.Capturing)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new IRCapture_Pending_Delegate(IRCapture_Pending), command);
                return;
            }
            if (IRDevice.Codes.Contains(CaptureCode))
            {
                CaptureCode.WaveForm0.ExtractIRCommand(command);
                CaptureCode.WaveForm1.CCF = "";
                FileChanged = true;
                uc_IRCapture.Visible = false;
                DisplaySelectedCommand();
            }
        }

        /// <summary>
        /// The capture has ended; a learner not found or timed out stays shown on the capture panel
        /// until another code is shown.
        /// </summary>
        private void IRCapture_Terminated()
        {
            if (Mode == DisplayModes.Cancelling)
            {
                uc_IRCapture.Visible = false;
            }
            Mode = DisplayModes.Normal;
            CaptureCode = null;
            bt_Capture.Text = "Capture IR Code";
            SetEditState();
        }

        #endregion

        #region Display Settings

        public void HideDisplay()
        {
            // The current visibility is remembered, so UnhideDisplay restores it.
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
