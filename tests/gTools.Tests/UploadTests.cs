/*
 * Exercises posting, updating and deleting library files against the database and the FTP folder,
 * through CConfigData methods and the upload pages. The constructor seeds brand, category, file
 * and version rows, deletes the local catalogs and starts a timer that closes transfer dialogs.
 * OnDialog arms further timers that answer the next modal window, so calls that block in a modal
 * dialog can return. All timers tick on the test thread's message loop. Dispose stops the timers,
 * empties the tables and removes the folders posting creates.
 */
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
    /// Uploads against the stand-ins of serve.sh: MariaDB, and the FTP server whose folder is
    /// GTOOLS_FTP_ROOT (gTools.ini's FTP_Location points at it). The transfer dialogs and message
    /// boxes are answered from timers, as a user would.
    /// </summary>
    [Collection("UI")]
    public class UploadTests : IDisposable
    {
        private readonly CConfigData Config;
        /// <summary>
        /// Each test instance gets its own source folder for the files it posts.
        /// </summary>
        private readonly string Source = Path.Combine(Path.GetTempPath(), "gt-up-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly string Ftp = Environment.GetEnvironmentVariable("GTOOLS_FTP_ROOT") + "/supportdocs/";
        /// <summary>
        /// Every posted file and date uses this one time; the asserted date strings "3/5/2025
        /// 2:20:30 PM" are its text.
        /// </summary>
        private readonly DateTime Time = new DateTime(2025, 3, 5, 14, 20, 30);
        /// <summary>
        /// Kept so Dispose can stop every timer a test armed.
        /// </summary>
        private readonly List<Timer> Timers = new List<Timer>();
        /// <summary>
        /// Run before and after each test, so no row carries over between tests.
        /// </summary>
        private static readonly string[] Clear = { "delete from ir_table", "delete from serial_table", "delete from brand_table",
            "delete from category_table", "delete from library_versions" };

        public UploadTests()
        {
            // Pending window messages are handled before the test builds its config.
            Application.DoEvents();
            Config = new CConfigData(new CListTree());
            Directory.CreateDirectory(Source);
            // No local catalogs: each post rebuilds them.
            File.Delete(Config.LocalIRFolder + "IRLibrary.xml");
            File.Delete(Config.LocalSerialFolder + "SerialLibrary.xml");
            Sql(Config, Clear);
            Sql(Config, "insert into brand_table values (1, 'Sample Brand')", "insert into category_table values (1, 'TV'), (3, 'Receiver')",
                "insert into ir_table (Name, Filename, Brand, Category, Date) values ('Sample TV.hir', 'Sample TV.hir', 1, 1, '1/15/2025 10:00:00 AM')",
                "insert into serial_table (Name, Filename, Brand, Category, Date) values ('Sample Receiver.hsr', 'Sample Receiver.hsr', 1, 3, '1/15/2025 10:00:00 AM')",
                "insert into library_versions values ('IR', '1.0.0.4'), ('Serial', '1.0.0.4')");
            // Each transfer dialog is closed with Return once its upload has ended.
            Every(delegate
            {
                // ToArray snapshots the open forms, since pressing Return can close one while the
                // list is walked.
                foreach (Form ftp in Application.OpenForms.OfType<CFTP_Tansfer>().ToArray())
                {
                    // Single throws unless the dialog has exactly one Return button.
                    Button back = ftp.Controls.OfType<Button>().Single(b => b.Text == "Return");
                    // Pressing only an enabled button leaves the dialog open while its upload
                    // still runs.
                    if (back.Enabled) back.PerformClick();
                }
            });
        }

        public void Dispose()
        {
            // Timers stop first so no tick fires into cleanup.
            Timers.ForEach(t => t.Dispose());
            Sql(Config, Clear);
            // The local brand folders a post can create, plus the source folder.
            foreach (string folder in new[] { Source, Config.LocalIRFolder + "Acme", Config.LocalIRFolder + "Sample Brand", Config.LocalSerialFolder + "Sample Brand" })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        private void Every(Action tick)
        {
            // A WinForms timer ticks on the thread that started it, here the test's loop, every 50
            // ms.
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate { tick(); };
            Timers.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// Runs answer once on the next modal window that opens.
        /// </summary>
        private void OnDialog(Action<Form> answer)
        {
            // Forms already open are excluded, so only a window opened after this call is
            // answered.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            bool done = false;
            Every(delegate
            {
                // LastOrDefault takes the newest visible modal form.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !before.Contains(f));
                // The timer keeps ticking, but done makes answer run once.
                if (dialog != null && !done)
                {
                    done = true;
                    answer(dialog);
                }
            });
        }

        private string MakeFile(string name, string text)
        {
            File.WriteAllText(Source + name, text);
            // The write time is set to Time so the local copy's time can be checked after posting.
            File.SetLastWriteTime(Source + name, Time);
            return Source + name;
        }

        [Fact]
        public void PostingNewFilesAddsTheirRowsAndPutsThemOnTheFtpServer()
        {
            MakeFile("Den TV.HIR", "den tv");
            // IR names its brand and category (a new brand gets the next ID), serial gives IDs.
            Assert.True(Config.PostFile2_IR("Den TV.HIR", "Acme", "TV", Time.ToString(), 1, "0", Source.TrimEnd('/')));
            // The IR upload lands at IRLibrary/brand/category/name.
            Assert.Equal("den tv", File.ReadAllText(Ftp + "IRLibrary/Acme/TV/Den TV.HIR"));
            // Acme is new, so it gets ID 2 after the seeded brand 1; TV is category 1.
            Assert.Equal(new[] { "Den TV.HIR 2 1 3/5/2025 2:20:30 PM" },
                Sql(Config, "select concat(Filename, ' ', Brand, ' ', Category, ' ', Date) as v from ir_table where Name = 'Den TV.HIR'"));
            Assert.Equal(new[] { "Acme" }, Sql(Config, "select NAME as v from brand_table where IDD = 2"));
            MakeFile("Den Amp.HSR", "den amp");
            // Serial is given IDs: brand "1" and category "3" resolve to Sample Brand and Receiver
            // in the path below.
            Assert.True(Config.PostFile2_Serial("Den Amp.HSR", "1", "3", Time.ToString(), 1, "0", Source.TrimEnd('/')));
            Assert.Equal("den amp", File.ReadAllText(Ftp + "SerialLibrary/Sample Brand/Receiver/Den Amp.HSR"));
            Assert.Equal(new[] { "1.0.0.5", "1.0.0.5" }, Sql(Config, "select Version as v from library_versions order by Library"));

            // The local library holds the file and its rebuilt catalog the row, with its ID.
            CFile posted = Config.IRLibrary.Folder.Folders.Single(f => f.Name == "Acme").Folders.Single().Files.Single();
            // The rebuilt catalog entry's ID equals the row's IDD, and its Image is 0.
            Assert.Equal(new object[] { Sql(Config, "select IDD as v from ir_table where Name = 'Den TV.HIR'")[0], 0 }, new object[] { posted.ID.ToString(), posted.Image });
            // The local copy keeps the source file's write time.
            Assert.Equal(Time, File.GetLastWriteTime(Config.LocalIRFolder + @"Acme\TV\Den TV.HIR"));

            // A failed upload adds no row.
            string location = CFTP_Tansfer.Location;
            // Uploads go to this location until the finally restores it, so later posts are not
            // affected; the post returns false here.
            CFTP_Tansfer.Location = "//127.0.0.1:1/supportdocs/";
            try
            {
                MakeFile("Lost.HIR", "lost");
                Assert.False(Config.PostFile2_IR("Lost.HIR", "Acme", "TV", Time.ToString(), 1, "0", Source.TrimEnd('/')));
            }
            finally
            {
                CFTP_Tansfer.Location = location;
            }
            Assert.Empty(Sql(Config, "select Name as v from ir_table where Name = 'Lost.HIR'"));
        }

        [Fact]
        public void UpdatingAFileChangesItsRowDate()
        {
            // IR sends the chosen file under the library's name; serial takes the library's own file.
            Assert.True(Config.PostFile2_IR_Update(MakeFile("Newer TV.HIR", "newer"), @"IR Library\Sample Brand\TV\Sample TV.hir", Time.ToString(), "0"));
            // Server and local copies both take the new content under the library's name "Sample
            // TV.hir".
            Assert.Equal("newer", File.ReadAllText(Ftp + "IRLibrary/Sample Brand/TV/Sample TV.hir"));
            Assert.Equal("newer", File.ReadAllText(Config.LocalIRFolder + @"Sample Brand\TV\Sample TV.hir"));
            Directory.CreateDirectory(Config.LocalSerialFolder + "Sample Brand/Receiver");
            // Serial update reads the file from the local library, so it is written there first.
            File.WriteAllText(Config.LocalSerialFolder + "Sample Brand/Receiver/Sample Receiver.hsr", "receiver");
            Assert.True(Config.PostFile2_Serial_Update("Sample Receiver.hsr", @"Serial Library\Sample Brand\Receiver\Sample Receiver.hsr", Time.ToString(), "0"));
            Assert.Equal("receiver", File.ReadAllText(Ftp + "SerialLibrary/Sample Brand/Receiver/Sample Receiver.hsr"));
            // Both seeded rows now carry Time as their date.
            Assert.Equal(new[] { "3/5/2025 2:20:30 PM", "3/5/2025 2:20:30 PM" },
                Sql(Config, "select Date as v from ir_table", "select Date as v from serial_table"));

            // A file the server library does not hold is refused with a message, and not sent.
            OnDialog(d => Press(d, "OK"));
            Assert.False(Config.PostFile2_IR_Update(MakeFile("Other.HIR", "other"), @"IR Library\Sample Brand\TV\Other.HIR", Time.ToString(), "0"));
            Assert.False(File.Exists(Ftp + "IRLibrary/Sample Brand/TV/Other.HIR"));
            Assert.Equal(new[] { "1.0.0.5" }, Sql(Config, "select Version as v from library_versions where Library = 'IR'"));
        }

        [Fact]
        public void DeletingAFileRemovesItsRowAndTheLocalFile()
        {
            string local = Config.LocalIRFolder + @"Sample Brand\TV\Sample TV.hir";
            Config.MakeSureFoldersExist(local);
            File.WriteAllText(local, "tv");
            // Status check and catalog download give the delete page its tree.
            Config.CheckLibraryStatus2();
            Config.DownloadLibraryXMLFiles();
            using (CUploadResources_IR_Delete delete = new CUploadResources_IR_Delete(Config, DisplayType.IR))
            {
                // Each answer arms the next before pressing, since every press opens a modal
                // window that blocks until answered: the page, the row confirmation, then the file
                // confirmation.
                OnDialog(d =>
                {
                    // Two confirmations: the server row, then the local file.
                    OnDialog(sure => { OnDialog(file => Press(file, "Yes")); Press(sure, "Yes"); });
                    // The brand is looked up under the tree's first root node, then its TV
                    // category and first file.
                    Node brand = ((TreeControl)d.Controls.Find("tc_Tree", true)[0]).Nodes[0].Nodes.Cast<Node>().Single(n => n.Text == "Sample Brand");
                    brand.Nodes.Cast<Node>().Single(n => n.Text == "TV").Nodes[0].Select();
                    Press(d, "Delete");
                });
                Assert.Equal(DialogResult.OK, delete.ShowDialog());
            }
            Assert.Empty(Sql(Config, "select Name as v from ir_table"));
            Assert.False(File.Exists(local));
            Assert.Equal(new[] { "1.0.0.5" }, Sql(Config, "select Version as v from library_versions where Library = 'IR'"));
        }

        [Fact]
        public void ASerialBrandTypedOverThePickedOneIsNotPosted()
        {
            MakeFile("Den Amp.HSR", "den amp");
            using (CUploadResources_IR page = new CUploadResources_IR(Config, DisplayType.Serial))
            {
                // Showing the page creates its controls so the finders can reach them.
                page.Show();
                Find<TreeControl>(page, "tc_Categories").Nodes.Cast<Node>().Single(n => n.Text == "Receiver").Select();
                Find<TextBox>(page, "tb_FileName").Text = "Den Amp.HSR";
                Find<TextBox>(page, "tb_Path").Text = Source.TrimEnd('/');
                Find<TextBox>(page, "tb_Date").Text = Time.ToString();
                // The brand box is editable, but only a picked brand carries the ID that is posted.
                Find<TreeControl>(page, "tc_Brands").Nodes.Cast<Node>().Single(n => n.Text == "Sample Brand").Select();
                // The typed text no longer matches the picked brand, so the first post adds no
                // row.
                Find<TextBox>(page, "tb_Brand").Text = "Acme";
                Press(page, "Post");
                Assert.Empty(Sql(Config, "select Name as v from serial_table where Name = 'Den Amp.HSR'"));
                Find<TextBox>(page, "tb_Brand").Text = "Sample Brand";
                Press(page, "Post");
            }
            // After the brand text matches the picked brand again, the second post uploads under
            // Sample Brand/Receiver.
            Assert.Equal("den amp", File.ReadAllText(Ftp + "SerialLibrary/Sample Brand/Receiver/Den Amp.HSR"));
        }
    }
}
