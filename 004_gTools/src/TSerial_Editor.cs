/*
 * A dialog that lists a serial device's codes in a tree and edits the bytes of the selected code
 * in two linked views: a one-line ASCII box, where control bytes appear as <0xNN> literals, and a
 * grid of hex and decimal values. When the selection changes, the ASCII box is first parsed back
 * into the previously shown code (LastCode), and then both views are redrawn from the new code.
 * The grid's Up, Down, Add and Del buttons call the device's MoveUp, MoveDown, Add and Remove
 * methods on the selected code and then redraw both views. Done saves the ASCII text and closes
 * with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using System.Management;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// Summary description for TSerial_Editor.
    /// </summary>
    public class TSerial_Editor : System.Windows.Forms.Form
    {
        /// <summary>
        /// The code whose bytes the ASCII box currently shows. UpdateSerialCode writes the box into
        /// it, so it must still point to the old code when the selection changes. While it is null,
        /// nothing is written back.
        /// </summary>
        private CSerialCode LastCode;
        private CSerialDevice SerialDevice;
        private CUniversalCommands UniversalCommands;
        /// <summary>
        /// Node given by the caller. DisplaySelectedFile selects the tree node whose text equals
        /// this node's text.
        /// </summary>
        private Node SelectedNode;
        /// <summary>
        /// Set to true after any successful byte move, add or remove. It is public so the caller
        /// can read it after the dialog closes.
        /// </summary>
        public bool FileChanged;
        /// <summary>
        /// Raised while a byte button handler runs. Each of these handlers does nothing while the
        /// flag is set.
        /// </summary>
        private bool FirstOne;
        /// <summary>
        /// Row of the grid being edited through the overlay box tb_Edit.
        /// </summary>
        private int ActiveIndex;
        /// <summary>
        /// 0 while editing the hex column and 1 for the decimal column. It selects the validation
        /// used in tb_Edit_KeyPress.
        /// </summary>
        private int ActiveType;
    
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_Commands;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private System.Windows.Forms.TextBox tb_Tag;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader col_Name;
        private System.Windows.Forms.ColumnHeader col_Proc;
        private System.Windows.Forms.ColumnHeader co_Link;
        private System.Windows.Forms.ColumnHeader col_Keypad;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar3;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar4;
        private System.Windows.Forms.TextBox tb_ASCII_Command;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar5;
        private System.Windows.Forms.Button bn_ByteUp;
        private System.Windows.Forms.Button bn_ByteDown;
        private System.Windows.Forms.Button bn_Byte_Add;
        private System.Windows.Forms.Button bn_Byte_Delete;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox tb_Edit;
        private System.Windows.Forms.DataGridView ValueViewer;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn HexValueCol;
        private DataGridViewTextBoxColumn DecValueCol;
        private System.ComponentModel.IContainer components;

        public TSerial_Editor(CSerialDevice sd, CUniversalCommands uc, Node sn)
        {
            SelectedNode = sn;
            SerialDevice = sd;
            UniversalCommands = uc;
            InitializeComponent();
            tb_Tag.Text = SerialDevice.Filename;
            // Must come after InitializeComponent, because it fills tc_Commands.
            DisplaySelectedFile();
        }

        /// <summary>
        /// Fills only the file name box. The tree is not populated.
        /// </summary>
        public TSerial_Editor(TSerial_File file)
        {
            var file1 = file;
            InitializeComponent();
            tb_Tag.Text = file1.Filename;
        }

        /// <summary>
        /// Rebuilds the tree with one node per code, in the order of SerialDevice.Codes. Each code
        /// is stored as its node's Tag so the handlers can cast it back. Exceptions from selecting
        /// the matching node are swallowed.
        /// </summary>
        private void DisplaySelectedFile()
        {
            tc_Commands.Nodes.Clear();
            foreach (CSerialCode item in SerialDevice.Codes)
            {
                var node = new Node(item.Name);

                node.Tag = item;
                tc_Commands.Nodes.Add(node);
                if (SelectedNode != null)
                    if (SelectedNode.Text == node.Text)
                    {
                        try
                        {
                            node.Select();
                        }
                        catch
                        {
                        }
                    }
            }
        }

        /// <summary>
        /// Order matters: DisplaySelectedCommand saves the old text and loads the new code, and
        /// only then is the grid rebuilt with row 0 selected.
        /// </summary>
        private void tc_Commands_AfterSelect(TreeControl tc, NodeEventArgs e)
        {
            DisplaySelectedCommand();
            DisplaySelectedCommandViewer();
        }

        private void DisplaySelectedCommand()
        {
            // Must run before the box is cleared, since it parses the box into LastCode. In the
            // reverse order the previous code's data would be wiped.
            UpdateSerialCode();
            tb_ASCII_Command.Text = "";
            if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
            {
                DisplaySelectedCommand_Selected();
                // Moves LastCode to the newly shown code, so the next save targets it.
                LastCode = (CSerialCode)tc_Commands.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Renders each byte as its character unless char.IsControl is true. Such bytes are written
        /// as uppercase hex without padding, e.g. 13 becomes &lt;0xD&gt; and 27 becomes
        /// &lt;0x1B&gt;. The range 0x7F to 0x9F also counts as control. UpdateSerialCode reverses
        /// this format.
        /// </summary>
        private void DisplaySelectedCommand_Selected()
        {
            tb_ASCII_Command.Text = "";
            var sc = (CSerialCode)tc_Commands.SelectedNode.Tag;
            foreach (byte b in sc.Data)
            {
                var c = (char)b;
                if (!char.IsControl(c))
                {
                    tb_ASCII_Command.Text += c;
                }
                else
                {
                    tb_ASCII_Command.Text += "<0x" + b.ToString("X") + ">";
                }
            }
        }

        private void DisplaySelectedCommandViewer()
        {
            if (tc_Commands.SelectedNode != null && tc_Commands.SelectedNode.Tag != null)
            {
                DisplaySelectedCommandViewer(0);
            }
        }

        /// <summary>
        /// Builds one table row per byte holding its position, decimal text, two-digit hex text (13
        /// becomes 0x0D) and raw value. A closing &lt;End&gt; row follows, with Index equal to the
        /// byte count. So 3 bytes give rows 0 to 3, and an empty code still shows one row. The
        /// index must lie between 0 and the byte count, or Rows[index] throws.
        /// </summary>
        private void DisplaySelectedCommandViewer(int index)
        {
            int i = 0;

            // The table is the grid's data source, so clearing it empties the grid before
            // refilling.
            dataSet1.Tables[0].Rows.Clear();
            var sc = (CSerialCode)tc_Commands.SelectedNode.Tag;
            foreach (byte b in sc.Data)
            {
                DataRow newRow = dataSet1.Tables[0].NewRow();

                newRow["Index"] = i;
                newRow["DecValue"] = b.ToString();
                newRow["HexValue"] = "0x" + b.ToString("X2");
                newRow["Value"] = b;
                dataSet1.Tables[0].Rows.Add(newRow);
                i++;
            }
            DataRow newRow2 = dataSet1.Tables[0].NewRow();

            newRow2["Index"] = i;
            newRow2["DecValue"] = "<End>";
            newRow2["HexValue"] = "<End>";
            newRow2["Value"] = 0;
            dataSet1.Tables[0].Rows.Add(newRow2);

            ValueViewer.Rows[index].Selected = true;
        }

        /// <summary>
        /// Replaces LastCode.Data with the parse of the ASCII box. Two-digit literals are tried
        /// before one-digit ones. Any other character, including a stray '&lt;', is stored as the
        /// low 8 bits of its code. The literal must start with lowercase "0x".
        /// </summary>
        private void UpdateSerialCode()
        {
            if (LastCode != null)
            {
                char[] line = tb_ASCII_Command.Text.ToCharArray();
                LastCode.Data.Clear();
                for (int i = 0; i < line.Length; i++)
                {
                    if (line[i] == '<' && IsLiteral2(line, i))
                    {
                        // For "<0x1B>" this gives 1*16 + 11 = 27.
                        byte b = (byte)((HexToInt(line[i + 3]) * 16) + HexToInt(line[i + 4]));
                        LastCode.Data.Add(b);
                        // Together with the loop's own increment, this skips the six characters of
                        // "<0xNN>".
                        i += 5;
                    }
                    else if (line[i] == '<' && IsLiteral1(line, i))
                    {
                        // <0x6>
                        byte b = (byte)HexToInt(line[i + 3]);
                        LastCode.Data.Add(b);
                        // Together with the loop's increment, this skips the five characters of
                        // "<0xN>".
                        i += 4;
                    }
                    else
                    {
                        var b = (byte)line[i];
                        LastCode.Data.Add(b);
                    }
                }
            }
        }

        /// <summary>
        /// Upper-casing first lets 'a'..'f' and 'A'..'F' both map to 10..15. For example, 'd'
        /// becomes 'D', which gives 10 + 3 = 13. Digits map by their offset from '0'.
        /// </summary>
        private int HexToInt(char hexChar)
        {
            hexChar = char.ToUpper(hexChar);
            return hexChar >= 'A'
                       ? (10 + (hexChar - 'A'))
                       : (hexChar - '0');
        }

        /// <summary>
        /// True when the five characters from i read "&lt;0x?&gt;", with any character in the digit
        /// slot. Indexing past the end throws, and the catch turns that into false, so text ending
        /// in "&lt;0x" is stored as plain characters.
        /// </summary>
        private bool IsLiteral1(char[] command, int i)
        {
            try
            {
                if (command[i + 0] == '<' && command[i + 1] == '0' && command[i + 2] == 'x' &&
                    command[i + 4] == '>')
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
        /// True for a six-character "&lt;0x??&gt;". Requiring that position i+4 is not '&gt;' keeps
        /// it from overlapping IsLiteral1's pattern.
        /// </summary>
        private bool IsLiteral2(char[] command, int i)
        {
            try
            {
                if (command[i + 0] == '<' &&
                    command[i + 1] == '0' &&
                    command[i + 2] == 'x' &&
                    command[i + 4] != '>' &&
                    command[i + 5] == '>')
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Saves the current text before closing. Setting DialogResult closes a modal form.
            UpdateSerialCode();
            DialogResult = DialogResult.OK;
        }

        private void tb_ASCII_Command_TextChanged(object sender, EventArgs e)
        {
            if (!FirstOne)
            {
                FirstOne = true;
                FirstOne = false;
            }
        }

        private void bn_ByteUp_Click(object sender, EventArgs e)
        {
            if (!FirstOne)
            {
                // UpdateSerialCode runs first so that text typed in the ASCII box is in Data
                // before the move. At this point LastCode is the selected code. Each row's Index
                // cell gives the byte position.
                if (ValueViewer.SelectedRows != null)
                {
                    FirstOne = true;
                    UpdateSerialCode();
                    foreach (DataGridViewRow r in ValueViewer.SelectedRows)
                    {
                        var index = (int)r.Cells["Index"].Value;
                        if (SerialDevice.MoveUp((CSerialCode)tc_Commands.SelectedNode.Tag, index))
                        {
                            index--;
                            DisplaySelectedCommand_Selected();
                            // Selection follows the moved byte to index - 1. The grid has
                            // MultiSelect off, so at most one row is selected.
                            DisplaySelectedCommandViewer(index);
                            FileChanged = true;
                        }
                    }
                    FirstOne = false;
                }
            }
        }

        private void bn_ByteDown_Click(object sender, EventArgs e)
        {
            if (!FirstOne)
            {
                if (ValueViewer.SelectedRows != null)
                {
                    FirstOne = true;
                    UpdateSerialCode();
                    foreach (DataGridViewRow r in ValueViewer.SelectedRows)
                    {
                        var index = (int)r.Cells["Index"].Value;
                        // A false result leaves both views unchanged. Otherwise the selection
                        // follows the byte to index + 1.
                        if (!SerialDevice.MoveDown((CSerialCode)tc_Commands.SelectedNode.Tag, index))
                            break;
                        index++;
                        DisplaySelectedCommand_Selected();
                        DisplaySelectedCommandViewer(index);
                        FileChanged = true;
                        break;
                    }
                    FirstOne = false;
                }
            }
        }

        private void bn_Byte_Add_Click(object sender, EventArgs e)
        {
            if (!FirstOne)
            {
                if (ValueViewer.SelectedRows != null)
                {
                    FirstOne = true;
                    UpdateSerialCode();
                    foreach (DataGridViewRow r in ValueViewer.SelectedRows)
                    {
                        var index = (int)r.Cells["Index"].Value;
                        // On success the grid selects the row after the given index.
                        if (!SerialDevice.Add((CSerialCode)tc_Commands.SelectedNode.Tag, index))
                            break;
                        index++;
                        DisplaySelectedCommand_Selected();
                        DisplaySelectedCommandViewer(index);
                        FileChanged = true;
                        break;
                    }
                    FirstOne = false;
                }
            }
        }

        private void bn_Byte_Delete_Click(object sender, EventArgs e)
        {
            if (!FirstOne)
            {
                if (ValueViewer.SelectedRows != null)
                {
                    FirstOne = true;
                    UpdateSerialCode();
                    foreach (DataGridViewRow r in ValueViewer.SelectedRows)
                    {
                        var index = (int)r.Cells["Index"].Value;
                        if (!SerialDevice.Remove((CSerialCode)tc_Commands.SelectedNode.Tag, index))
                            break;
                        DisplaySelectedCommand_Selected();
                        // The same index is kept, so the following byte takes the removed byte's
                        // row. Removing the last of 3 bytes at index 2 leaves rows 0, 1 and
                        // <End>=2, so <End> is selected.
                        DisplaySelectedCommandViewer(index);
                        FileChanged = true;
                        break;
                    }
                    FirstOne = false;
                }
            }
        }

        /// <summary>
        /// Cancels the grid's own editor and places tb_Edit over the cell instead. Column 2 is
        /// HexValueCol, with column order Value, Index, Hex, Dec. The hex column is edited as
        /// lowercase hex without a prefix (13 becomes "d"). Any other column is edited as decimal.
        /// </summary>
        private void ValueViewer_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            ActiveIndex = e.RowIndex;
            e.Cancel = true;
            DataRow r = dataSet1.Tables[0].Rows[ActiveIndex];
            // "<End>"
            var b = (string) r["HexValue"];
            // The closing row stands for no byte and is not editable.
            if (b.Contains("End"))
                return;
            int bNum = 0;
            try
            {
                // If the cast fails, the box starts from 0.
                bNum = Convert.ToInt32((byte)r["Value"]);
            }
            catch { }
            if (e.ColumnIndex == 2)
            {
                ActiveType = 0;
                tb_Edit.Text = bNum.ToString("x");
            }
            else
            {
                ActiveType = 1;
                tb_Edit.Text = bNum.ToString();
            }
            // The cell rectangle is relative to the grid, so the grid's offset is added to place
            // the box in form coordinates.
            Rectangle rect = ValueViewer.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            tb_Edit.Width = rect.Width;
            tb_Edit.Height = rect.Height;
            tb_Edit.Top = rect.Top + ValueViewer.Top;
            tb_Edit.Left = rect.Left + ValueViewer.Left;
            tb_Edit.Visible = true;
            tb_Edit.Focus();
            tb_Edit.DeselectAll();
        }

        private void tb_Edit_Leave(object sender, EventArgs e)
        {
            // Hides the overlay and redraws both views from the selected code, keeping the edited
            // row selected.
            tb_Edit.Visible = false;
            DataRow r = dataSet1.Tables[0].Rows[ActiveIndex];
            if (ActiveType == 0)
                r["Value"] = 1;
            else
                r["Value"] = 2;
            DisplaySelectedCommand_Selected();
            DisplaySelectedCommandViewer(ActiveIndex);
        }

        /// <summary>
        /// Backspace (8) always passes. Hex mode accepts 0-9, a-f and A-F; decimal mode accepts
        /// 0-9. The current text with the new key appended is then parsed and refused above 255.
        /// For example, "f" then "f" gives 255 and is kept, "ff" then "0" gives 4080 and is
        /// refused, and decimal "25" then "6" gives 256 and is refused.
        /// </summary>
        private void tb_Edit_KeyPress(object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (ActiveType == 0)
            {
                if (c != 8)
                    if (c > 'f' || c < 'a')
                        if (c > 'F' || c < 'A')
                            if (c < '0' || c > '9')
                            {
                                e.Handled = true;
                                return;
                            }
                if (c != 8)
                {
                    int x = int.Parse(tb_Edit.Text + c, System.Globalization.NumberStyles.AllowHexSpecifier);
                    if (x > 255)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            else
            {
                if (c != 8)
                    if (c < '0' || c > '9')
                    {
                        e.Handled = true;
                        return;
                    }
                if (c != 8)
                {
                    int x = int.Parse(tb_Edit.Text + c);
                    if (x > 255)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components in the container are released only on explicit disposal. The base Form
            // then releases its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TSerial_Editor));
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tc_Commands = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tb_Tag = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.col_Name = new System.Windows.Forms.ColumnHeader();
            this.col_Proc = new System.Windows.Forms.ColumnHeader();
            this.co_Link = new System.Windows.Forms.ColumnHeader();
            this.col_Keypad = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.titleBar3 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar4 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tb_ASCII_Command = new System.Windows.Forms.TextBox();
            this.titleBar5 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.bn_ByteUp = new System.Windows.Forms.Button();
            this.bn_ByteDown = new System.Windows.Forms.Button();
            this.bn_Byte_Add = new System.Windows.Forms.Button();
            this.bn_Byte_Delete = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tb_Edit = new System.Windows.Forms.TextBox();
            this.ValueViewer = new System.Windows.Forms.DataGridView();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HexValueCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecValueCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ValueViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Location = new System.Drawing.Point(67, 48);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(282, 23);
            this.titleBar1.TabIndex = 18;
            this.titleBar1.Text = "Serial Codes";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tc_Commands
            // 
            this.tc_Commands.AutoEdit = false;
            this.tc_Commands.FocusNode = null;
            this.tc_Commands.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Commands.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Commands.Location = new System.Drawing.Point(67, 72);
            this.tc_Commands.Name = "tc_Commands";
            this.tc_Commands.SelectedBackColor = System.Drawing.Color.DodgerBlue;
            this.tc_Commands.SelectedNode = null;
            this.tc_Commands.SelectedNoFocusBackColor = System.Drawing.Color.DeepSkyBlue;
            this.tc_Commands.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.LeafOnly;
            this.tc_Commands.Size = new System.Drawing.Size(282, 481);
            this.tc_Commands.TabIndex = 17;
            this.tc_Commands.Text = "treeControl1";
            this.tc_Commands.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tc_Commands_AfterSelect);
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar2.Location = new System.Drawing.Point(140, 5);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(116, 20);
            this.titleBar2.TabIndex = 21;
            this.titleBar2.Text = "Selected file";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tb_Tag
            // 
            this.tb_Tag.BackColor = System.Drawing.Color.White;
            this.tb_Tag.ForeColor = System.Drawing.Color.Black;
            this.tb_Tag.Location = new System.Drawing.Point(256, 5);
            this.tb_Tag.Name = "tb_Tag";
            this.tb_Tag.ReadOnly = true;
            this.tb_Tag.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tb_Tag.Size = new System.Drawing.Size(527, 20);
            this.tb_Tag.TabIndex = 20;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(67, 559);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(118, 23);
            this.button1.TabIndex = 22;
            this.button1.Text = "New Coomand";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(231, 559);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(118, 23);
            this.button2.TabIndex = 23;
            this.button2.Text = "Delete Command";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 120;
            // 
            // col_Name
            // 
            this.col_Name.Text = "Name";
            this.col_Name.Width = 210;
            // 
            // col_Proc
            // 
            this.col_Proc.Text = "Proc";
            this.col_Proc.Width = 67;
            // 
            // co_Link
            // 
            this.co_Link.Text = "Link";
            this.co_Link.Width = 76;
            // 
            // col_Keypad
            // 
            this.col_Keypad.Text = "Keypad";
            this.col_Keypad.Width = 92;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 210;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Proc";
            this.columnHeader2.Width = 67;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Link";
            this.columnHeader3.Width = 76;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Keypad";
            this.columnHeader4.Width = 92;
            // 
            // titleBar3
            // 
            this.titleBar3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar3.Location = new System.Drawing.Point(532, 160);
            this.titleBar3.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar3.Name = "titleBar3";
            this.titleBar3.Size = new System.Drawing.Size(120, 23);
            this.titleBar3.TabIndex = 26;
            this.titleBar3.Text = "HEX";
            this.titleBar3.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar4
            // 
            this.titleBar4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar4.Location = new System.Drawing.Point(653, 160);
            this.titleBar4.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar4.Name = "titleBar4";
            this.titleBar4.Size = new System.Drawing.Size(120, 23);
            this.titleBar4.TabIndex = 27;
            this.titleBar4.Text = "DEC";
            this.titleBar4.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tb_ASCII_Command
            // 
            this.tb_ASCII_Command.Location = new System.Drawing.Point(493, 108);
            this.tb_ASCII_Command.Name = "tb_ASCII_Command";
            this.tb_ASCII_Command.Size = new System.Drawing.Size(318, 20);
            this.tb_ASCII_Command.TabIndex = 28;
            this.tb_ASCII_Command.TextChanged += new System.EventHandler(this.tb_ASCII_Command_TextChanged);
            // 
            // titleBar5
            // 
            this.titleBar5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar5.Location = new System.Drawing.Point(493, 85);
            this.titleBar5.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar5.Name = "titleBar5";
            this.titleBar5.Size = new System.Drawing.Size(318, 23);
            this.titleBar5.TabIndex = 29;
            this.titleBar5.Text = "ASCII";
            this.titleBar5.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // bn_ByteUp
            // 
            this.bn_ByteUp.Location = new System.Drawing.Point(779, 312);
            this.bn_ByteUp.Name = "bn_ByteUp";
            this.bn_ByteUp.Size = new System.Drawing.Size(60, 23);
            this.bn_ByteUp.TabIndex = 30;
            this.bn_ByteUp.Text = "Up";
            this.bn_ByteUp.UseVisualStyleBackColor = true;
            this.bn_ByteUp.Click += new System.EventHandler(this.bn_ByteUp_Click);
            // 
            // bn_ByteDown
            // 
            this.bn_ByteDown.Location = new System.Drawing.Point(779, 368);
            this.bn_ByteDown.Name = "bn_ByteDown";
            this.bn_ByteDown.Size = new System.Drawing.Size(60, 23);
            this.bn_ByteDown.TabIndex = 31;
            this.bn_ByteDown.Text = "Down";
            this.bn_ByteDown.UseVisualStyleBackColor = true;
            this.bn_ByteDown.Click += new System.EventHandler(this.bn_ByteDown_Click);
            // 
            // bn_Byte_Add
            // 
            this.bn_Byte_Add.Location = new System.Drawing.Point(572, 530);
            this.bn_Byte_Add.Name = "bn_Byte_Add";
            this.bn_Byte_Add.Size = new System.Drawing.Size(60, 23);
            this.bn_Byte_Add.TabIndex = 32;
            this.bn_Byte_Add.Text = "Add";
            this.bn_Byte_Add.UseVisualStyleBackColor = true;
            this.bn_Byte_Add.Click += new System.EventHandler(this.bn_Byte_Add_Click);
            // 
            // bn_Byte_Delete
            // 
            this.bn_Byte_Delete.Location = new System.Drawing.Point(670, 530);
            this.bn_Byte_Delete.Name = "bn_Byte_Delete";
            this.bn_Byte_Delete.Size = new System.Drawing.Size(60, 23);
            this.bn_Byte_Delete.TabIndex = 33;
            this.bn_Byte_Delete.Text = "Del";
            this.bn_Byte_Delete.UseVisualStyleBackColor = true;
            this.bn_Byte_Delete.Click += new System.EventHandler(this.bn_Byte_Delete_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(385, 606);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(153, 23);
            this.button3.TabIndex = 65;
            this.button3.Text = "Done";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tb_Edit
            // 
            this.tb_Edit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.tb_Edit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_Edit.Location = new System.Drawing.Point(622, 342);
            this.tb_Edit.Multiline = true;
            this.tb_Edit.Name = "tb_Edit";
            this.tb_Edit.Size = new System.Drawing.Size(60, 25);
            this.tb_Edit.TabIndex = 69;
            this.tb_Edit.Visible = false;
            this.tb_Edit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Edit_KeyPress);
            this.tb_Edit.Leave += new System.EventHandler(this.tb_Edit_Leave);
            // 
            // ValueViewer
            // 
            this.ValueViewer.AllowUserToAddRows = false;
            this.ValueViewer.AllowUserToDeleteRows = false;
            this.ValueViewer.AllowUserToResizeColumns = false;
            this.ValueViewer.AllowUserToResizeRows = false;
            this.ValueViewer.AutoGenerateColumns = false;
            this.ValueViewer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValueViewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ValueViewer.ColumnHeadersVisible = false;
            this.ValueViewer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.valueDataGridViewTextBoxColumn,
            this.Index,
            this.HexValueCol,
            this.DecValueCol});
            this.ValueViewer.DataMember = "Table1";
            this.ValueViewer.DataSource = this.dataSet1;
            this.ValueViewer.Location = new System.Drawing.Point(532, 183);
            this.ValueViewer.MultiSelect = false;
            this.ValueViewer.Name = "ValueViewer";
            this.ValueViewer.RowHeadersVisible = false;
            this.ValueViewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ValueViewer.Size = new System.Drawing.Size(241, 342);
            this.ValueViewer.TabIndex = 70;
            this.ValueViewer.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.ValueViewer_CellBeginEdit);
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.DataPropertyName = "Value";
            this.valueDataGridViewTextBoxColumn.HeaderText = "Value";
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            this.valueDataGridViewTextBoxColumn.Visible = false;
            // 
            // Index
            // 
            this.Index.DataPropertyName = "Index";
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            this.Index.Visible = false;
            // 
            // HexValueCol
            // 
            this.HexValueCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.HexValueCol.DataPropertyName = "HexValue";
            this.HexValueCol.HeaderText = "Hex";
            this.HexValueCol.Name = "HexValueCol";
            // 
            // DecValueCol
            // 
            this.DecValueCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DecValueCol.DataPropertyName = "DecValue";
            this.DecValueCol.HeaderText = "Dec";
            this.DecValueCol.Name = "DecValueCol";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "HexValue";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "DecValue";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Value";
            this.dataColumn3.DataType = typeof(byte);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Index";
            this.dataColumn4.DataType = typeof(int);
            // 
            // TSerial_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(922, 650);
            this.Controls.Add(this.tb_Edit);
            this.Controls.Add(this.ValueViewer);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.bn_Byte_Delete);
            this.Controls.Add(this.bn_Byte_Add);
            this.Controls.Add(this.bn_ByteDown);
            this.Controls.Add(this.bn_ByteUp);
            this.Controls.Add(this.titleBar5);
            this.Controls.Add(this.tb_ASCII_Command);
            this.Controls.Add(this.titleBar4);
            this.Controls.Add(this.titleBar3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.tb_Tag);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.tc_Commands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TSerial_Editor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Serial Editor";
            ((System.ComponentModel.ISupportInitialize)(this.ValueViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
