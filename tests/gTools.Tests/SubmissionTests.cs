using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SyroTix;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Review of submitted files against serve.sh's stand-ins: the submissions rows in MariaDB,
    /// their files on the FTP server (GTOOLS_FTP_ROOT). Dialogs are answered from timers.
    /// </summary>
    [Collection("UI")]
    public class SubmissionTests : IDisposable
    {
        private readonly CConfigData Config;
        private readonly string Ftp = Environment.GetEnvironmentVariable("GTOOLS_FTP_ROOT") + "/supportdocs/";
        private readonly List<Timer> Timers = new List<Timer>();
        private readonly List<string> Messages = new List<string>();
        private static readonly string[] Clear = { "delete from ir_table", "delete from serial_table", "delete from brand_table",
            "delete from category_table", "delete from library_versions", "delete from submissions" };
        private Action<Form> Review;

        public SubmissionTests()
        {
            Application.DoEvents();
            Config = new CConfigData(new CListTree());
            Sql(Config, Clear);
            Sql(Config, "insert into brand_table values (1, 'Acme')", "insert into category_table values (1, 'TV'), (3, 'Receiver')",
                // A version no other test leaves in the local catalog, so a post rebuilds it.
                "insert into library_versions values ('IR', '1.0.0.14'), ('Serial', '1.0.0.14')",
                "insert into submissions (ID, Filename, Company, Category, Date, Library, SubmittedBy) values " +
                "(7, 'Den TV.HIR', 'Acme', 'TV', '3/5/2025 2:20:30 PM', 'IR', 42), (8, 'Den Amp.HSR', 'Acme', 'Receiver', '3/5/2025 2:20:30 PM', 'Serial', 42), " +
                "(9, 'Gone.HIR', 'Acme', 'TV', '3/5/2025 2:20:30 PM', 'IR', 42)");
            CIRDevice ir = new CIRDevice();
            CIRCode code = new CIRCode() { Name = "Power" };
            code.WaveForm0.CCF = "0000 006d 0001 0001 0157 00ac 0015 0041 0015 0689";
            ir.Codes.Add(code);
            Directory.CreateDirectory(Ftp + "Submissions/7");
            Assert.True(ir.Write(Ftp + "Submissions/7/Den TV.HIR"));
            CSerialDevice serial = new CSerialDevice();
            serial.Reset();
            serial.Codes.Add(new CSerialCode { Name = "Power", Data = Encoding.ASCII.GetBytes("PWR ON").ToList() });
            Directory.CreateDirectory(Ftp + "Submissions/8");
            Assert.True(serial.Write(Ftp + "Submissions/8/Den Amp.HSR"));
            // Transfer dialogs are closed with Return when done, message boxes noted and closed; the
            // review form is answered by Review from a timer of its own (Mono's timers do not re-enter).
            Every(delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                {
                    Button ok = All(f).OfType<Button>().FirstOrDefault(b => b.Enabled && (b.Text == "Return" || b.Text == "OK"));
                    if (f is CSubmitFiles_Edit_Files || ok == null) continue;
                    if (!(f is CFTP_Tansfer)) Messages.Add(f.Text);
                    ok.PerformClick();
                }
            });
            Every(delegate
            {
                Form form = Application.OpenForms.OfType<CSubmitFiles_Edit_Files>().FirstOrDefault(f => f.Visible);
                if (form != null && Review != null) { Action<Form> review = Review; Review = null; review(form); }
            });
        }

        public void Dispose()
        {
            Timers.ForEach(t => t.Dispose());
            Sql(Config, Clear);
            foreach (string folder in new[] { Config.LocalIRFolder + "Acme", Config.LocalTempTransferFolder + "Submissions" })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        private void Every(Action tick)
        {
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += delegate { tick(); };
            Timers.Add(timer);
            timer.Start();
        }

        // Opens the submission of the given file from the page, as a double click does.
        private void Open(Control page, DataGridView grid, string filename, Action<Form> review)
        {
            Review = review;
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Filename_Col"].Value == filename).Cells[0];
            Press(page, "Open");
        }

        [Fact]
        public void PostingASubmissionAddsItToTheLibraryAndRejectingMarksIt()
        {
            using (Form host = new Form() { Width = 900, Height = 600 })
            {
                CSubmitiator_Display page = new CSubmitiator_Display(Config, new CUniversalCommands()) { Dock = DockStyle.Fill };
                host.Controls.Add(page);
                host.Show();
                DataGridView grid = All(page).OfType<DataGridView>().Single();
                Assert.Equal(new[] { "7", "8", "9" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ID_Col"].Value));

                // Posted under its company and category, by its submitter; the row leaves the list.
                Open(page, grid, "Den TV.HIR", f => { Press(f, "Post on distribution site"); Press(f, "Canel"); });
                Assert.Equal(new[] { "Den TV.HIR 1 1 42 3/5/2025 2:20:30 PM" },
                    Sql(Config, "select concat(Filename, ' ', Brand, ' ', Category, ' ', SubmittedBy, ' ', Date) as v from ir_table"));
                Assert.Equal(File.ReadAllBytes(Ftp + "Submissions/7/Den TV.HIR"), File.ReadAllBytes(Ftp + "IRLibrary/Acme/TV/Den TV.HIR"));
                // Its local copy has its row's date: the library is up to date.
                Config.IRLibrary.Load();
                Assert.True(File.Exists(Config.LocalIRFolder + @"Acme\TV\Den TV.HIR"));
                Assert.False(Config.IRLibrary.AnyMissingFiles());

                Open(page, grid, "Den Amp.HSR", f => { Press(f, "Reject"); Press(f, "Canel"); });
                Assert.Empty(Sql(Config, "select Name as v from serial_table"));
                Assert.Equal(new[] { "7 P", "8 R", "9 " }, Sql(Config, "select concat(ID, ' ', Status) as v from submissions order by ID"));

                // A submission whose file is not on the server is not opened, and stays.
                Open(page, grid, "Gone.HIR", f => Press(f, "Canel"));
                Assert.NotNull(Review);
                Assert.Equal(new[] { "Submitted Files" }, Messages);
                Assert.Equal(new[] { "9" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ID_Col"].Value));
            }
        }
    }
}
