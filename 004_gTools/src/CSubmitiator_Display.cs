/*
 * Lists the submissions waiting for review in a read-only grid and opens one for review.
 * LoadSubmissions refills the grid from a query run between Resources_Open and Resources_Close.
 * Review fetches the row's file through ConfigData, shows the editor modally with the row itself,
 * then reloads the list. Cells are stored as strings, which Review's casts rely on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Data.MySql;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// Review queue for IR and serial files that dealers submitted: the waiting rows of the
    /// submissions table. Open (or a double click) fetches the row's file from the upload server
    /// and opens it in CSubmitFiles_Edit_Files, to edit and post it to the library or reject it;
    /// the list is read again when that closes.
    /// </summary>
    public class CSubmitiator_Display : UserControl
    {
        private CConfigData ConfigData;
        private CUniversalCommands UniversalCommands;
        private DataGridView dg_Submissions;
        private Label lb_Status;

        public CSubmitiator_Display(CConfigData c, CUniversalCommands u)
        {
            ConfigData = c;
            UniversalCommands = u;
            dg_Submissions = new DataGridView() { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // Each grid column is named after a query column plus _Col, the suffix that
            // LoadSubmissions strips to read the matching field; only SubmittedBy gets a different
            // header.
            foreach (string column in new string[] { "ID", "Filename", "Company", "Category", "Date", "Library", "SubmittedBy" })
            {
                dg_Submissions.Columns.Add(column + "_Col", column == "SubmittedBy" ? "Submitted By" : column);
            }
            // Row index -1 is the header row, so double clicks there are ignored.
            dg_Submissions.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Review(dg_Submissions.Rows[e.RowIndex]); };
            lb_Status = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            Button open = new Button() { Text = "Open", Dock = DockStyle.Right, Width = 110 };
            open.Click += delegate { if (dg_Submissions.CurrentRow != null) Review(dg_Submissions.CurrentRow); };
            Button refresh = new Button() { Text = "Refresh", Dock = DockStyle.Right, Width = 110 };
            refresh.Click += delegate { LoadSubmissions(); };
            Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { lb_Status, refresh, open });
            // The Fill grid is added first so that it takes the space left by the bottom panel and
            // the title, which are added after it.
            Controls.Add(dg_Submissions);
            Controls.Add(buttons);
            Controls.Add(new Label() { Text = "Submitted Files", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            LoadSubmissions();
        }

        /// <summary>
        /// Lists the submissions that wait for review (Status ''); the cells hold text, as
        /// CSubmitFiles_Edit_Files reads them.
        /// </summary>
        public void LoadSubmissions()
        {
            dg_Submissions.Rows.Clear();
            try
            {
                ConfigData.Resources_Open();
                MySqlCommand command = ConfigData.Resources_CreateCommand("select ID, Filename, Company, Category, Date, Library, SubmittedBy from submissions where Status = '' order by ID");
                using (MySqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        int row = dg_Submissions.Rows.Add();
                        foreach (DataGridViewColumn column in dg_Submissions.Columns)
                        {
                            // Fields are read by name, so Filename_Col takes Filename; ToString
                            // turns a database null into an empty string.
                            dg_Submissions.Rows[row].Cells[column.Index].Value = dr.GetValue(column.Name.Replace("_Col", "")).ToString();
                        }
                    }
                }
                // AllowUserToAddRows is false, so Rows.Count counts only the fetched submissions.
                lb_Status.Text = dg_Submissions.Rows.Count + " file(s) wait for review. Double-click one to open it.";
            }
            catch (Exception ex)
            {
                // On failure, the grid keeps whatever rows were added before the error.
                lb_Status.Text = "The submissions could not be read: " + ex.Message;
            }
            finally
            {
                // Resources_Close runs even after a failed read, pairing it with the earlier
                // Resources_Open.
                ConfigData.Resources_Close();
            }
        }

        private void Review(DataGridViewRow row)
        {
            // The casts hold because LoadSubmissions stored every value as text.
            string filename = (string)row.Cells["Filename_Col"].Value;
            string local;
            try
            {
                // A non-numeric ID throws from Convert.ToInt32 and is reported as a failed fetch,
                // like any download error.
                local = ConfigData.GetSubmittedFile(Convert.ToInt32(row.Cells["ID_Col"].Value), filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(filename + " could not be fetched: " + ex.Message, "Submitted Files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // 1 opens the IR editor, 3 the serial one.
            int type = ((string)row.Cells["Library_Col"].Value == "IR") ? 1 : 3;
            using (CSubmitFiles_Edit_Files form = new CSubmitFiles_Edit_Files(ConfigData, UniversalCommands, type, local, row))
            {
                form.ShowDialog(this);
            }
            // Reloading after the editor closes, whatever its result, keeps the list in step with
            // the table.
            LoadSubmissions();
        }

        /// <summary>
        /// Nothing here needs stopping when the page closes.
        /// </summary>
        public void Closing()
        {
        }
    }
}
