using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Manual uploads and the catalog's products and categories against serve.sh's
    /// MariaDB and FTP stand-ins; dialogs and message boxes are answered from timers, as a user would.
    /// </summary>
    [Collection("UI")]
    public class ManualUploadTests : IDisposable
    {
        private readonly CConfigData Config;
        /// <summary>
        /// A unique folder per test instance holds the files the upload reads from.
        /// </summary>
        private readonly string Source = Path.Combine(Path.GetTempPath(), "gt-man-" + Guid.NewGuid().ToString("N"));
        private readonly List<Timer> Timers = new List<Timer>();
        private readonly Form Window = new Form();

        public ManualUploadTests()
        {
            Application.DoEvents();
            Config = new CConfigData(new CListTree());
            Directory.CreateDirectory(Source);
            Sql(Config, "delete from g_categories", "delete from proddata", "delete from docdata", "delete from library_versions",
                "insert into g_categories values (1, 'Sample Brand', 'TV')", "insert into proddata values (1, 1, 'ST-100', 'Sample TV'), (2, 1, 'ST-200', 'Sample TV 55')",
                "insert into docdata (docid, relprod1, subdate, filetype, link2file, filename, rev) values (7, 1, '1/15/2025 10:00:00 AM', 'Owners Manual', 'st100.pdf', 'ST-100 Manual', '1')",
                "insert into library_versions values ('Catalog', '1.0.0.1')");
            // Builds the local catalog from the rows just inserted, before any page reads it.
            Config.CheckLibraryStatus2();
            Config.DownloadLibraryXMLFiles();
            // A local copy of manual 7's file, which the delete test expects to be removed.
            File.WriteAllText(Config.LocalCatalogPath + "\\st100.pdf", "%PDF");
            Window.Show();
        }

        public void Dispose()
        {
            // Disposing each timer stops it, so no tick fires into a disposed window.
            Timers.ForEach(t => t.Dispose());
            Window.Dispose();
            Directory.Delete(Source, true);
            foreach (string file in Directory.GetFiles(Config.LocalCatalogPath, "*.pdf")) File.Delete(file);
        }

        // Runs tick every 50 ms while the test waits in a dialog.
        private void Every(Action tick)
        {
            // This Timer is the Windows Forms one, so its ticks run on the UI thread and keep
            // firing inside a modal loop.
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate { tick(); };
            Timers.Add(timer);
            timer.Start();
        }

        // Presses button in each message box titled title.
        private void Answer(string title, string button)
        {
            Every(delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.Text == title);
                // The timer keeps running, so every later box with this title is answered too.
                if (box != null) Press(box, button);
            });
        }

        /// <summary>
        /// First throws when no visible button carries the text, so a missing button fails the test
        /// at once.
        /// </summary>
        private static void Press(Control parent, string text)
        {
            ((Button)All(parent).First(c => c is Button && c.Text == text && c.Visible)).PerformClick();
        }

        private static T Find<T>(Control parent, string name = null) where T : Control
        {
            // With no name given, the first control of type T that All yields is returned.
            return All(parent).OfType<T>().First(c => name == null || c.Name == name);
        }

        private T Page<T>() where T : CUploadResources_Manuals_Edit, new()
        {
            T page = new T() { Dock = DockStyle.Fill };
            Window.Controls.Add(page);
            page.SetupPointer(Config);
            // ListBox.FindString matches the first item that starts with <7>, ignoring case, which
            // selects manual 7. A miss returns -1 and leaves nothing selected.
            Find<ListBox>(page).SelectedIndex = Find<ListBox>(page).FindString("<7>");
            return page;
        }

        [Fact]
        public void NewManualForAProductAddsItsRowGoesUpByFtpOnceAndJoinsTheCatalog()
        {
            File.WriteAllText(Source + "/den.pdf", "%PDF den");
            int returns = 0;
            DateTime end = DateTime.MaxValue;
            // The post's details dialog, then the transfer dialog: Transfer, and Return once the file
            // is there (10 s at most).
            Every(delegate
            {
                // The open forms are copied first, because pressing a button can close a form and
                // change Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    CFTP_Tansfer ftp = form as CFTP_Tansfer;
                    // A details dialog with no DialogResult has not closed yet, so Post is pressed
                    // on each tick until it closes.
                    if (form is CUploadManuals && form.DialogResult == DialogResult.None) Press(form, "Post");
                    // An end of MaxValue means Transfer has not been pressed yet, and pressing it
                    // sets a 10-second deadline. After that, Return is pressed once the file is
                    // transferred or the deadline passes, and Transferred is cleared.
                    if (ftp != null && end == DateTime.MaxValue) { end = DateTime.Now.AddSeconds(10); Press(form, "Transfer"); }
                    else if (ftp != null && (ftp.Transferred || DateTime.Now > end)) { ftp.Transferred = false; returns++; Press(form, "Return"); }
                }
            });
            using (CUploadResources_Manuals upload = new CUploadResources_Manuals(Config, 1))
            {
                upload.Shown += delegate
                {
                    Find<TreeControl>(upload, "tc_ProductCategories").Nodes[0].Select();
                    Find<TreeControl>(upload, "tc_ProductTree").Nodes.Cast<Node>().Single(n => n.Text == "ST-200 (Sample TV 55)").Select();
                    // Pairs of control name and text, filled two at a time.
                    string[] fields = { "tb_FileName", "den.pdf", "tb_Path", Source, "tb_DocName", "Den Manual", "tb_Version", "3", "tb_Date", "3/5/2025 2:20:30 PM" };
                    for (int i = 0; i < fields.Length; i += 2) Find<TextBox>(upload, fields[i]).Text = fields[i + 1];
                    Press(upload, "Post");
                    upload.Close();
                };
                upload.ShowDialog();
            }
            // Product 2 (ST-200) owns the new row. The row shows format PDF, the chosen type, the
            // file, the document name, version 3 and the entered date.
            Assert.Equal(new[] { "2 PDF Owners Manual den.pdf Den Manual 3 3/5/2025 2:20:30 PM" },
                Sql(Config, "select concat(relprod1, ' ', format, ' ', filetype, ' ', link2file, ' ', filename, ' ', rev, ' ', subdate) as v from docdata where docid <> 7"));
            Assert.Equal("%PDF den", File.ReadAllText(Environment.GetEnvironmentVariable("GTOOLS_FTP_ROOT") + "/supportdocs/Catalog/den.pdf"));
            // One Return means the transfer dialog appeared exactly once for the single file.
            Assert.Equal(1, returns);
            Assert.Equal(new[] { "1.0.0.2" }, Sql(Config, "select Version as v from library_versions"));
            // The rebuilt catalog lists it under its product, with the kept copy up to date.
            CDocument doc = Config.ManualLibrary.GetDocument("den.pdf");
            Assert.Equal(new object[] { "Den Manual", 2, 0 }, new object[] { doc.Name, doc.ProductID, doc.Image });
        }

        [Fact]
        public void EditingAManualsTypeChangesItsRowAndTheMaintenanceGridsWriteTheirRows()
        {
            CUploadResources_Manuals_Edit edit = Page<CUploadResources_Manuals_Edit>();
            // The page's text box shows manual 7's name, ST-100 Manual.
            Assert.Equal("ST-100 Manual", Find<TextBox>(edit).Text);
            Find<ComboBox>(edit).Text = "Installation Guide";
            Press(edit, "Save");
            // Save updates both the database row and the loaded library entry.
            Assert.Equal(new[] { "Installation Guide" }, Sql(Config, "select filetype as v from docdata"));
            Assert.Equal("Installation Guide", Config.ManualLibrary.GetManual(7).DocType);

            // The manual's second product, and a new category with the next ID.
            using (CProduct_Manual_Assignment manuals = new CProduct_Manual_Assignment(Config))
            {
                manuals.Show();
                // The cell takes the list's <id> model (name) text, which makes product 2 the
                // manual's second related product.
                Find<DataGridView>(manuals).Rows[0].Cells["relprod2"].Value = "<2>   ST-200 (Sample TV 55)";
                Press(manuals, "Save");
            }
            Assert.Equal(new[] { "1 2" }, Sql(Config, "select concat(relprod1, ' ', relprod2) as v from docdata"));
            // Armed before the category form opens, so a box with this title that appears during
            // its work is answered rather than blocking.
            Answer("Edit Products and Categories", "OK");
            using (CProduct_Category_Assignment categories = new CProduct_Category_Assignment(Config))
            {
                categories.Show();
                Press(categories, "Add Row");
                // Add Row places the new row after the existing category at index 0.
                DataGridViewRow row = Find<DataGridView>(categories).Rows[1];
                row.Cells["brand"].Value = "Brivelor";
                Press(categories, "Save");
                // A row with an empty column is refused.
                Assert.Equal(new[] { "1" }, Sql(Config, "select count(*) as v from g_categories"));
                row.Cells["category"].Value = "Keypads";
                // With both columns filled, Save writes the row with the next ID, 2.
                Press(categories, "Save");
            }
            Assert.Equal(new[] { "2 Brivelor Keypads" }, Sql(Config, "select concat(catid, ' ', brand, ' ', category) as v from g_categories where catid > 1"));
        }

        [Fact]
        public void DeletingAManualRemovesItsRowAndItsLocalFile()
        {
            // The confirmation is answered Yes by a timer armed before Delete is pressed.
            Answer("Delete Manual", "Yes");
            CUploadResources_Manuals_Delete delete = Page<CUploadResources_Manuals_Delete>();
            Press(delete, "Delete");
            Assert.Empty(Sql(Config, "select docid as v from docdata"));
            // Deleting removes the row, the local PDF, the library entry and the list item.
            Assert.False(File.Exists(Config.LocalCatalogPath + "\\st100.pdf"));
            Assert.Null(Config.ManualLibrary.GetManual(7));
            Assert.Empty(Find<ListBox>(delete).Items);
        }
    }
}
