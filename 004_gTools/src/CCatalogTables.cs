using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// A dialog with grids over the manual catalog's tables on the server (g_categories, proddata,
    /// docdata): each grid shows its table's rows, and Add Row adds one where new rows are allowed.
    /// A category column (Category_Ptr) and the product columns (relprod1..10, "(none)" for 0) are
    /// picked from lists. Save writes each changed row by its key and each new row with the next
    /// key, the values as parameters; the catalog's version is raised and the grids read again.
    /// </summary>
    public class CCatalogTables : Form
    {
        protected CConfigData ConfigData;
        private TableLayoutPanel pn_Grids = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 1 };

        // A grid's table: name, key column and the columns shown.
        private class Table
        {
            public string Name, Key;
            public string[] Columns;
            public DataGridView Grid;
        }
        private List<Table> Tables = new List<Table>();

        public CCatalogTables(CConfigData c, string title)
        {
            ConfigData = c;
            Button bt_Save = new Button() { Text = "Save" };
            bt_Save.SetBounds(10, 8, 80, 25);
            bt_Save.Click += new EventHandler(bt_Save_Click);
            Button bt_Close = new Button() { Text = "Close", DialogResult = DialogResult.Cancel };
            bt_Close.SetBounds(100, 8, 80, 25);
            Panel pn_Buttons = new Panel() { Dock = DockStyle.Bottom, Height = 40 };
            pn_Buttons.Controls.AddRange(new Control[] { bt_Save, bt_Close });
            this.Controls.AddRange(new Control[] { pn_Grids, pn_Buttons });
            this.CancelButton = bt_Close;
            this.ClientSize = new Size(900, 560);
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
        }

        /// <summary>
        /// Adds a grid over table; columns are pairs of column name and heading; add: new rows can be
        /// entered.
        /// </summary>
        protected DataGridView AddGrid(string title, string table, string key, bool add, params string[] columns)
        {
            DataGridView grid = new DataGridView() { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            grid.Columns.Add(new DataGridViewTextBoxColumn() { Name = key, DataPropertyName = key, HeaderText = "ID", ReadOnly = true, Width = 50 });
            for (int i = 0; i < columns.Length; i += 2)
            {
                DataGridViewColumn column = Choice(columns[i]) != null ? new DataGridViewComboBoxColumn() { Width = 200 } : (DataGridViewColumn)new DataGridViewTextBoxColumn() { Width = 150 };
                column.Name = column.DataPropertyName = columns[i];
                column.HeaderText = columns[i + 1];
                grid.Columns.Add(column);
            }
            GroupBox box = new GroupBox() { Text = title, Dock = DockStyle.Fill };
            box.Controls.Add(grid);
            if (add)
            {
                // A row of the table rather than the grid's own new row, which Mono's grid loses.
                Button bt_Add = new Button() { Text = "Add Row", Dock = DockStyle.Bottom };
                bt_Add.Click += delegate { ((DataTable)grid.DataSource).Rows.Add(); };
                box.Controls.Add(bt_Add);
            }
            pn_Grids.Controls.Add(box);
            pn_Grids.RowCount = Tables.Count + 1;
            pn_Grids.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            Tables.Add(new Table() { Name = table, Key = key, Columns = columns.Where((c, i) => i % 2 == 0).ToArray(), Grid = grid });
            grid.DataSource = NewTable(new[] { key }.Concat(Tables.Last().Columns));
            return grid;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ReadTables();
        }

        // The choices of a column picked by name, as "<ID>   text" in column v; null for a plain
        // column. (Mono's combo cells keep the text chosen, not a value member.)
        private string Choice(string column)
        {
            if (column == ConfigData.Category_Ptr) return "select concat('<', catid, '>   ', brand, ' / ', category) as v from " + ConfigData.Category_Table + " order by brand, category";
            if (column.StartsWith("relprod")) return "select concat('<', prodid, '>   ', model, ' (', product, ')') as v from proddata order by model";
            return null;
        }

        /// <summary>
        /// The ID of a "<ID>   text" item, 0 for none.
        /// </summary>
        public static int ID(object item)
        {
            string text = (item as string) ?? "<0>";
            return int.Parse(text.Substring(1, text.IndexOf('>') - 1));
        }

        private void ReadTables()
        {
            try
            {
                ConfigData.Resources_Open();
                foreach (Table table in Tables)
                {
                    string[] columns = new[] { table.Key }.Concat(table.Columns).ToArray();
                    DataTable rows = Read("select " + string.Join(", ", columns) + " from " + table.Name + " order by " + table.Key, columns);
                    foreach (DataGridViewComboBoxColumn column in table.Grid.Columns.OfType<DataGridViewComboBoxColumn>())
                    {
                        column.Items.Clear();
                        if (column.Name.StartsWith("relprod")) column.Items.Add("<0>   (none)");
                        column.Items.AddRange(Read(Choice(column.Name), "v").Rows.Cast<DataRow>().Select(r => r["v"]).ToArray());
                        foreach (DataRow row in rows.Rows)
                        {
                            row[column.Name] = column.Items.Cast<string>().FirstOrDefault(i => ID(i) == (int)row[column.Name]) ?? "<" + row[column.Name] + ">";
                            if (!column.Items.Contains(row[column.Name])) column.Items.Add(row[column.Name]);
                        }
                    }
                    rows.AcceptChanges();
                    table.Grid.DataSource = rows;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ConfigData.Resources_Close();
            }
        }

        private static DataTable NewTable(IEnumerable<string> columns)
        {
            DataTable table = new DataTable();
            foreach (string column in columns) table.Columns.Add(column, typeof(object));
            return table;
        }

        // The rows of a select, the columns' values as the reader gives them.
        private DataTable Read(string sql, params string[] columns)
        {
            DataTable table = NewTable(columns);
            using (Devart.Data.MySql.MySqlDataReader dr = ConfigData.Resources_CreateCommand(sql).ExecuteReader())
            {
                while (dr.Read()) table.Rows.Add(columns.Select(c => dr.GetValue(c)).ToArray());
            }
            table.AcceptChanges();
            return table;
        }

        // The rows added or changed since the table was read.
        private static List<DataRow> Changed(Table table)
        {
            return ((DataTable)table.Grid.DataSource).Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified).ToList();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            foreach (Table table in Tables)
            {
                table.Grid.EndEdit();
                BindingContext[table.Grid.DataSource].EndCurrentEdit();
            }
            if (!Tables.Any(t => Changed(t).Count > 0)) return;
            if (Tables.Any(t => Changed(t).Any(row => t.Columns.Any(c => row[c] is DBNull))))
            {
                MessageBox.Show("Please fill in each column.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            bool saved = ConfigData.PostCatalog(delegate
            {
                foreach (Table table in Tables)
                {
                    foreach (DataRow row in Changed(table))
                    {
                        object[] values = table.Columns.Select(c => (table.Grid.Columns[c] is DataGridViewComboBoxColumn) ? ID(row[c]) : row[c]).ToArray();
                        string[] names = Enumerable.Range(0, values.Length).Select(i => "@" + i).ToArray();
                        if (row.RowState == DataRowState.Modified)
                        {
                            ConfigData.Sql("update " + table.Name + " set " + string.Join(", ", table.Columns.Select((c, i) => c + " = " + names[i])) + " where " + table.Key + " = @" + values.Length,
                                values.Concat(new[] { row[table.Key] }).ToArray());
                        }
                        else
                        {
                            ConfigData.Sql("insert into " + table.Name + " (" + table.Key + ", " + string.Join(", ", table.Columns) + ") select coalesce(max(" + table.Key + "), 0) + 1, " +
                                string.Join(", ", names) + " from " + table.Name, values);
                        }
                    }
                }
            });
            if (saved) ReadTables();
        }
    }
}
