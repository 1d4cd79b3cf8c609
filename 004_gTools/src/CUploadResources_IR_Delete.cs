/*
 * Lets the user pick one file from the IR or Serial resource library and remove it, first from the
 * resources database and then from the local library. The constructor fills the tree from the
 * library that the display type selects and prunes empty branches. The Delete button takes the
 * selected node's Tag as the database id, asks for confirmation and deletes the row. On success it
 * removes the matching library path and sets the dialog result to OK.
 */
using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Devart.Data.MySql;

namespace gTools
{
    public partial class CUploadResources_IR_Delete : Form
    {
        private CConfigData ConfigData;
        private DisplayType DisType;

        public CUploadResources_IR_Delete(CConfigData c, DisplayType t)
        {
            DisType  = t;
            ConfigData = c;
            InitializeComponent();

            switch (DisType)
            {
                case DisplayType.IR:
                    ConfigData.IRLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, false);
                    break;
                case DisplayType.Serial:
                    ConfigData.SerialLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, false);
                    break;
            }

            // Pruning starts at the first root node only.
            ConfigData.RemoveEmptyNodes(tc_Tree.Nodes[0]);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (tc_Tree.SelectedNode != null)
            {
                // Nodes without a Tag are ignored; a tagged node's Tag is unboxed as the integer
                // row id.
                if (tc_Tree.SelectedNode.Tag != null)
                {
                    switch (DisType)
                    {
                        case DisplayType.IR:
                            if (DeleteFile((int)tc_Tree.SelectedNode.Tag,"ir_table", LibraryType.IR) == true)
                            {
                                Node mfgNode = tc_Tree.SelectedNode.Parent;
                                Node typeNode = mfgNode.Parent;
                                // The path is built from the node and its two ancestors: type
                                // Video, manufacturer X and file Y give IR Library\Video\X\Y. The
                                // selected node must therefore sit two levels below a type node.
                                string s = @"IR Library\" + typeNode.Text + @"\" + mfgNode.Text + @"\" + tc_Tree.SelectedNode.Text;
                                ConfigData.IRLibrary.DeleteFile(s, true);
                                this.DialogResult = DialogResult.OK;

                            }
                            break;
                        case DisplayType.Serial:
                            if (DeleteFile((int)tc_Tree.SelectedNode.Tag,"serial_table", LibraryType.Serial) == true)
                            {
                                Node mfgNode = tc_Tree.SelectedNode.Parent;
                                Node typeNode = mfgNode.Parent;
                                string s = @"Serial Library\" + typeNode.Text + @"\" + mfgNode.Text + @"\" + tc_Tree.SelectedNode.Text;
                                ConfigData.SerialLibrary.DeleteFile(s, true);
                                this.DialogResult = DialogResult.OK;
                            }
                            break;
                    }
                }
            }
        }

        private bool DeleteFile(int id, string lib, LibraryType type)
        {
            bool ok = false;
            if (MessageBox.Show("Are you sure you want to remove this file from the library?", "confirm removal", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Table name and id are joined into the statement, so id 42 on serial_table yields
                // delete from serial_table WHERE IDD = 42.
                MySqlCommand cmd = ConfigData.Resources_CreateCommand("delete from " + lib + " WHERE IDD = " + id.ToString());
                try
                {
                    ConfigData.Resources_Open();
                    cmd.ExecuteNonQuery();
                    // ok is set before the library table update, so if that update throws, the
                    // error message still shows but the method returns true.
                    ok = true;
                    ConfigData.PostFile_UpdateLibraryTable(type);
                }
                catch
                {
                    MessageBox.Show("Error encountered during INSERT operation.");
                }
                // Runs after both success and a caught failure, so the connection opened above is
                // closed either way.
                ConfigData.Resources_Close();
            }

            return ok;
        }
    }
}
