using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using gTools;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Library status and update against the stand-ins test.sh starts: MariaDB with the schema,
    /// the HTTP server over stubs/library-server/files, and a private library folder whose
    /// gTools.ini points at both. Each test starts from its own IR rows.
    /// </summary>
    public class LibraryUpdateTests
    {
        private readonly CConfigData config = new CConfigData(new CListTree());

        public LibraryUpdateTests()
        {
            Sql(config, "delete from ir_table", "delete from brand_table", "delete from category_table", "delete from library_versions",
                "insert into brand_table values (1, 'Sample Brand')", "insert into category_table values (1, 'TV'), (2, 'DVD')",
                "insert into ir_table (Name, Filename, Brand, Category, Date) values ('Sample TV.hir', 'Sample TV.hir', 1, 1, '1/15/2025 10:00:00 AM'), " +
                "('Sample DVD.hir', 'Sample DVD.hir', 1, 2, '1/15/2025 10:00:00 AM')", "insert into library_versions values ('IR', '1.0.0.7')");
            if (Directory.Exists(config.LocalIRFolder + "Sample Brand")) Directory.Delete(config.LocalIRFolder + "Sample Brand", true);
            File.Delete(config.LocalIRFolder + "IRLibrary.xml");
        }

        [Fact]
        public void CatalogIsRebuiltFromTheRowsAndARaisedServerVersionMakesItOutOfDate()
        {
            Assert.False(config.CheckLibraryStatus2());
            Assert.False(config.GetLibraryVersionResult(LibraryType.IR));
            config.DownloadLibraryXMLFiles();
            Assert.Equal(0, config.GetNumberOfOutDateLibraries());
            Assert.Equal("1.0.0.7", config.GetLocalLibraryVersion(LibraryType.IR));

            // The loader reads back Brand / Category (by name) / File, each file missing on disk.
            CFolder brand = config.IRLibrary.Folder.Folders.Single();
            Assert.Equal("Sample Brand", brand.Name);
            Assert.Equal(new[] { "DVD", "TV" }, brand.Folders.Select(f => f.Name));
            CFile tv = brand.Folders[1].Files.Single();
            Assert.Equal(new object[] { "Sample TV.hir", "1/15/2025 10:00:00 AM", 1 }, new object[] { tv.Name, tv.Time, tv.Image });

            // An upload or delete raises the server's version: the library is out of date again.
            config.PostFile_UpdateLibraryTable(LibraryType.IR);
            Assert.False(config.CheckLibraryStatus2());
            Assert.Equal(1, config.GetNumberOfOutDateLibraries());
            Assert.False(config.GetLibraryVersionResult(LibraryType.IR));
            Assert.Equal("1.0.0.8", config.GetLibraryVersion(LibraryType.IR));
        }

        [Fact]
        public void MissingFilesAreDownloadedInAutoModeAndThenUpToDate()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            config.CheckLibraryStatus2();
            config.DownloadLibraryXMLFiles();
            Assert.Equal(2, config.IRLibrary.MissingFiles.Count);
            Node library = new Node("IR Library") { Tag = DisplayType.IR };
            config.IRLibrary.DisplayMissingFiles(library);

            // Auto mode returns once the whole queue is done, not at the first file.
            using (CUpdate_Download download = new CUpdate_Download(config, library, true, false))
            {
                download.ShowDialog();
            }
            config.IRLibrary.Load();
            Assert.False(config.IRLibrary.AnyMissingFiles());
            Assert.Equal(0, config.IRLibrary.Folder.Folders.Single().Folders[0].Files.Single().Image);
            Assert.Equal(new DateTime(2025, 1, 15, 10, 0, 0), File.GetLastWriteTime(config.LocalIRFolder + @"Sample Brand\TV\Sample TV.hir"));
        }

        [Fact]
        public void FilesCheckedAfterACatalogEntryAreDownloadedToo()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            config.CheckLibraryStatus2();
            config.DownloadLibraryXMLFiles();
            Node library = new Node("IR Library") { Tag = DisplayType.IR };
            library.Nodes.Add(new Node("IRLibrary.xml") { Tag = "", Checked = true });
            config.IRLibrary.DisplayMissingFiles(library);
            using (CUpdate_Download download = new CUpdate_Download(config, library, false, false))
            {
                // The dialog closes itself after the last file; the guard closes it if none is fetched.
                System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 20000 };
                guard.Tick += delegate { guard.Stop(); download.Close(); };
                guard.Start();
                download.ShowDialog();
                guard.Dispose();
            }
            config.IRLibrary.Load();
            Assert.False(config.IRLibrary.AnyMissingFiles());
        }

        [Fact]
        public void CancelTransferClosesADialogThatIsNotDownloading()
        {
            // A catalog name as the first entry is rebuilt in place and nothing follows it.
            Node library = new Node("IR Library") { Tag = DisplayType.IR };
            library.Nodes.Add(new Node("IRLibrary.xml") { Tag = "", Checked = true });
            using (CUpdate_Download download = new CUpdate_Download(config, library, false, false))
            {
                download.Shown += delegate { download.Controls.OfType<Button>().Single(b => b.Text == "Cancel Transfer").PerformClick(); };
                download.ShowDialog();
                Assert.True(download.TrasferCancelled);
            }
        }
    }
}
