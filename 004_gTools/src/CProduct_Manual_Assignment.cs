using System.Linq;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, editing the manual entries: each docdata row's title, revision and up to
    /// ten products; a double click on the type picks another (CProduct_Manuals_Assignment_DocType_Edit).
    /// </summary>
    public class CProduct_Manual_Assignment : CCatalogTables
    {
        public CProduct_Manual_Assignment(CConfigData c) : base(c, "Manual Entries")
        {
            string[] columns = { "filename", "Title", "filetype", "Type", "rev", "Revision" };
            DataGridView grid = AddGrid("Manuals", "docdata", "docid", false,
                columns.Concat(Enumerable.Range(1, 10).SelectMany(i => new[] { "relprod" + i, "Product " + i })).ToArray());
            grid.Columns["filetype"].ReadOnly = true;
            grid.CellDoubleClick += delegate (object sender, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].Name != "filetype") return;
                DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                using (CProduct_Manuals_Assignment_DocType_Edit edit = new CProduct_Manuals_Assignment_DocType_Edit(ConfigData, cell.Value.ToString()))
                {
                    // SelectedDocType needs a chosen type.
                    if (edit.ShowDialog() == DialogResult.OK && edit.Controls.OfType<ListBox>().Single().SelectedItem != null)
                    {
                        cell.Value = edit.SelectedDocType;
                    }
                }
            };
        }
    }
}
