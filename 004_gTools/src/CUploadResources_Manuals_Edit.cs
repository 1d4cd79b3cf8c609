/*
 * Lists the catalog's manuals and edits the chosen one. Picking an item looks its manual up in the
 * library and fills the fields; the action button calls the virtual Apply and, on success, reloads
 * the list and reselects the same manual by ID. SetupPointer must be called before the page is
 * used, because ConfigData stays null until then and every reload and lookup reads it. Subclasses
 * pass another button caption and override Apply, reaching the fields and Manual through their
 * protected access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, the Edit Manual page: the catalog's manuals; the chosen one's title, type
    /// and revision are written to its docdata row with Save, and the catalog is rebuilt.
    /// </summary>
    public class CUploadResources_Manuals_Edit : UserControl
    {
        protected CConfigData ConfigData;
        protected CDocument Manual;
        /// <summary>
        /// With IntegralHeight off, the docked list fills its full height instead of shrinking to a
        /// whole number of rows.
        /// </summary>
        protected ListBox lb_Manuals = new ListBox() { Dock = DockStyle.Left, Width = 420, IntegralHeight = false };
        protected TextBox tb_Title = new TextBox(), tb_Rev = new TextBox(), tb_File = new TextBox() { ReadOnly = true }, tb_Models = new TextBox() { ReadOnly = true };
        protected ComboBox cb_Type = new ComboBox();

        public CUploadResources_Manuals_Edit() : this("Save")
        {
        }

        /// <summary>
        /// Rows are 30 pixels apart and each label sits 3 pixels below its field. The fifth row,
        /// Models, lands at y 140, so the button at 180 stays below all of the rows.
        /// </summary>
        protected CUploadResources_Manuals_Edit(string action)
        {
            Control[] fields = { tb_Title, cb_Type, tb_Rev, tb_File, tb_Models };
            string[] names = { "Title", "Type", "Revision", "File", "Models" };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label() { Text = names[i] };
                label.SetBounds(440, 23 + i * 30, 80, 20);
                fields[i].SetBounds(520, 20 + i * 30, 380, 20);
                this.Controls.AddRange(new Control[] { label, fields[i] });
            }
            Button bt_Action = new Button() { Text = action };
            bt_Action.SetBounds(520, 180, 90, 25);
            bt_Action.Click += delegate
            {
                // Manual is null while nothing is chosen, so a click does nothing then.
                if (Manual != null && Apply()) LoadManuals(Manual.ID);
            };
            lb_Manuals.SelectedIndexChanged += delegate { ShowManual(ConfigData.ManualLibrary.GetManual(CCatalogTables.ID(lb_Manuals.SelectedItem))); };
            this.Controls.AddRange(new Control[] { bt_Action, lb_Manuals });
        }

        public void SetupPointer(CConfigData c)
        {
            ConfigData = c;
            LoadManuals(0);
        }

        /// <summary>
        /// Writes the change; true when it was made. The catalog is then listed again.
        /// </summary>
        protected virtual bool Apply()
        {
            // The SQL runs inside PostCatalog, and its bool becomes Apply's result. Parameters @0
            // to @3 bind in the order given.
            return ConfigData.PostCatalog(delegate
            {
                ConfigData.Sql("update docdata set filename = @0, filetype = @1, rev = @2 where docid = @3", tb_Title.Text, cb_Type.Text, tb_Rev.Text, Manual.ID);
            });
        }

        // Lists the manuals and the types again, and chooses the manual with that ID if it is there.
        private void LoadManuals(int id)
        {
            lb_Manuals.Items.Clear();
            ConfigData.ManualLibrary.Maintenance_LoadDocuments(lb_Manuals);
            List<CDocCategory> types = new List<CDocCategory>();
            ConfigData.GetSupprtedDocTypes(types);
            cb_Type.Items.Clear();
            cb_Type.Items.AddRange(types.Select(t => t.DocType).ToArray());
            // FindString matches the start of an item. The closing bracket keeps ID 12 from
            // matching an item that begins "<123>".
            lb_Manuals.SelectedIndex = lb_Manuals.FindString("<" + id + ">");
            // No match gives -1, for example after a delete reloads with the removed ID. The
            // fields are then blanked so that Manual no longer points at that row.
            if (lb_Manuals.SelectedIndex < 0) ShowManual(null);
        }

        private void ShowManual(CDocument manual)
        {
            Manual = manual;
            tb_Title.Text = (manual != null) ? manual.Name : "";
            cb_Type.Text = (manual != null) ? manual.DocType : "";
            tb_Rev.Text = (manual != null) ? manual.Rev : "";
            tb_File.Text = (manual != null) ? manual.Filename : "";
            // Each entry of the used-at list is parsed as an integer, so a non-numeric entry
            // throws. Entries "3" and "7" would show as their two product names joined by ", ".
            tb_Models.Text = (manual != null) ? string.Join(", ", ConfigData.ManualLibrary.GetManualUsedAtList(manual.ID).Select(p => ConfigData.ManualLibrary.GetProductName(int.Parse(p)))) : "";
        }
    }
}
