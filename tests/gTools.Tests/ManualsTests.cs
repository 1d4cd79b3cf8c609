/*
 * Checks the Manuals and Help pages together with the library tree, over catalogs rebuilt from
 * rows each test writes to the database. Page docks a page on the shared window and subscribes it
 * to the tree's SetFile_Event, so selecting a node sets the page's SelectedFile. Open replaces the
 * external viewer with a small shell script that comes first on PATH and is named in
 * MONO_HELP_VIEWER. It then clicks the page's button and returns the argument the script recorded.
 * Dispose deletes the saved type-filter flags file so one test's filter choices do not carry into
 * the next.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// The Manuals and Help pages with the library tree, over catalogs rebuilt from rows
    /// each test puts in the stand-in database test.sh starts (private library folder).
    /// </summary>
    [Collection("UI")]
    public class ManualsTests : IDisposable
    {
        /// <summary>
        /// Path of the file that keeps the manual type filter's flags between runs.
        /// </summary>
        private static readonly string DisplayStatus = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Brivelor Home Systems\\gToolsLibrary\\gTools\\DisplayStatus.cfg";
        private readonly CListTree Tree = new CListTree() { Dock = DockStyle.Left };
        private readonly CConfigData Config;
        private readonly Form Window = new Form();

        public ManualsTests()
        {
            // The configuration and the tree point at each other: the configuration is built on
            // the tree, then handed back to it.
            Config = new CConfigData(Tree);
            Tree.ConfigData = Config;
            ImageList status = new ImageList();
            // Eight blank status images are assigned before the window shows the tree.
            status.Images.AddRange(Enumerable.Range(0, 8).Select(i => (Image)new Bitmap(16, 16)).ToArray());
            Tree.StatusImages = status;
            Window.Controls.Add(Tree);
            Window.Show();
        }

        public void Dispose()
        {
            Window.Dispose();
            File.Delete(DisplayStatus);
        }

        private static string[] Texts(NodeCollection nodes)
        {
            return nodes.Cast<Node>().Select(n => n.Text).ToArray();
        }

        private T Page<T>(T page) where T : CDocumentDisplay
        {
            page.Dock = DockStyle.Fill;
            Window.Controls.Add(page);
            Tree.SetFile_Event += page.SetFile;
            return page;
        }

        /// <summary>
        /// Clicks a page's Open button with a recorder as xdg-open (on PATH) and as the help viewer
        /// (MONO_HELP_VIEWER), and returns the argument it was started with.
        /// </summary>
        private static string Open(CDocumentDisplay page)
        {
            // Each call uses its own folder, and log is the file the script's output ends up in.
            string dir = Path.Combine(Path.GetTempPath(), "gt-viewer-" + Guid.NewGuid().ToString("N")), log = dir + "/viewed", path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(dir);
            // The script writes its arguments to log.part and then renames it to log. The log
            // therefore appears only when complete, and the wait never reads half a line.
            File.WriteAllText(dir + "/xdg-open", "#!/bin/sh\necho \"$@\" > " + log + ".part; mv " + log + ".part " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + dir + "/xdg-open").WaitForExit();
            // Prepending the folder with ':' as the separator makes this xdg-open win the PATH
            // lookup.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", dir + "/xdg-open");
            try
            {
                page.Controls.OfType<Button>().Single().PerformClick();
                Pump(() => File.Exists(log), 10);
                // Trim drops the newline that echo adds.
                return File.ReadAllText(log).Trim();
            }
            finally
            {
                // The finally block restores PATH, clears the viewer variable and removes the
                // folder even when the wait or the read fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CatalogFromRowsListsAManualUnderItsModelAndItsCategoryAndTheTypeFilterHidesAType()
        {
            Sql(Config, "delete from g_categories", "delete from proddata", "delete from docdata",
                "insert into g_categories values (1, 'Sample Brand', 'TV'), (2, 'Sample Brand', 'Receiver')",
                "insert into proddata values (1, 1, 'ST-100', 'Sample TV'), (2, 2, 'SR-10', 'Sample Receiver')",
                "insert into docdata (relprod1, relprod2, subdate, filetype, link2file, filename) values " +
                "(1, 0, '1/15/2025 10:00:00 AM', 'Owners Manual', 'st100.pdf', 'ST-100 Manual'), (2, 0, '1/15/2025 10:00:00 AM', 'Installation Guide', 'sr10.pdf', 'SR-10 Install')");
            // The saved flags (DisplayStatus.cfg) hide Installation Guide at first.
            File.WriteAllText(DisplayStatus, "+Installation Guide  :False\r\n");
            // DownloadLibrary rebuilds the manual catalog from the rows above, with Installation
            // Guide switched off in the flags written just before.
            Config.ManualLibrary.DownloadLibrary();
            Config.ManualLibrary.SortMode = LibrarySortingType.ModelName;
            CManualDisplay page = Page(new CManualDisplay(Config));
            Tree.SetActiveDisplay(DisplayType.Manuals);

            // By model: model, then its manuals; the chosen one is shown on the page.
            Assert.Equal(new[] { "SR-10", "ST-100" }, Texts(Tree.tc_Tree.Nodes));
            // In model order SR-10 comes before ST-100, and SR-10 is listed even though its only
            // type is off in the flags.
            Node manual = Tree.tc_Tree.Nodes[1].Nodes[0];
            Assert.Equal("ST-100 Manual", manual.Text);
            manual.Select();
            Assert.Equal("st100.pdf", page.SelectedFile);
            // Open stays disabled, and this test writes no st100.pdf into the catalog folder.
            Assert.False(page.Controls.OfType<Button>().Single().Enabled);

            // By product category (as the user picks it): category, model, manuals, with the filter.
            Tree.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
            // Index 1 of the sort box is category order, held as SortMode 2.
            Assert.Equal(2, Config.ManualLibrary.SortMode);
            // The filter is the tree's second TreeControl, beside tc_Tree.
            TreeControl filter = Tree.Controls.OfType<TreeControl>().Single(t => t != Tree.tc_Tree);
            Assert.Equal(new[] { "Installation Guide", "Owners Manual" }, Texts(filter.Nodes));
            // The flags from the file leave Installation Guide off and Owners Manual on, so only
            // TV is listed, through ST-100's Owners Manual.
            Assert.Equal(new[] { false, true }, filter.Nodes.Cast<Node>().Select(n => n.Checked));
            Assert.Equal(new[] { "TV" }, Texts(Tree.tc_Tree.Nodes));
            Assert.Equal("ST-100 Manual", Tree.tc_Tree.Nodes[0].Nodes.Cast<Node>().Single(n => n.Text == "ST-100").Nodes[0].Text);
            filter.Nodes[0].Checked = true;
            filter.Nodes[1].Checked = false;
            // Swapping the two checks hides TV and shows Receiver.
            Assert.Equal(new[] { "Receiver" }, Texts(Tree.tc_Tree.Nodes));

            // A type a catalog update brings joins the filter after the ones there (the second fill).
            Sql(Config, "insert into g_categories values (3, 'Brivelor', 'Touch Panels')", "insert into proddata values (3, 3, 'g!Touch 7', 'Touch Panel')",
                "insert into docdata (relprod1, subdate, filetype, link2file, filename) values (3, '1/15/2025 10:00:00 AM', 'Quick Start Guide', 'qs.pdf', 'Quick Start')");
            // A second DownloadLibrary followed by SetBitmaps refreshes both the filter and the
            // tree. The new type is appended and checked, so Touch Panels shows next to Receiver.
            Config.ManualLibrary.DownloadLibrary();
            Tree.SetBitmaps();
            Assert.Equal(new[] { "Installation Guide", "Owners Manual", "Quick Start Guide" }, Texts(filter.Nodes));
            Assert.Equal(new[] { "Receiver", "Touch Panels" }, Texts(Tree.tc_Tree.Nodes));

            // A model with a shown and a hidden type lists only the shown type's documents.
            Sql(Config, "insert into docdata (relprod1, subdate, filetype, link2file, filename) values (1, '1/15/2025 10:00:00 AM', 'Installation Guide', 'st100i.pdf', 'ST-100 Install')");
            Config.ManualLibrary.DownloadLibrary();
            Tree.SetBitmaps();
            Node tv = Tree.tc_Tree.Nodes.Cast<Node>().Single(n => n.Text == "TV");
            // ST-100 now has one document of each type, and with Owners Manual unchecked only
            // ST-100 Install is listed.
            Assert.Equal(new[] { "ST-100 Install" }, Texts(tv.Nodes.Cast<Node>().Single(n => n.Text == "ST-100").Nodes));
        }

        [Fact]
        public void HelpPageListsTheHelpFilesAndThePagesHandTheChosenFileToTheViewer()
        {
            Sql(Config, "delete from help_table", "insert into help_table (Name, Filename, Date) values " +
                "('g!Tools.chm', 'g!Tools.chm', '1/15/2025 10:00:00 AM'), ('Dealer Guide.chm', 'Dealer Guide.chm', '1/15/2025 10:00:00 AM')");
            Config.HelpLibrary.DownloadLibrary();
            CHelpDisplay help = Page(new CHelpDisplay(Config));
            Tree.SetActiveDisplay(DisplayType.Help);
            Node files = Tree.tc_Tree.Nodes[0].Nodes[0];
            Assert.Equal(new[] { "Help File Library", "Files" }, new[] { files.Parent.Text, files.Text });
            // Help files sort with Dealer Guide.chm before g!Tools.chm.
            Assert.Equal(new[] { "Dealer Guide.chm", "g!Tools.chm" }, Texts(files.Nodes));

            // A downloaded file opens in the help viewer Mono runs (MONO_HELP_VIEWER), as F1 does.
            Directory.CreateDirectory(Config.LocalHelpFolder + "Files");
            // An empty file marks Dealer Guide.chm as present locally.
            File.WriteAllText(Config.LocalHelpFolder + "Files\\Dealer Guide.chm", "");
            files.Nodes[0].Select();
            // SelectedFile is relative to the help folder and keeps the backslash.
            Assert.Equal("Files\\Dealer Guide.chm", help.SelectedFile);
            // The viewer receives the full path with every backslash turned into a slash.
            Assert.Equal(Config.LocalHelpFolder.Replace('\\', '/') + "Files/Dealer Guide.chm", Open(help));

            // A manual goes to xdg-open, with the path in the form the desktop knows.
            Sql(Config, "delete from docdata", "delete from proddata", "insert into proddata values (1, 1, 'ST-100', 'Sample TV')",
                "insert into docdata (relprod1, subdate, filetype, link2file, filename) values (1, '1/15/2025 10:00:00 AM', 'Owners Manual', 'st100.pdf', 'ST-100 Manual')");
            Config.ManualLibrary.DownloadLibrary();
            File.WriteAllText(Config.LocalCatalogPath + "\\st100.pdf", "%PDF-1.4");
            CManualDisplay manuals = new CManualDisplay(Config);
            // SetFile is called directly, without the tree, using the file name the row gives in
            // link2file.
            manuals.SetFile("st100.pdf", false);
            Assert.Equal(Config.LocalCatalogPath.Replace('\\', '/') + "/st100.pdf", Open(manuals));
            // Passing close clears the selection to an empty string.
            manuals.SetFile("close", false);
            Assert.Equal("", manuals.SelectedFile);
            // Removes the PDF so that later tests find the catalog folder without it.
            File.Delete(Config.LocalCatalogPath + "\\st100.pdf");
        }
    }
}
