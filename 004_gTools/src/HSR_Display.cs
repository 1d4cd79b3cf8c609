/*
 * Edits and tests a file of named serial byte codes inside a user control. SetFile saves any
 * pending changes and loads a file into SerialDevice, and DisplaySelectedFile lists each code as a
 * tree node whose Tag holds the code object. The selected code is shown twice: as ASCII text with
 * control bytes written as <0xNN> literals, and as hex in fixed "HH " groups. The Edit button
 * switches both boxes into edit mode, and edits in one box regenerate the other. ProcessingCommand
 * stops the two TextChanged handlers from feeding each other, and FileChanged records edits that
 * SaveFile or SafetyCheck later write out. The lower panel opens a local COM port, sends the
 * selected code with an optional terminator, and logs sent and received traffic while scanning is
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using SyroTix;

namespace gTools
{
    public partial class HSR_Display : UserControl
    {
        #region Variables

        /// <summary>
        /// True between Start and Stop of a logging session. While it is set, Connect and
        /// Disconnect leave the port alone so it stays open for receiving, and DataReceived only
        /// logs text when it is true.
        /// </summary>
        private bool Scanning = false;

        /// <summary>
        /// Supplied by the constructor; fills the function combo box and converts between function
        /// names and the numbers stored on each code.
        /// </summary>
        private CUniversalCommands UniversalCommands;
        /// <summary>
        /// Set by every change to the loaded codes (add, rename, delete, edit commit, function
        /// change); SaveFile writes the device and clears it.
        /// </summary>
        private bool FileChanged = false;
        /// <summary>
        /// Holds the edit argument of the most recent SetFile call that found its file.
        /// </summary>
        private bool Editible = false;

        /// <summary>
        /// Shared configuration supplying the terminator index, folder paths and the serial file
        /// library used by the file commands.
        /// </summary>
        private CConfigData ConfigData;
        /// <summary>
        /// True while code, not the user, rewrites the ASCII or hex box, so the TextChanged
        /// handlers skip regenerating the other box and don't recurse.
        /// </summary>
        private bool ProcessingCommand = false;


        /// <summary>
        /// Port enumerator; only names starting with "COM" are shown in the port list.
        /// </summary>
        private CHLFindPort Ports = new CHLFindPort();
        private List<string> PortsFound = new List<string>();

        /// <summary>
        /// The code that was selected when edit mode was entered. BeforeSelect commits the edited
        /// text into this code rather than into whatever node is about to be selected.
        /// </summary>
        CSerialCode EditingCode = null;

        /// <summary>
        /// Holds the codes of the loaded file; Read fills it, Write stores it, and the tree nodes
        /// refer to its code objects.
        /// </summary>
        private CSerialDevice SerialDevice = new CSerialDevice();

        /// <summary>
        /// Whether the last logged chunk was sent rather than received. A received chunk right
        /// after a send opens a new "Recv &gt;&gt;&gt;" line, while consecutive received chunks
        /// continue the same line.
        /// </summary>
        private bool LastSending = true;
        /// <summary>
        /// When true, the next received chunk starts its own "Recv &gt;&gt;&gt;" line. Starting a
        /// scan, a matching input terminator and the 500 ms silence timer set it; logging a chunk
        /// clears it.
        /// </summary>
        private bool FirstSending = true;

        /// <summary>
        /// Line count of the log at the last scroll, so DisplayLastRow only scrolls when a new line
        /// has appeared.
        /// </summary>
        private int LastNumberOfLines = 0;

        /// <summary>
        /// Last control character received, used to spot a CR followed by an LF even when the two
        /// arrive in separate chunks; 'a' serves as a non-control value meaning no CR is pending.
        /// </summary>
        private char LastbyteChar = 'a';

        private const int HEX_MODE = 0;
        private const int ASCII_MODE = 1;

        /// <summary>
        /// Which box the right-click menu was opened from. The MouseDown handlers set it, and the
        /// Copy, Paste and Special Characters items route on it.
        /// </summary>
        private int EditMode;


        #endregion


        #region Constructor
        /// <summary>
        /// Visibility saved by HideDisplay and restored by UnhideDisplay.
        /// </summary>
        bool LastVisibleState = true;

        /// <summary>
        /// The dependencies are stored first because the steps after InitializeComponent use them
        /// to fill the port list, the function combo and the terminator choice. Both edit boxes
        /// start disabled. The Enabled state of the ASCII box serves as the edit-mode flag
        /// throughout the class, and the hex box copies it.
        /// </summary>
        public HSR_Display(CUniversalCommands u, CConfigData c)
        {
            UniversalCommands = u;
            ConfigData = c;

            // Must run before FindComPort and SetupUniversalCommands, which fill combo boxes
            // created here.
            InitializeComponent();

            FindComPort();

            UniversalCommands.SetupUniversalCommands(cb_UniversalCommands);

            tb_ASCII_Command.Enabled = false;
            tb_ASCII_Command.BackColor = System.Drawing.SystemColors.Control;

            tb_Hex_Command.Enabled = tb_ASCII_Command.Enabled;
            tb_Hex_Command.BackColor = tb_ASCII_Command.BackColor;


            lb_SpecialCharPrompt.Text = "- Right-click to add special characters.\n";
            lb_SpecialCharPrompt.Text += "- Press the SPACE BAR key to add characters in the HEX field.";

            // The saved index must be 0 to 3, the four terminator entries, or setting
            // SelectedIndex throws. The assignment also raises SelectedIndexChanged, which writes
            // the same value back to the configuration.
            cb_Terminator.SelectedIndex = ConfigData.SerialTermaintorIndex;
            cb_InTerminator.SelectedIndex = 0;

            // Mono's SerialPort never raises DataReceived, so there a timer polls the open port.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Adding the timer to components ties it to the control's Dispose. The 50 ms tick
                // passes null event args, which the handler never reads.
                Timer poll = new Timer(components);
                poll.Interval = 50;
                poll.Tick += delegate
                {
                    if (sp_TestSerialPort.IsOpen && sp_TestSerialPort.BytesToRead > 0)
                        sp_TestSerialPort_DataReceived(sp_TestSerialPort, null);
                };
                poll.Start();
            }
        }


        /// <summary>
        /// Stores the chosen function number on the selected code and marks the file changed. It
        /// does nothing when no node or no code is selected.
        /// </summary>
        private void cb_UniversalCommands1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
            {
                CSerialCode code = (CSerialCode)tc_Commands.SelectedNode.Tag;

                code.Function = UniversalCommands.GetCommand(cb_UniversalCommands.Text);
                FileChanged = true;
            }
        }

        /// <summary>
        /// Clears the loaded codes through the device's own Reset.
        /// </summary>
        private void Reset()
        {
            SerialDevice.Reset();
        }

        #endregion


        #region File Handling

        /// <summary>
        /// Returns false and hides the control, keeping the current codes, when the file doesn't
        /// exist. Otherwise edit mode is closed first so the box text is committed into the old
        /// code. SaveFile then writes pending changes before Read replaces the codes, because
        /// reading first would lose those edits. The edit flag finally enables or disables the Edit
        /// button and the function combo.
        /// </summary>
        public bool SetFile(string filename, bool edit)
        {
            if (!File.Exists(filename))
            {
                bt_EditEnable.Visible = false;
                this.Visible = false;

                return false;
            }

            Editible = edit;
            bt_EditEnable.Visible = edit;

            if (tb_ASCII_Command.Enabled)
            {
                // Toggling through the click handler turns edit mode off, commits the text into
                // the selected code and sets FileChanged, so the SaveFile below writes it.
                bt_EditEnable_Click(null, null);
            }

            SaveFile();

            SerialDevice.Read(filename);
            DisplaySelectedFile();

            bt_EditEnable.Enabled = edit;
            cb_UniversalCommands.Enabled = edit;

            return true;
        }

        /// <summary>
        /// Writes the loaded device only when there are unsaved changes. It is called before any
        /// file command that could replace the loaded codes or act on files on disk.
        /// </summary>
        public void SafetyCheck()
        {
            if (FileChanged)
            {
                SaveFile();
            }
        }

        /// <summary>
        /// Writes through the device only when FileChanged is set, then clears the flag; the result
        /// is true on every path.
        /// </summary>
        public bool SaveFile()
        {
            if (FileChanged)
            {
                SerialDevice.Write();
                FileChanged = false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the tree from the device's codes in their stored order, and each node's Tag
        /// keeps the code object that all handlers cast back. Selecting the first node raises
        /// AfterSelect, which fills the ASCII and hex boxes when edit mode is off.
        /// </summary>
        private void DisplaySelectedFile()
        {
            tc_Commands.Nodes.Clear();

            foreach (CSerialCode code in SerialDevice.Codes)
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(code.Name);
                node.Tag = code;

                tc_Commands.Nodes.Add(node);
            }

            if (tc_Commands.Nodes.Count > 0)
            {
                tc_Commands.Nodes[0].Select();
            }

            if (SerialDevice.Codes.Count > -1)
            {
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// Fills both boxes from the selected code's bytes, with ProcessingCommand set so the box
        /// TextChanged handlers don't convert them back. For bytes 0x41 0x0D the ASCII box gets
        /// "A&lt;0x0D&gt;" and the hex box gets "41 0D ". Every byte takes exactly three hex
        /// characters, trailing space included, and the hex editing code depends on that layout.
        /// </summary>
        private void DisplaySelectedCommand()
        {
            ProcessingCommand = true;

            titleBar4.Text = "";
            tb_ASCII_Command.Text = "";
            tb_Hex_Command.Text = "";

            if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
            {
                CSerialCode code = (CSerialCode)tc_Commands.SelectedNode.Tag;

                char ch;
                foreach (byte b in code.Data)
                {
                    // The byte becomes the char with the same value 0 to 255. char.IsControl is
                    // true for 0x00-0x1F and 0x7F-0x9F, and those values are written as two-digit
                    // literals.
                    ch = (char)b;

                    if (!char.IsControl(ch))
                    {
                        tb_ASCII_Command.Text += ch;
                    }
                    else
                    {
                        tb_ASCII_Command.Text += "<0x" + b.ToString("X2") + ">";
                    }

                    tb_Hex_Command.Text += b.ToString("X2") + " ";
                }

                titleBar4.Text = code.Name;

                // Shows the function name for the code's number; a code with function 0 is forced
                // to the first combo entry.
                cb_UniversalCommands.Text = UniversalCommands.GetCommand((int)code.Function);
                if (code.Function == 0)
                {
                    cb_UniversalCommands.SelectedIndex = 0;
                }
            }

            ProcessingCommand = false;
        }

        #endregion

        #region File Command Handling

        /// <summary>
        /// activePath is upper-cased only for the extension test, and the original casing is what
        /// gets passed on. Copy acts only on paths ending in .HSR, so a null path, which leaves
        /// file empty, does nothing for Copy. Import and Rename use fromFile and toFile instead of
        /// activePath.
        /// </summary>
        public void SetFileCommand(FileCommand command, string activePath, string fromFile, string toFile, bool sortMode)
        {
            String file = "";

            if (activePath != null)
            {
                file = activePath.ToUpper();
            }

            switch (command)
            {
                case FileCommand.Copy:
                    if (file.EndsWith(".HSR"))
                    {
                        SetFileCopy(activePath);
                    }

                    break;

                case FileCommand.Create:
                    SetFileNew(activePath);

                    break;

                case FileCommand.Delete:
                    SetFileDelete(activePath);

                    break;

                case FileCommand.ImportSerial:
                    SetFileImport(fromFile, toFile);
                    break;

                case FileCommand.Rename:
                    SetFileRename(fromFile, toFile);
                    break;
            }
        }

        public void ImportCompressedCommand(string activePath, bool sortMode)
        {
        } // End of ImportCompressedCommand

        /// <summary>
        /// Hands deletion of the path to the configuration's serial library.
        /// </summary>
        private void SetFileDelete(String activePath)
        {
            ConfigData.SerialLibrary.DeleteFile(activePath);
        }

        /// <summary>
        /// Converts through a separate device object, so the loaded codes stay untouched. The
        /// destination folders are created before the existence check, and a missing source file
        /// does nothing, with no message. Any exception from reading, writing or registering ends
        /// in the copy error box.
        /// </summary>
        public void SetFileImport(String fromFile, String toFile)
        {
            ConfigData.MakeSureFoldersExist(toFile);
            if (File.Exists(fromFile))
            {
                try
                {
                    SafetyCheck();
                    CSerialDevice device = new CSerialDevice();

                    // The second argument selects a form of Read that differs from the one SetFile
                    // uses.
                    device.Read(fromFile, true);
                    device.Write(toFile);

                    ConfigData.SerialLibrary.AddNewfile(toFile);
                }
                catch
                {
                    MessageBox.Show("Unbale to copy file.", "Copy error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Pending edits are saved before the library renames the file, so they reach the file
        /// under its old name. A missing source does nothing, and any exception shows the rename
        /// error box.
        /// </summary>
        private void SetFileRename(String fromFile, String toFile)
        {
            ConfigData.MakeSureFoldersExist(toFile);
            if (File.Exists(fromFile))
            {
                try
                {
                    SafetyCheck();
                    ConfigData.SerialLibrary.RenameFile(fromFile, toFile);
                }
                catch
                {
                    MessageBox.Show("Unbale to rename file.", "Rename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Saves pending edits, then derives a suggested path for the name dialog from activePath.
        /// On OK the loaded codes are cleared and replaced by the chosen template when that
        /// template file exists. They are then written to the new name and registered. The new file
        /// therefore holds either no codes or a copy of the template, and it becomes the displayed
        /// file.
        /// </summary>
        private void SetFileNew(String activePath)
        {
            SafetyCheck();

            if (activePath == null)
            {
                activePath = "Serial Library\\BRIVELOR\\NewFile.HSR";
            }
            else
            {
                // String.Split always returns at least one element, so a path without backslashes
                // arrives as one part.
                String[] items = activePath.Split('\\');

                // The default path depends on the number of backslash-separated parts. One part
                // gets the full default path, two get a subfolder and a file name, and three get a
                // file name. Four or more pass through unchanged. Example: "Serial
                // Library\\BRIVELOR" becomes "Serial Library\\BRIVELOR\\Amplifier\\NewFile.HSR".
                switch (items.Length)
                {
                    case 0:
                    case 1:
                        activePath = "Serial Library\\BRIVELOR\\Amplifier\\NewFile.HSR";
                        break;

                    case 2:
                        activePath += "\\Amplifier\\NewFile.HSR";
                        break;

                    case 3:
                        activePath += "\\NewFile.HSR";
                        break;
                } // End of switch
            }

            CHIR_NewFileName dialog = new CHIR_NewFileName(ConfigData, activePath, DisplayType.Serial);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                ConfigData.MakeSureFoldersExist(dialog.Filename);
                SerialDevice.Reset();

                // Template location is LocalSerialFolder, a fixed subfolder and the template name
                // from the dialog with the .HSR extension.
                String templateFileName = ConfigData.LocalSerialFolder + "BRIVELOR\\_Templates\\" + dialog.Template + ".HSR";
                if (File.Exists(templateFileName))
                {
                    SerialDevice.Read(templateFileName);
                }

                SerialDevice.Write(dialog.Filename);
                ConfigData.SerialLibrary.AddNewfile(dialog.Filename);

                DisplaySelectedFile();
            }
        }

        /// <summary>
        /// Writes the currently loaded codes under the name from the dialog and registers that
        /// file. SafetyCheck runs first, so the source file also receives any pending edits before
        /// the copy is written.
        /// </summary>
        private void SetFileCopy(String activePath)
        {
            CHIR_NewFileName dialog = new CHIR_NewFileName(ConfigData, activePath, DisplayType.Serial);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                ConfigData.MakeSureFoldersExist(dialog.Filename);
                SafetyCheck();

                SerialDevice.Write(dialog.Filename);
                ConfigData.SerialLibrary.AddNewfile(dialog.Filename);

                DisplaySelectedFile();
            }
        }


        #endregion

        #region Events

        /// <summary>
        /// Ignored while in edit mode. A null result from AddCommand adds nothing; otherwise the
        /// new node is selected, which shows the new code through AfterSelect.
        /// </summary>
        private void bt_AddCommand_Click(object sender, EventArgs e)
        {
            if (!tb_ASCII_Command.Enabled)
            {
                CSerialCode code = SerialDevice.AddCommand();
                if (code != null)
                {
                    Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(code.Name);
                    node.Tag = code;
                    tc_Commands.Nodes.Add(node);
                    node.Select();
                    FileChanged = true;
                }
            }
        }

        /// <summary>
        /// Ignored while in edit mode. The node's text is refreshed from code.Name only when
        /// RenameCommand reports success.
        /// </summary>
        private void bt_RenameCommand_Click(object sender, EventArgs e)
        {
            if (!tb_ASCII_Command.Enabled)
            {
                if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
                {
                    if (SerialDevice.RenameCommand((CSerialCode)tc_Commands.SelectedNode.Tag))
                    {
                        CSerialCode code = (CSerialCode)tc_Commands.SelectedNode.Tag;
                        tc_Commands.SelectedNode.Text = code.Name;
                        FileChanged = true;
                    }
                }
                else
                {
                    MessageBox.Show("Please select a command.", "selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Ignored while in edit mode. After a successful delete the whole tree is rebuilt from the
        /// device instead of removing one node, and the first remaining node is selected.
        /// </summary>
        private void bt_DeleteCommand_Click(object sender, EventArgs e)
        {
            if (!tb_ASCII_Command.Enabled)
            {
                if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
                {
                    if (SerialDevice.DeleteCommand((CSerialCode)tc_Commands.SelectedNode.Tag))
                    {
                        tc_Commands.Nodes.Clear();

                        foreach (CSerialCode code in SerialDevice.Codes)
                        {
                            Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(code.Name);
                            node.Tag = code;

                            tc_Commands.Nodes.Add(node);
                        }

                        if (tc_Commands.Nodes.Count > 0)
                        {
                            tc_Commands.Nodes[0].Select();
                        }

                        FileChanged = true;
                    }
                }
                else
                {
                    MessageBox.Show("Please select a command.", "selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Lists only names starting with "COM" and selects the first one when any exist. The
        /// default settings are applied through Text, which on these drop-down lists selects the
        /// matching item: 19200 baud, 8 bits, 1 stop bit, no parity.
        /// </summary>
        private void FindComPort()
        {
            Ports.FindComPort();

            cb_ComPorts.Items.Clear();
            for (int i = 0; i < Ports.Ports.Count; i++)
            {
                String item = Ports.Ports[i].ToString();
                if (item.StartsWith("COM"))
                {
                    cb_ComPorts.Items.Add(item);
                }
            }

            if (cb_ComPorts.Items.Count > 0)
            {
                cb_ComPorts.SelectedIndex = 0;
            }

            cb_BaudRate.Text = "19200";
            cb_Bits.Text = "8";
            cb_StopBits.Text = "1 Stop Bit";
            cb_Parity.Text = "No Parity";
        }

        /// <summary>
        /// Sends the selected code with the chosen transmit terminator. Connect opens the port
        /// unless a scan already holds it, and the IsOpen check covers a scan whose port never
        /// opened. With data {0x41, 0x42} and index 3 the array becomes {0x41, 0x42, 0x0D, 0x0A}.
        /// Index 0 or any other value adds nothing. The trailing bytes are placed first and the
        /// loop then copies the data in front of them.
        /// </summary>
        private void bt_TransferIR_Click(object sender, EventArgs e)
        {
            if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
            {
                if (!Connect())
                {
                    return;
                }

                CSerialCode code = (CSerialCode)tc_Commands.SelectedNode.Tag;

                if (sp_TestSerialPort.IsOpen)
                {
                    byte[] data = code.Data.ToArray();
                    byte[] terminatedData;

                    switch (cb_Terminator.SelectedIndex)
                    {
                        case 1:
                            terminatedData = new byte[data.Length + 1];
                            terminatedData[data.Length] = 0x0D;
                            break;

                        case 2:
                            terminatedData = new byte[data.Length + 1];
                            terminatedData[data.Length] = 0x0A;
                            break;

                        case 3:
                            terminatedData = new byte[data.Length + 2];
                            terminatedData[data.Length] = 0x0D;
                            terminatedData[data.Length + 1] = 0x0A;
                            break;

                        default:
                            terminatedData = new byte[data.Length];
                            break;
                    }

                    for (int i = 0; i < data.Length; i++)
                    {
                        terminatedData[i] = data[i];
                    }

                    sp_TestSerialPort.Write(terminatedData, 0, terminatedData.Length);

                    // Polls in one-second sleeps on the UI thread until the output buffer is
                    // empty, so the control stays unresponsive until the send finishes.
                    while (sp_TestSerialPort.BytesToWrite > 0)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    // Outside a scan this closes the port again. During a scan it does nothing, so
                    // replies keep arriving through DataReceived.
                    Disconnect();

                    if (Scanning)
                    {
                        if (data.Length > 0)
                        {
                            // Logs the sent bytes only during a scan and only when the code has
                            // data; the terminator bytes are included and are shown as literals.
                            Display_Handler(Encoding.UTF8.GetString(terminatedData), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles edit mode for the selected code and does nothing when nothing is selected.
        /// Entering shows the special-character prompt, enables the ASCII box and remembers the
        /// code in EditingCode. Leaving commits the ASCII text into the selected code and marks the
        /// file changed. The hex box always follows the ASCII box's state. SetFile also calls this
        /// with null arguments to close edit mode.
        /// </summary>
        private void bt_EditEnable_Click(object sender, EventArgs e)
        {
            if (this.tc_Commands.SelectedNode != null && this.tc_Commands.SelectedNode.Tag != null)
            {
                if (!tb_ASCII_Command.Enabled)
                {
                    lb_SpecialCharPrompt.Visible = true;

                    tb_ASCII_Command.Enabled = true;
                    tb_ASCII_Command.BackColor = System.Drawing.Color.White;

                    EditingCode = (CSerialCode)tc_Commands.SelectedNode.Tag;
                }
                else
                {
                    lb_SpecialCharPrompt.Visible = false;

                    tb_ASCII_Command.Enabled = false;
                    tb_ASCII_Command.BackColor = System.Drawing.SystemColors.Control;

                    CommitEdits();
                    EditingCode = null;

                    FileChanged = true;
                }

                tb_Hex_Command.Enabled = tb_ASCII_Command.Enabled;
                tb_Hex_Command.BackColor = tb_ASCII_Command.BackColor;
            }
        }

        /// <summary>
        /// Uses the current selection; callers reach it only after checking that a node with a code
        /// is selected.
        /// </summary>
        private void CommitEdits()
        {
            CSerialCode code = (CSerialCode)tc_Commands.SelectedNode.Tag;
            CommitEdits(code);
        } // End of CommitEdits

        /// <summary>
        /// Parses the ASCII box back into bytes, replacing the code's data. "A&lt;0x0D&gt;B" gives
        /// 0x41, 0x0D, 0x42. The two literal forms never both match at one position, since
        /// IsLiteral2 needs a non-'&gt;' where IsLiteral1 needs '&gt;'. Other characters are cast
        /// to byte, keeping only the low 8 bits of chars above 0xFF. A null code leaves everything
        /// unchanged.
        /// </summary>
        private void CommitEdits(CSerialCode code)
        {
            if (code != null)
            {
                char[] literals = tb_ASCII_Command.Text.ToCharArray();

                code.Data.Clear();

                for (int i = 0; i < literals.Length; i++)
                {
                    if (literals[i] == '<' && IsLiteral2(literals, i))
                    {
                        // First digit times 16 plus second digit; "<0x1B>" gives 1 * 16 + 11 = 27.
                        // Adding 5 plus the loop's own increment skips all six characters of the
                        // literal.
                        byte ch = (byte)((HexToInt(literals[i + 3]) * 16) + HexToInt(literals[i + 4]));
                        code.Data.Add(ch);
                        i += 5;
                    }
                    else if (literals[i] == '<' && IsLiteral1(literals, i))
                    {
                        // The single-digit form "<0xD>" gives 13, and skipping 4 plus the loop
                        // increment covers its five characters.
                        byte ch = (byte)(HexToInt(literals[i + 3]));
                        code.Data.Add(ch);
                        i += 4;
                    }
                    else
                    {
                        byte ch = (byte)literals[i];
                        code.Data.Add(ch);
                    }
                }
            }
        } // End of CommitEdits

        /// <summary>
        /// Persists the transmit terminator in the configuration whenever the choice changes.
        /// </summary>
        private void cb_Terminator_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConfigData.SerialTermaintorIndex = cb_Terminator.SelectedIndex;
        }

        #endregion

        #region IR Deviced Settings

        /// <summary>
        /// Saves the current visibility before hiding, so UnhideDisplay restores a control that was
        /// already hidden as hidden.
        /// </summary>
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

        #region Test Serial Port Code

        /// <summary>
        /// Replaces the entire log text. LastNumberOfLines keeps its value, so the next chunk
        /// scrolls only if the line count differs from it.
        /// </summary>
        private void bt_Clear_Click(object sender, EventArgs e)
        {
            tb_Commands.Text = "Clear";
        }

        /// <summary>
        /// Applies the combo settings only while the port is closed, since the port's settings are
        /// set before Open. Empty or non-numeric baud or bit text makes Convert.ToInt32 throw, and
        /// Connect turns that into the failure dialog. Stop-bit or parity text that matches no
        /// branch is reset to "1 Stop Bit" or "No Parity", and the port uses that setting.
        /// </summary>
        private void SetupPort()
        {
            if (!sp_TestSerialPort.IsOpen)
            {
                sp_TestSerialPort.PortName = cb_ComPorts.Text;
                sp_TestSerialPort.BaudRate = Convert.ToInt32(cb_BaudRate.Text);
                sp_TestSerialPort.DataBits = Convert.ToInt32(cb_Bits.Text);

                if (cb_StopBits.Text == "None")
                {
                    sp_TestSerialPort.StopBits = System.IO.Ports.StopBits.None;
                }
                else if (cb_StopBits.Text == "1 Stop Bit")
                {
                    sp_TestSerialPort.StopBits = System.IO.Ports.StopBits.One;
                }
                else if (cb_StopBits.Text == "1.5 Stop Bit")
                {
                    sp_TestSerialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
                }
                else if (cb_StopBits.Text == "2 Stop Bit")
                {
                    sp_TestSerialPort.StopBits = System.IO.Ports.StopBits.Two;
                }
                else
                {
                    cb_StopBits.Text = "1 Stop Bit";
                    sp_TestSerialPort.StopBits = System.IO.Ports.StopBits.One;
                }

                if (cb_Parity.Text == "No Parity")
                {
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.None;
                }
                else if (cb_Parity.Text == "Mark Parity")
                {
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.Mark;
                }
                else if (cb_Parity.Text == "Odd Parity")
                {
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.Odd;
                }
                else if (cb_Parity.Text == "Even Parity")
                {
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.Even;
                }
                else if (cb_Parity.Text == "Space Parity")
                {
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.Space;
                }
                else
                {
                    cb_Parity.Text = "No Parity";
                    sp_TestSerialPort.Parity = System.IO.Ports.Parity.None;
                }
            }
        }

        /// <summary>
        /// During a scan the port is assumed open and is not touched. Otherwise any exception from
        /// SetupPort or Open shows the failure dialog and returns false. On success the settings
        /// panel is disabled, so the settings can't change under an open port. A true result
        /// doesn't guarantee an open port, which is why bt_TransferIR checks IsOpen afterwards.
        /// </summary>
        private bool Connect()
        {
            if (!Scanning)
            {
                try
                {
                    if (!sp_TestSerialPort.IsOpen)
                    {
                        SetupPort();
                        sp_TestSerialPort.Open();
                    }
                }
                catch
                {
                    CIRDisplay_Test_Fail dialog = new CIRDisplay_Test_Fail(1);
                    dialog.ShowDialog();

                    return false;
                }
            }

            pn_Settings.Enabled = false;
            return true;
        }

        /// <summary>
        /// Closes the port only outside a scan, and re-enables the settings panel only when it
        /// actually closed the port.
        /// </summary>
        private void Disconnect()
        {
            if (!Scanning)
            {
                if (sp_TestSerialPort.IsOpen)
                {
                    sp_TestSerialPort.Close();
                    pn_Settings.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Connect runs while Scanning is still false so that it really opens the port; Scanning
        /// then becomes true whatever Connect returned. Stopping clears Scanning before Disconnect,
        /// because Disconnect leaves the port open while the flag is set.
        /// </summary>
        private void bt_StartStop_Click(object sender, EventArgs e)
        {
            if (!Scanning)
            {
                Connect();

                Scanning = true;

                // Log lines start with "\n", as Mono's box draws a lone "\r" over the same line.
                tb_Commands.AppendText("\nStart Scanning...");
                // Makes the first received chunk of the new session open a "Recv >>>" line even
                // though nothing has been sent yet.
                FirstSending = true;
            }
            else
            {
                Scanning = false;

                Disconnect();

                tb_Commands.AppendText("\nStop Scanning...");
            }
        }

        /// <summary>
        /// Reads everything currently buffered as chars, using the port's encoding, and passes it
        /// to the log. When no scan is running, received data is left unread in the port buffer.
        /// </summary>
        private void sp_TestSerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (Scanning)
            {
                // DataReceived is raised on a secondary thread (on Mono the poll timer calls this
                // on the UI thread). Display_Handler marshals the text to the UI thread.
                char[] data = new char[sp_TestSerialPort.BytesToRead];

                sp_TestSerialPort.Read(data, 0, data.Length);

                String message = new String(data);
                Display_Handler(message, false);
            } // End of if
        }

        /// <summary>
        /// Signature used to re-run Display_Handler on the UI thread through Invoke.
        /// </summary>
        private delegate void Display_Handler_Callback(string message, bool sending);

        /// <summary>
        /// Appends one sent or received chunk to the log. Off the UI thread it re-invokes itself
        /// synchronously through Invoke. Sent chunks always open a blue "Send &gt;&gt;&gt;" line.
        /// Received chunks open a green "Recv &gt;&gt;&gt;" line only after a send or when
        /// FirstSending is set, so a reply split across several DataReceived events stays on one
        /// line. Any exception, for example from Invoke on a disposed control, is swallowed.
        /// </summary>
        private void Display_Handler(string message, bool sending)
        {
            try
            {
                if (tb_Commands.InvokeRequired)
                {
                    Display_Handler_Callback d = new Display_Handler_Callback(Display_Handler);
                    this.Invoke(d, new object[] { message, sending });
                }
                else
                {
                    if (sending)
                    {
                        FirstSending = false;

                        tb_Commands.SelectionColor = Color.Blue;
                        tb_Commands.AppendText("\nSend >>> ");
                    }
                    else if (LastSending || FirstSending)
                    {
                        FirstSending = false;

                        tb_Commands.SelectionColor = Color.Green;
                        tb_Commands.AppendText("\nRecv >>> ");
                    } // End of if

                    LastSending = sending;

                    // The header keeps the color set above, and the payload appended below is
                    // black.
                    tb_Commands.SelectionColor = Color.Black;

                    char[] data = message.ToCharArray();
                    message = "";

                    int intChar;
                    foreach (char ch in data)
                    {
                        if (!char.IsControl(ch))
                        {
                            message += ch;
                        }
                        else
                        {
                            intChar = ch;
                            // Format "X" has no padding, so CR is shown as "<0xD>", the
                            // single-digit literal form the editor also accepts.
                            message += "<0x" + intChar.ToString("X") + ">";

                            // A received control character that matches the chosen input
                            // terminator sets FirstSending, so the next chunk opens a new line.
                            // For CR+LF, the LF counts only when the previous control character
                            // received was CR.
                            if (!sending)
                            {
                                switch (cb_InTerminator.SelectedIndex)
                                {

                                    case 1: // CR
                                        if (intChar == 13)
                                        {
                                            FirstSending = true;
                                        }
                                        break;

                                    case 2: // LF
                                        if (intChar == 10)
                                        {
                                            FirstSending = true;
                                        }
                                        break;

                                    case 3: // CR+LF
                                        if (LastbyteChar == '\r' && intChar == 10)
                                        {
                                            FirstSending = true;
                                        }
                                        break;
                                } // End of switch

                                LastbyteChar = ch;
                            }
                            else
                            {
                                LastbyteChar = 'a';
                            }
                        }
                    }

                    // Each received chunk restarts the 500 ms timer, so a chunk arriving after
                    // that much silence opens a new line; a send stops the timer.
                    if (!sending)
                    {
                        if (tm_IncomingTimeout.Enabled)
                        {
                            tm_IncomingTimeout.Stop();
                            tm_IncomingTimeout.Start();
                        }
                        else
                        {
                            tm_IncomingTimeout.Enabled = true;

                        } // End of if/else
                    }
                    else
                    {
                        tm_IncomingTimeout.Enabled = false;
                    } // End of if/esle


                    tb_Commands.AppendText(message);

                    DisplayLastRow();
                }
            }
            catch { }
        }

        /// <summary>
        /// Fires after 500 ms without received data, ends the current receive line and disables
        /// itself until more data arrives.
        /// </summary>
        private void tm_IncomingTimeout_Tick(object sender, EventArgs e)
        {
            FirstSending = true;
            tm_IncomingTimeout.Enabled = false;
        }

        /// <summary>
        /// Moves the caret to the end of the log and scrolls there only when the line count has
        /// changed since the last scroll.
        /// </summary>
        private void DisplayLastRow()
        {
            if (LastNumberOfLines != tb_Commands.Lines.Length)
            {
                LastNumberOfLines = tb_Commands.Lines.Length;

                tb_Commands.SelectionLength = 0;
                tb_Commands.SelectionStart = tb_Commands.Text.Length;
                tb_Commands.ScrollToCaret();
            }// End of if
        }

        #endregion


        #region Command area



        /// <summary>
        /// BeforeSelect has already left edit mode and committed the text by the time this runs, so
        /// the newly selected code is normally shown. The Enabled check keeps the boxes untouched
        /// whenever edit mode is still on.
        /// </summary>
        private void tc_Commands_AfterSelect(Crownwood.DotNetMagic.Controls.TreeControl tc, Crownwood.DotNetMagic.Controls.NodeEventArgs e)
        {
            if (!tb_ASCII_Command.Enabled)
            {
                DisplaySelectedCommand();
            }
        }

        #endregion


        #region Parsing Special Chracters ASCII

        /// <summary>
        /// Internal clipboard shared by both boxes, always kept in the ASCII-with-literals form.
        /// The system clipboard is never used, and the boxes have ShortcutsEnabled turned off.
        /// </summary>
        String ClipBoradString = "";

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EditMode == ASCII_MODE)
            {
                Copy_ASCII();
            }

            if (EditMode == HEX_MODE)
            {
                Copy_HEX();
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EditMode == ASCII_MODE)
            {
                Paste_ASCII();
            }

            if (EditMode == HEX_MODE)
            {
                Paste_HEX();
            }
        }

        private void specialCharactersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EditMode == ASCII_MODE)
            {
                SpecialChar_ASCII();
            }

            if (EditMode == HEX_MODE)
            {
                SpecialChar_HEX();
            }
        }

        /// <summary>
        /// Regenerates the hex box after a user edit of the ASCII box; code that already set
        /// ProcessingCommand skips this.
        /// </summary>
        private void tb_ASCII_Command_TextChanged(object sender, EventArgs e)
        {
            if (!ProcessingCommand)
            {
                ProcessingCommand = true;

                UpdateHEX();

                ProcessingCommand = false;
            }
        }

        /// <summary>
        /// A left click collapses the selection and moves the caret out of any literal to its
        /// '&lt;'. A right click records ASCII mode and opens the menu at the click coordinates.
        /// </summary>
        private void tb_ASCCI_Command_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                tb_ASCII_Command.SelectionLength = 0;
                SkipLiterals(true);
            }

            if (e.Button == MouseButtons.Right)
            {
                if (e.Button == MouseButtons.Right)
                {
                    EditMode = ASCII_MODE;
                    cm_Files.Show(this, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// After a drag the selection start is snapped back to the '&lt;' of a literal. The length
        /// grows by the distance the start moved, keeping the end in place, and SkipLiteralsEnd
        /// then stretches the end past the literal's '&gt;'. In "A&lt;0x0D&gt;B" a selection from 3
        /// to 6 becomes 1 to 6, then 1 to 7, covering "&lt;0x0D&gt;".
        /// </summary>
        private void tb_ASCII_Command_MouseUp(object sender, MouseEventArgs e)
        {
            int orgSelectionLength = tb_ASCII_Command.SelectionLength;
            int orgSelectionStart = tb_ASCII_Command.SelectionStart;

            SkipLiterals(true);

            if (orgSelectionStart != tb_ASCII_Command.SelectionStart && orgSelectionLength > 0)
            {
                int dif = orgSelectionStart - tb_ASCII_Command.SelectionStart;
                tb_ASCII_Command.SelectionLength += dif;
            }

            SkipLiteralsEnd();
        }

        /// <summary>
        /// Keeps literals whole in the ASCII box. Backspace and Delete first remove any selection
        /// through Delete_ASCII. Otherwise a literal directly before the caret (Backspace) or
        /// directly after it (Delete) is removed entirely, and the key press is suppressed so no
        /// second character goes. In "A&lt;0x0D&gt;" with the caret at 7, Backspace finds the
        /// '&lt;' at 1, matches the two-digit form and removes 6 characters, leaving "A".
        /// </summary>
        private void tb_ASCCI_Command_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                if (!Delete_ASCII())
                {
                    tb_ASCII_Command.SelectionLength = 0;
                    int iStart = tb_ASCII_Command.SelectionStart;

                    if (iStart > 1 && tb_ASCII_Command.Text.Substring(iStart - 1, 1) == ">")
                    {
                        int iLitStart = tb_ASCII_Command.Text.LastIndexOf('<', iStart - 1, iStart);

                        char[] arr = tb_ASCII_Command.Text.ToCharArray();

                        if (IsLiteral1(arr, iLitStart))
                        {
                            tb_ASCII_Command.Text = tb_ASCII_Command.Text.Remove(iLitStart, 5);
                            tb_ASCII_Command.SelectionStart = iLitStart;
                            e.SuppressKeyPress = true;
                        }
                        else if (IsLiteral2(arr, iLitStart))
                        {
                            tb_ASCII_Command.Text = tb_ASCII_Command.Text.Remove(iLitStart, 6);
                            tb_ASCII_Command.SelectionStart = iLitStart;
                            e.SuppressKeyPress = true;
                        }
                    }
                }

                e.Handled = true;

            }
            else if (e.KeyCode == Keys.Delete)
            {
                if (!Delete_ASCII())
                {
                    tb_ASCII_Command.SelectionLength = 0;

                    try
                    {
                        tb_ASCII_Command.SelectionLength = 0;
                        int iStart = tb_ASCII_Command.SelectionStart;

                        if (iStart > -1 && tb_ASCII_Command.Text.Length > 0 && iStart < tb_ASCII_Command.Text.Length)
                        {
                            if (tb_ASCII_Command.Text.Substring(iStart, 1) == "<")
                            {
                                char[] arr = tb_ASCII_Command.Text.ToCharArray();

                                if (IsLiteral1(arr, iStart))
                                {
                                    tb_ASCII_Command.Text = tb_ASCII_Command.Text.Remove(iStart, 5);
                                    e.SuppressKeyPress = true;
                                }
                                else if (IsLiteral2(arr, iStart))
                                {
                                    tb_ASCII_Command.Text = tb_ASCII_Command.Text.Remove(iStart, 6);
                                    e.SuppressKeyPress = true;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                e.Handled = true;

            }
            else if (e.KeyValue == (int)Keys.Left || e.KeyValue == (int)Keys.Up)
            {
                tb_ASCII_Command.SelectionLength = 0;

                if (tb_ASCII_Command.SelectionStart > 0)
                {
                    tb_ASCII_Command.SelectionStart -= 1;
                    SkipLiterals(true);
                }

                e.SuppressKeyPress = true;
                e.Handled = true;

            }
            else if (e.KeyValue == (int)Keys.Right || e.KeyValue == (int)Keys.Down)
            {
                // Right and Down move one place right and then jump past a literal's '>'; from 1
                // in "A<0x0D>B" the caret goes to 2, then to 7.
                tb_ASCII_Command.SelectionLength = 0;

                tb_ASCII_Command.SelectionStart += 1;
                SkipLiterals(false);

                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V go to the internal clipboard on key release.
        /// </summary>
        private void tb_ASCII_Command_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Copy_ASCII();
                }
            }

            if (e.KeyCode == Keys.V)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Paste_ASCII();
                }
            }

            if (e.KeyCode == Keys.X)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    MessageBox.Show("Pressed V + " + Keys.Control);
                }
            }
        }

        /// <summary>
        /// Moves the caret out of a literal it sits inside. The search covers positions 0 to
        /// caret-1, so a caret directly before a '&lt;' stays put. The caret is inside a literal
        /// when that '&lt;' opens a valid literal whose '&gt;' is at or after it. It then snaps to
        /// the '&lt;' or to just past the '&gt;'. A plain '&lt;' that opens no literal is ignored,
        /// and any exception from the index arithmetic leaves the caret where it was.
        /// </summary>
        private void SkipLiterals(bool goingLeft)
        {
            try
            {
                int startSelection = tb_ASCII_Command.SelectionStart;
                int iStart = tb_ASCII_Command.Text.LastIndexOf('<', startSelection - 1, startSelection);

                if (iStart > -1)
                {
                    int iEnd = tb_ASCII_Command.Text.IndexOf('>', iStart);

                    if (iStart <= startSelection && iEnd >= startSelection)
                    {
                        // Literal is "0xNN" or "0xN"
                        char[] arr = tb_ASCII_Command.Text.ToCharArray();
                        if (IsLiteral1(arr, iStart) || IsLiteral2(arr, iStart))
                        {
                            if (goingLeft)
                            {
                                tb_ASCII_Command.SelectionStart = iStart;
                            }
                            else
                            {
                                tb_ASCII_Command.SelectionStart = iEnd + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the same test to the selection end and extends the length to just past the
        /// literal's '&gt;'. With selection 1 to 6 in "A&lt;0x0D&gt;B" the '&lt;' is at 1 and the
        /// '&gt;' at 6, so the offset is 6 - 6 + 1 = 1 and the selection ends at 7.
        /// </summary>
        private void SkipLiteralsEnd()
        {
            try
            {
                int endSelection = tb_ASCII_Command.SelectionStart + tb_ASCII_Command.SelectionLength;
                int iStart = tb_ASCII_Command.Text.LastIndexOf('<', endSelection - 1, endSelection);
                if (iStart > -1)
                {
                    int iEnd = tb_ASCII_Command.Text.IndexOf('>', iStart);

                    if (iStart <= endSelection && iEnd >= endSelection)
                    {
                        // Literal is "0xNN" or "0xN"
                        char[] arr = tb_ASCII_Command.Text.ToCharArray();
                        if (IsLiteral1(arr, iStart) || IsLiteral2(arr, iStart))
                        {
                            int offset = (iEnd - endSelection) + 1;
                            tb_ASCII_Command.SelectionLength = tb_ASCII_Command.SelectionLength + offset;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the five-character form "&lt;0xN&gt;" at position i; the digit position isn't
        /// checked. Indexing past the end throws and is reported as false.
        /// </summary>
        private bool IsLiteral1(char[] command, int i)
        {
            try
            {
                if (command[i] == '<' && command[i + 1] == '0' && command[i + 2] == 'x' && command[i + 4] == '>')
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Matches the six-character form "&lt;0xNN&gt;". Requiring position i+4 to be something
        /// other than '&gt;' keeps it from ever matching where IsLiteral1 does.
        /// </summary>
        private bool IsLiteral2(char[] command, int i)
        {
            try
            {
                if (command[i] == '<' && command[i + 1] == '0' && command[i + 2] == 'x' && command[i + 4] != '>' && command[i + 5] == '>')
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Upper-cases the character, then counts letters from 10 and digits from '0'; 'c' gives 12
        /// and '7' gives 7.
        /// </summary>
        private int HexToInt(char hexChar)
        {
            hexChar = char.ToUpper(hexChar);

            if (hexChar >= 'A')
            {
                return 0xA + (hexChar - 'A');
            }

            return hexChar - '0';
        }

        #endregion



        #region Parsing Special Chracters ASCII

        /// <summary>
        /// Rebuilds the ASCII box from the hex box, reading one "HH " group every three characters.
        /// "41 0D " becomes "A&lt;0x0D&gt;". Control values keep the two hex digits as typed, case
        /// included.
        /// </summary>
        private void UpdateASCII()
        {
            tb_ASCII_Command.Text = "";

            String command = tb_Hex_Command.Text;
            for (int i = 0; i < command.Length; i += 3)
            {
                try
                {
                    char ch = (char)Int16.Parse(command.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    if (!char.IsControl(ch))
                    {
                        tb_ASCII_Command.Text += ch;
                    }
                    else
                    {
                        tb_ASCII_Command.Text += "<0x" + command.Substring(i, 1) + command.Substring(i + 1, 1) + ">";
                    }
                }
                catch
                {
                    tb_ASCII_Command.Text += "<0x" + command.Substring(i, 1) + command.Substring(i, 2) + ">";
                }
            }
        }

        /// <summary>
        /// If the selection start falls inside a literal (after its '&lt;' and no later than its
        /// '&gt;'), the start is moved back to the '&lt;' and the length grown by the same amount.
        /// The selected text is then stored. If the lookup throws, the length is reset to 0 so an
        /// empty string is copied.
        /// </summary>
        private void Copy_ASCII()
        {
            if (tb_ASCII_Command.SelectionStart > -1 && tb_ASCII_Command.SelectionLength > -1)
            {
                try
                {
                    int ci = tb_ASCII_Command.Text.LastIndexOf('<', tb_ASCII_Command.SelectionStart);
                    int cl = tb_ASCII_Command.Text.IndexOf('>', Math.Max(ci, 0));

                    if (ci > -1 &&
                    tb_ASCII_Command.SelectionStart > ci &&
                    tb_ASCII_Command.SelectionStart <= cl)
                    {
                        int end = tb_ASCII_Command.SelectionStart;
                        tb_ASCII_Command.SelectionStart = ci;
                        tb_ASCII_Command.SelectionLength += (end - ci);
                    }
                }
                catch
                {
                    tb_ASCII_Command.SelectionLength = 0;
                }

                ClipBoradString = tb_ASCII_Command.Text.Substring(tb_ASCII_Command.SelectionStart, tb_ASCII_Command.SelectionLength);
            }
            else
            {
                ClipBoradString = "";
            }
        }

        /// <summary>
        /// Removes any selection first so the paste replaces it. The stored text is then inserted
        /// at the caret and the hex box regenerated. An empty internal clipboard does nothing.
        /// </summary>
        private void Paste_ASCII()
        {
            Delete_ASCII();

            if (tb_ASCII_Command.SelectionStart > -1 &&
                ClipBoradString != "")
            {
                tb_ASCII_Command.SelectionLength = 0;
                tb_ASCII_Command.Text = tb_ASCII_Command.Text.Insert(tb_ASCII_Command.SelectionStart, ClipBoradString);

                ProcessingCommand = true;

                UpdateHEX();

                ProcessingCommand = false;
            }
        }

        /// <summary>
        /// Returns false, deleting nothing, when there is no selection; the key handlers then fall
        /// back to removing a single literal. Otherwise the start is widened back to an enclosing
        /// literal's '&lt;' as in Copy_ASCII, and the selected text is removed. The caret goes back
        /// to the original start. An exception in the lookup also returns false with nothing
        /// deleted.
        /// </summary>
        private bool Delete_ASCII()
        {
            if (tb_ASCII_Command.SelectionStart > -1 &&
                tb_ASCII_Command.SelectionLength > 0)
            {

                int startPos = tb_ASCII_Command.SelectionStart;

                try
                {
                    int ci = tb_ASCII_Command.Text.LastIndexOf('<', tb_ASCII_Command.SelectionStart);
                    int cl = tb_ASCII_Command.Text.IndexOf('>', Math.Max(ci, 0));

                    if (ci > -1 &&
                        tb_ASCII_Command.SelectionStart > ci &&
                        tb_ASCII_Command.SelectionStart <= cl)
                    {

                        tb_ASCII_Command.SelectionStart = ci;
                        tb_ASCII_Command.SelectionLength += (startPos - ci);
                    }
                }
                catch
                {
                    return false;
                }

                int length = tb_ASCII_Command.SelectionLength;

                tb_ASCII_Command.Text = tb_ASCII_Command.Text.Remove(tb_ASCII_Command.SelectionStart, length);

                tb_ASCII_Command.SelectionLength = 0;
                tb_ASCII_Command.SelectionStart = startPos;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Snaps the caret out of a literal first so the insertion can't split one. On OK the
        /// dialog's text is inserted at the caret, the caret is put back at the insertion point and
        /// the hex box is regenerated.
        /// </summary>
        private void SpecialChar_ASCII()
        {
            SkipLiterals(true);

            HSR_Display_SpecialChars dialog = new HSR_Display_SpecialChars();

            if (DialogResult.OK == dialog.ShowDialog())
            {
                ProcessingCommand = true;

                int startSelection = tb_ASCII_Command.SelectionStart;

                tb_ASCII_Command.Text = tb_ASCII_Command.Text.Insert(startSelection, dialog.NewByte);
                tb_ASCII_Command.SelectionStart = startSelection;

                UpdateHEX();

                ProcessingCommand = false;
            }
        }

        #endregion

        #region Parsing Special Chracters HEX

        /// <summary>
        /// Regenerates the ASCII box after a change to the hex box that was not made by code
        /// holding ProcessingCommand.
        /// </summary>
        private void tb_Hex_Command_TextChanged(object sender, EventArgs e)
        {
            if (!ProcessingCommand)
            {
                ProcessingCommand = true;

                UpdateASCII();

                ProcessingCommand = false;
            }
        }

        /// <summary>
        /// A left click collapses the selection and moves the caret forward off spaces onto a
        /// digit. A right click records hex mode and opens the menu.
        /// </summary>
        private void tb_Hex_Command_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                tb_Hex_Command.SelectionLength = 0;
                SkipBlank(false);
            }

            if (e.Button == MouseButtons.Right)
            {
                if (e.Button == MouseButtons.Right)
                {
                    EditMode = HEX_MODE;
                    cm_Files.Show(this, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Snaps the selection start back to the start of its group, keeps the end in place by
        /// growing the length, then extends the end with SkipEnd.
        /// </summary>
        private void tb_Hex_Command_MouseUp(object sender, MouseEventArgs e)
        {
            int orgSelectionStart = tb_Hex_Command.SelectionStart;

            SkipStart();

            if (tb_Hex_Command.SelectionLength > 0 && orgSelectionStart != tb_Hex_Command.SelectionStart)
            {
                int dif = orgSelectionStart - tb_Hex_Command.SelectionStart;
                tb_Hex_Command.SelectionLength += dif;
            }

            SkipEnd();
        }

        /// <summary>
        /// Works on "HH " groups. Backspace without a selection steps one place left, snaps to the
        /// group start and removes that three-character group. In "41 0D " with the caret at 6 it
        /// moves to 5, snaps to 3 and removes "0D ", leaving "41 ". Delete without a selection
        /// removes the group holding the caret.
        /// </summary>
        private void tb_Hex_Command_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                if (!Delete_HEX())
                {
                    tb_Hex_Command.SelectionLength = 0;

                    try
                    {
                        if (tb_Hex_Command.SelectionStart > 0)
                        {
                            tb_Hex_Command.SelectionStart -= 1;
                            SkipStart();

                            int backup = tb_Hex_Command.SelectionStart;
                            // Removes the three-character group holding the position one place
                            // left of the caret. A removal that runs past the end throws and is
                            // ignored.
                            tb_Hex_Command.Text = tb_Hex_Command.Text.Remove(tb_Hex_Command.SelectionStart, 3);
                            tb_Hex_Command.SelectionStart = backup;
                        }
                    }
                    catch
                    {
                    }

                    e.SuppressKeyPress = true;
                }

                e.Handled = true;

            }
            else if (e.KeyCode == Keys.Delete)
            {
                if (!Delete_HEX())
                {
                    tb_Hex_Command.SelectionLength = 0;
                    SkipStart();

                    try
                    {
                        int backup = tb_Hex_Command.SelectionStart;
                        tb_Hex_Command.Text = tb_Hex_Command.Text.Remove(tb_Hex_Command.SelectionStart, 3);
                        tb_Hex_Command.SelectionStart = backup;

                    }
                    catch
                    {
                    }

                    e.SuppressKeyPress = true;
                }

                e.Handled = true;

            }
            else if (e.KeyValue == (int)Keys.Left || e.KeyValue == (int)Keys.Up)
            {
                tb_Hex_Command.SelectionLength = 0;

                if (tb_Hex_Command.SelectionStart > 0)
                {
                    tb_Hex_Command.SelectionStart -= 1;
                    SkipBlank(true);
                }

                e.SuppressKeyPress = true;
                e.Handled = true;

            }
            else if (e.KeyValue == (int)Keys.Right || e.KeyValue == (int)Keys.Down)
            {
                tb_Hex_Command.SelectionLength = 0;

                tb_Hex_Command.SelectionStart += 1;
                SkipBlank(false);

                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            else if (IsHEX(KeyToHexChar(e)))
            {
                tb_Hex_Command.SelectionLength = 0;

                try
                {
                    int pos = tb_Hex_Command.SelectionStart;

                    bool wasHEXchar = false;
                    try
                    {
                        wasHEXchar = IsHEX(tb_Hex_Command.Text[pos]);
                    }
                    catch { }

                    if (!wasHEXchar)
                    {
                        SkipBlank(false);
                        pos = tb_Hex_Command.SelectionStart;
                        tb_Hex_Command.Text = tb_Hex_Command.Text.Insert(pos, "00 ");
                        tb_Hex_Command.SelectionStart = pos;

                        e.SuppressKeyPress = true;
                    }

                    pos = tb_Hex_Command.SelectionStart;

                    if (IsHEX(tb_Hex_Command.Text[pos]))
                    {
                        char upKey = KeyToHexChar(e);
                        tb_Hex_Command.Text = tb_Hex_Command.Text.Remove(pos, 1);
                        tb_Hex_Command.Text = tb_Hex_Command.Text.Insert(pos, upKey.ToString());

                        tb_Hex_Command.SelectionStart = pos + 1;

                        SkipBlank(false);
                    }
                }
                catch
                {
                }

                e.Handled = true;

            }
            else if (e.KeyValue == (int)Keys.Space)
            {
                tb_Hex_Command.SelectionLength = 0;

                SkipStart();
                int pos = tb_Hex_Command.SelectionStart;

                tb_Hex_Command.Text = tb_Hex_Command.Text.Insert(pos, "00 ");
                tb_Hex_Command.SelectionStart = pos;

                e.Handled = true;
            }

            // Every key press is suppressed, so the box never edits its own text; only the
            // branches above change it.
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V use the internal clipboard on key release.
        /// </summary>
        private void tb_Hex_Command_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Copy_HEX();
                }
            }

            if (e.KeyCode == Keys.V)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Paste_HEX();
                }
            }

            if (e.KeyCode == Keys.X)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    MessageBox.Show("Pressed V + " + Keys.Control);
                }
            }

        }

        /// <summary>
        /// Rebuilds the hex box from the ASCII box. "&lt;0xD&gt;" becomes "0D " with a '0'
        /// prefixed, "&lt;0x0D&gt;" becomes "0D " and 'A' becomes "41 ".
        /// BitConverter.GetBytes(char) gives two bytes, and on little-endian hardware data[0] is
        /// the low byte, so a char above 0xFF keeps only that byte.
        /// </summary>
        private void UpdateHEX()
        {
            tb_Hex_Command.Text = "";

            char[] command = tb_ASCII_Command.Text.ToCharArray();

            for (int i = 0; i < command.Length; i++)
            {
                char ch = command[i];

                if (ch == '<' && IsLiteral1(command, i))
                {
                    tb_Hex_Command.Text += "0" + command[i + 3] + " ";
                    i += 4;
                }
                else if (ch == '<' && IsLiteral2(command, i))
                {
                    tb_Hex_Command.Text += command[i + 3].ToString() + command[i + 4] + " ";
                    i += 5;
                }
                else
                {
                    byte[] data = BitConverter.GetBytes(ch);
                    tb_Hex_Command.Text += data[0].ToString("X2") + " ";
                }
            }
        }


        /// <summary>
        /// Moves the caret over consecutive spaces in the given direction, stopping at either end
        /// of the text.
        /// </summary>
        private void SkipBlank(bool goingLeft)
        {
            int start = tb_Hex_Command.SelectionStart;

            while (start > -1 && start < tb_Hex_Command.Text.Length && tb_Hex_Command.Text[start] == ' ')
            {
                if (goingLeft)
                {
                    start--;
                }
                else
                {
                    start++;
                }

                tb_Hex_Command.SelectionStart = start;
            }
        }

        /// <summary>
        /// Moves the caret back to the first character of its group, meaning just after the
        /// preceding space or to 0. The selection length is not changed here.
        /// </summary>
        private void SkipStart()
        {
            int start = tb_Hex_Command.SelectionStart;

            while (start > 0 && tb_Hex_Command.Text[start - 1] != ' ')
            {
                start--;
                tb_Hex_Command.SelectionStart = start;
            }
        }

        /// <summary>
        /// Grows the selection until the character before its end is a space, so the selection ends
        /// at a group boundary.
        /// </summary>
        private void SkipEnd()
        {
            int end = tb_Hex_Command.SelectionStart + tb_Hex_Command.SelectionLength;

            while (end > 0 && tb_Hex_Command.Text[end - 1] != ' ')
            {
                end++;
                tb_Hex_Command.SelectionLength++;
            }
        }

        /// <summary>
        /// Snaps the start to its group and converts the selected groups into the
        /// ASCII-with-literals form used by Copy_ASCII. The internal clipboard therefore holds one
        /// format that either box can paste. "41 0D " is stored as "A&lt;0x0D&gt;".
        /// </summary>
        private void Copy_HEX()
        {
            if (tb_Hex_Command.SelectionStart > -1 && tb_Hex_Command.SelectionLength > -1)
            {
                SkipStart();

                ClipBoradString = "";

                String command = tb_Hex_Command.Text.Substring(tb_Hex_Command.SelectionStart, tb_Hex_Command.SelectionLength);

                for (int i = 0; i < command.Length; i += 3)
                {
                    try
                    {
                        char ch = (char)Int16.Parse(command.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                        if (!char.IsControl(ch))
                        {
                            ClipBoradString += ch;
                        }
                        else
                        {
                            ClipBoradString += "<0x" + command.Substring(i, 1) + command.Substring(i + 1, 1) + ">";
                        }
                    }
                    catch
                    {
                        ClipBoradString += "<0x" + command.Substring(i, 1) + command.Substring(i, 2) + ">";
                    }
                }

            }
            else
            {
                ClipBoradString = "";
            }
        }

        /// <summary>
        /// Removes any selection, then converts the stored ASCII form into "HH " groups with the
        /// same rules as UpdateHEX. The groups are inserted at the caret and the ASCII box is
        /// regenerated, with ProcessingCommand set so the hex TextChanged handler does no second
        /// conversion.
        /// </summary>
        private void Paste_HEX()
        {
            if (tb_Hex_Command.SelectionStart > -1 &&
                ClipBoradString != "")
            {
                Delete_HEX();

                String newCommand = "";

                char[] command = ClipBoradString.ToCharArray();

                for (int i = 0; i < command.Length; i++)
                {
                    char ch = command[i];

                    if (ch == '<' && IsLiteral1(command, i))
                    {
                        newCommand += "0" + command[i + 3] + " ";
                        i += 4;
                    }
                    else if (ch == '<' && IsLiteral2(command, i))
                    {
                        newCommand += command[i + 3].ToString() + command[i + 4] + " ";
                        i += 5;
                    }
                    else
                    {
                        byte[] data = BitConverter.GetBytes(ch);
                        newCommand += data[0].ToString("X2") + " ";
                    }
                }

                ProcessingCommand = true;

                tb_Hex_Command.Text = tb_Hex_Command.Text.Insert(tb_Hex_Command.SelectionStart, newCommand);

                UpdateASCII();

                ProcessingCommand = false;
            }
        }

        /// <summary>
        /// Returns false when there is no selection. Otherwise it removes text from the start of
        /// the group holding the selection start up to the original selection end. The end is not
        /// snapped here; MouseUp has already aligned it with SkipEnd.
        /// </summary>
        private bool Delete_HEX()
        {
            if (tb_Hex_Command.SelectionStart > -1 &&
                tb_Hex_Command.SelectionLength > 0)
            {
                int iBackup = tb_Hex_Command.SelectionStart;
                int iLengthBackup = tb_Hex_Command.SelectionLength;

                SkipStart();
                int dif = iBackup - tb_Hex_Command.SelectionStart;
                int length = tb_Hex_Command.SelectionLength + dif;

                tb_Hex_Command.Text = tb_Hex_Command.Text.Remove(tb_Hex_Command.SelectionStart, length);
                tb_Hex_Command.SelectionLength = 0;
                tb_Hex_Command.SelectionStart = iBackup;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts 0-9, a-f and A-F.
        /// </summary>
        private bool IsHEX(char value)
        {
            if (value >= '0' && value <= '9') return true;
            if (value >= 'a' && value <= 'f') return true;
            if (value >= 'A' && value <= 'F') return true;

            return false;
        }

        /// <summary>
        /// Keys.NumPad1 to Keys.NumPad6 have key values 97 to 102, the codes of 'a' to 'f', so
        /// without this mapping keypad 1 to 6 would type hex letters. Letter keys report upper-case
        /// codes and top-row digits report '0' to '9'.
        /// </summary>
        private char KeyToHexChar(KeyEventArgs e)
        {
            // Numeric keypad keys map to their digits.
            if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
                return (char)('0' + (e.KeyCode - Keys.NumPad0));
            }

            return (char)e.KeyValue;
        }

        /// <summary>
        /// Moves the caret onto a group and back to its start, then inserts the dialog's hex text
        /// and a space as a new group, and advances the caret by 3, one two-digit group. If the
        /// insert throws, the group is appended at the end. The ASCII box is then regenerated.
        /// </summary>
        private void SpecialChar_HEX()
        {
            SkipBlank(false);

            HSR_Display_SpecialChars dialog = new HSR_Display_SpecialChars();

            if (DialogResult.OK == dialog.ShowDialog())
            {
                ProcessingCommand = true;

                SkipStart();
                int startSelection = tb_Hex_Command.SelectionStart;

                try
                {
                    tb_Hex_Command.Text = tb_Hex_Command.Text.Insert(startSelection, dialog.NewByteHex + " ");
                    tb_Hex_Command.SelectionStart = startSelection + 3;
                }
                catch
                {
                    tb_Hex_Command.Text += dialog.NewByteHex + " ";
                    tb_Hex_Command.SelectionStart = startSelection + 3;
                }

                UpdateASCII();

                ProcessingCommand = false;
            }
        }


        #endregion

        /// <summary>
        /// Leaves edit mode before the selection moves and commits the box text into EditingCode,
        /// the code opened for editing. The selection is not cancelled, so AfterSelect then finds
        /// edit mode off and shows the new code.
        /// </summary>
        private void tc_Commands_BeforeSelect(Crownwood.DotNetMagic.Controls.TreeControl tc, Crownwood.DotNetMagic.Controls.CancelNodeEventArgs e)
        {
            if (tb_ASCII_Command.Enabled)
            {
                lb_SpecialCharPrompt.Visible = false;
                tb_ASCII_Command.Enabled = false;
                tb_ASCII_Command.BackColor = System.Drawing.SystemColors.Control;

                tb_Hex_Command.Enabled = tb_ASCII_Command.Enabled;
                tb_Hex_Command.BackColor = tb_ASCII_Command.BackColor;

                if (EditingCode != null)
                {
                    CommitEdits(EditingCode);
                }

                FileChanged = true;
            }
        }

        /// <summary>
        /// Refreshes the port list each time it opens. Newly enumerated COM names are appended, and
        /// listed names no longer reported are removed. The first entry is selected again only when
        /// something was removed, since the chosen port may be among the removed names.
        /// </summary>
        private void cb_ComPorts_DropDown(object sender, EventArgs e)
        {
            Ports.FindComPort();
            for (int i = 0; i < Ports.Ports.Count; i++)
            {
                String item = Ports.Ports[i].ToString();
                if (item.StartsWith("COM"))
                {
                    bool Match = false;
                    foreach (String value in cb_ComPorts.Items)
                    {
                        if (value == item)
                        {
                            Match = true;
                            break;
                        }
                    }

                    if (!Match)
                    {
                        cb_ComPorts.Items.Add(item);
                    }
                }
            }

            bool removedSomething = false;
            for (int i = cb_ComPorts.Items.Count - 1; i > -1; i--)
            {
                bool Match = false;
                String saReceiver = (String)cb_ComPorts.Items[i];

                foreach (String value in Ports.Ports)
                {
                    if (value == saReceiver)
                    {
                        Match = true;
                        break;
                    }
                }

                if (!Match)
                {
                    cb_ComPorts.Items.RemoveAt(i);
                    removedSomething = true;
                }
            }

            if (removedSomething && cb_ComPorts.Items.Count > 0)
            {
                cb_ComPorts.SelectedIndex = 0;
            }
        }


    }
}
