/*
 * Opens an editor for one submitted file and lets the user post or reject the submission that a
 * grid row describes. The constructor keeps the config object, the command object and the row. By
 * type number it then adds an HIR_Display (1) or an HSR_Display (3) to the left panel and loads
 * the file into it. Post runs SafetyCheck on whichever display exists and reads the row's cells.
 * It passes them to ConfigData.PostFile_IR or PostFile_Serial according to the library name and
 * shows an error box when that returns false. Reject marks the row's ID with status "R", and
 * Cancel closes the form with DialogResult.Cancel.
 */
using SyroTix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace gTools
{
    //===============================================
    /// <summary>
    /// Used to edit and submit post the HIR or HSR File.
    /// </summary>
    public partial class CSubmitFiles_Edit_Files : Form
    {
        /// <summary>
        /// At most one of the two displays is created, chosen by Type; the other stays null, and
        /// the Post handler tells them apart by null checks.
        /// </summary>
        private HIR_Display uc_HIR_Display;
        private HSR_Display uc_HSR_Display;

        //So we can get to the config and universal commands.
        private CConfigData ConfigData;
        private CUniversalCommands UniversalCommands;

        //Selected Row
        private DataGridViewRow SelectedRow;
        /// <summary>
        /// 1 loads an HIR display and 3 loads a serial display. 2, or any other value, creates no
        /// display and keeps the designer title.
        /// </summary>
        private int Type;

        //====================================================

        /// <summary>
        /// Normal Constructor.
        /// </summary>
        public CSubmitFiles_Edit_Files(CConfigData c, CUniversalCommands u, int type, string filename, DataGridViewRow s)
        {
            // The row is read only when Post or Reject is clicked; its cells must carry the column
            // names used there.
            SelectedRow = s;
            Type = type;

            UniversalCommands = u;
            ConfigData = c;


            // This must run before the switch, because the Create methods add their control to
            // pn_Library_WorkingArea, which is built here.
            InitializeComponent();

            switch (Type)
            {
                case 1: //HIR File type
                    Create_HIR_Display();
                    uc_HIR_Display.SetFile(filename, true);
                    // Replaces the designer title, "Edit HIR files", with the single-file wording.
                    this.Text = "Edit HIR file";
                    break;

                case 2:
                    break;

                case 3://Serial File
                    Create_HSR_Display();
                    uc_HSR_Display.SetFile(filename, true);
                    this.Text = "Edit serial file (HL format)";
                    break;
            }
        }

        //====================================================
        #region Support Routines
        //==============================================
        private void Create_HIR_Display()
        {
            // The null check means repeated calls add only one display to the panel.
            if (uc_HIR_Display == null)
            {
                uc_HIR_Display = new HIR_Display(UniversalCommands, ConfigData);
                uc_HIR_Display.Anchor = AnchorStyles.Top;
                uc_HIR_Display.Location = new System.Drawing.Point(-2,6);
                uc_HIR_Display.Name = "uc_HIR_Display";
                uc_HIR_Display.Size = new System.Drawing.Size(650, 700);
                uc_HIR_Display.TabIndex = 6;
                uc_HIR_Display.Visible = true;

                // With Fill docking, the panel sizes the control once it is added, so the Location
                // and Size above do not decide its final bounds.
                uc_HIR_Display.Dock = DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_HIR_Display);
            }
        }
        //==============================================
        private void Destroy_HIR_Display()
        {
            if (uc_HIR_Display != null)
            {
                // SafetyCheck runs while the display is still in the panel, before it is removed
                // and disposed.
                uc_HIR_Display.SafetyCheck();
                pn_Library_WorkingArea.Controls.Remove(uc_HIR_Display);

                uc_HIR_Display.Dispose();
                // Clearing the field lets Create_HIR_Display build a new display and makes Post
                // skip this one.
                uc_HIR_Display = null;
            }
        }
        //==============================================
        private void Create_HSR_Display()
        {
            if (uc_HSR_Display == null)
            {
                uc_HSR_Display = new HSR_Display(UniversalCommands, ConfigData);
                uc_HSR_Display.Anchor = AnchorStyles.Top;
                uc_HSR_Display.Location = new System.Drawing.Point(-2, 6);
                uc_HSR_Display.Name = "uc_HSR_Display";
                uc_HSR_Display.Size = new System.Drawing.Size(650, 700);
                uc_HSR_Display.TabIndex = 6;
                uc_HSR_Display.Visible = true;

                uc_HSR_Display.Dock = DockStyle.Fill;

                pn_Library_WorkingArea.Controls.Add(uc_HSR_Display);
            }
        }
        //==============================================
        private void Destroy_HSR_Display()
        {
            if (uc_HSR_Display != null)
            {
                uc_HSR_Display.SafetyCheck();
                pn_Library_WorkingArea.Controls.Remove(uc_HSR_Display);

                uc_HSR_Display.Dispose();
                uc_HSR_Display = null;
            }
        }
        #endregion
        //====================================================
        #region Evets
        private void bt_Post_Click(object sender, EventArgs e)
        {
            // Both checks are needed, since either display, or neither, may exist depending on
            // Type.
            if (uc_HIR_Display != null)
            {
                uc_HIR_Display.SafetyCheck();
            }

            if (uc_HSR_Display != null)
            {
                uc_HSR_Display.SafetyCheck();
            }

            //Check
            int ID = Convert.ToInt32(SelectedRow.Cells["ID_Col"].Value);
            // These casts need the cells to hold strings or null; any other value type throws
            // InvalidCastException.
            string Filename = (string)SelectedRow.Cells["Filename_Col"].Value;
            string Company = (string)SelectedRow.Cells["Company_Col"].Value;
            string Category = (string)SelectedRow.Cells["Category_Col"].Value;
            string Date = (string)SelectedRow.Cells["Date_Col"].Value;
            string Library = (string)SelectedRow.Cells["Library_Col"].Value;
            string SubmittedBy = (string)SelectedRow.Cells["SubmittedBy_Col"].Value;
            // When the override box is checked, the submitter ID from the row is replaced by "0".
            if (cb_SubmitOverride.Checked) SubmittedBy = "0";

            // "IR" rows post as HIR files and "Serial" rows as HSR files. Any other library name
            // posts nothing and shows no message.
            if (Library == "IR")//This is weird, but its HIR files...
            {
                // Only a false return is reported; success gives no message, and the form stays
                // open.
                if (ConfigData.PostFile_IR(Filename, Company, Category, Date, ID, SubmittedBy) == false)
                {
                    MessageBox.Show("Not fully processed.", "Submit Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (Library == "Serial") // Its really HSR file.
            {
                if (ConfigData.PostFile_Serial(Filename, Company, Category, Date, ID, SubmittedBy) == false)
                {
                    MessageBox.Show("Not fully processed.", "Submit Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void bt_Reject_Click(object sender, EventArgs e)
        {
            //Rejected

            int ID = Convert.ToInt32(SelectedRow.Cells["ID_Col"].Value);
    
            // The ID goes back as text together with status "R"; the form stays open afterwards.
            ConfigData.SetSubmitStatus(ID.ToString(), "R");
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog and returns Cancel to the
            // caller.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion
    }
}
