/*
 * Drives the IR editor page, HIR_Display, on a temporary library folder made for each test
 * instance. The constructor builds the configuration and copies in Categories.dat, then shows the
 * page in a window. Tests open the page's modal dialogs through its buttons and commands. OnDialog
 * must be called before the step that opens a dialog, because that step blocks in the dialog's
 * message loop. A timer created by OnDialog then finds the new dialog and runs the given answer.
 * Dispose frees the timers, the window and the folder, and fails the test if any timer never found
 * its dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using gTools;
using SyroTix;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// The IR editor page (HIR_Display) on a library folder of its own: its dialogs are answered
    /// from a timer, as a user would. Tests that open windows share the collection "Windows": a
    /// modal dialog blocks the windows of a test running alongside.
    /// </summary>
    [Collection("UI")]
    public class IRLibraryTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own GUID-named root.
        /// </summary>
        private readonly string Root = Path.Combine(Path.GetTempPath(), "gt-ir-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly CUniversalCommands Universal = new CUniversalCommands();
        private readonly CConfigData Config;
        private readonly Form Window = new Form();
        private readonly HIR_Display Page;
        /// <summary>
        /// Timers from OnDialog that have not yet found their dialog; Dispose reports what is left.
        /// </summary>
        private readonly List<Timer> Pending = new List<Timer>();

        public IRLibraryTests()
        {
            // A window test run before on this thread can leave messages that end the next
            // dialog at once, unanswered: they are handled first.
            Application.DoEvents();
            Config = new CConfigData(new CListTree());
            Config.LocalIRFolder = Root + "IRLibrary\\";
            Config.LocalgToolsFolder = Root + "gTools\\";
            Directory.CreateDirectory(Root + "gTools");
            // The page gets its own copy of the checkout's Categories.dat in the configured gTools
            // folder.
            File.Copy(RepoFile("004_gTools/gTools/Categories.dat"), Root + "gTools/Categories.dat");
            Page = new HIR_Display(Universal, Config);
            Page.Dock = DockStyle.Fill;
            Window.Controls.Add(Page);
            Window.Show();
        }

        public void Dispose()
        {
            // The count is taken first and asserted last, so the window and folder are removed
            // even when the check fails.
            int unanswered = Pending.Count;
            Pending.ForEach(t => t.Dispose());
            Window.Dispose();
            Directory.Delete(Root, true);
            Assert.Equal(0, unanswered);
        }

        /// <summary>
        /// Writes a user file with two codes, "Power" and "Vol Up", both with the same CCF, under
        /// brand\category\name in the IR folder, and returns its path.
        /// </summary>
        private string MakeFile(string brand, string category, string name)
        {
            CIRDevice device = new CIRDevice();
            foreach (string code in new string[] { "Power", "Vol Up" })
            {
                CIRCode c = new CIRCode();
                c.Name = code;
                c.WaveForm0.CCF = "0000 006d 0001 0001 0157 00ac 0015 0041 0015 0689";
                device.Codes.Add(c);
            }
            string path = Config.LocalIRFolder + brand + "\\" + category + "\\" + name;
            Config.MakeSureFoldersExist(path);
            Assert.True(device.Write(path));
            return path;
        }

        /// <summary>
        /// Runs answer on the next modal dialog that opens, from a timer on this thread. A dialog
        /// left unanswered fails the test in Dispose.
        /// </summary>
        private void OnDialog(Action<Form> answer)
        {
            // Forms open now, such as Window, are excluded, so only a dialog opened later is
            // answered.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            // A Windows Forms timer ticks on this thread, including inside a nested ShowDialog
            // loop, so it can reach the blocking dialog.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The most recent modal, visible form that was not open before is the dialog to
                // answer.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !before.Contains(f));
                if (dialog != null)
                {
                    // Stopping and removing the timer before answer means a tick during answer
                    // cannot handle the same dialog twice.
                    timer.Stop();
                    Pending.Remove(timer);
                    answer(dialog);
                }
            };
            Pending.Add(timer);
            timer.Start();
        }

        private static CIRDevice Read(string path)
        {
            CIRDevice device = new CIRDevice();
            Assert.True(device.Read(path));
            return device;
        }

        [Fact]
        public void EditsACodeAndSavesTheFile()
        {
            string file = MakeFile("Acme", "TV", "Den.HIR");
            Assert.True(Page.SetFile(file, true));
            // Node 1 is "Vol Up"; the rename dialog's answer is queued before Rename is pressed,
            // since the press blocks until the dialog closes.
            Find<TreeControl>(Page, "tc_Commands").Nodes[1].Select();
            OnDialog(d => { d.Controls.OfType<TextBox>().Single().Text = "Volume Up"; Press(d, "Rename"); });
            Press(Page, "Rename");
            ComboBox function = Find<ComboBox>(Page, "cb_UniversalCommands");
            function.SelectedIndex = function.Items.IndexOf("Volume Up");
            // The saved file is read back right after this step, with the new name, function and
            // three pairs.
            Page.SafetyCheck();

            CIRCode code = Read(file).Codes[1];
            Assert.Equal("Volume Up", code.Name);
            Assert.Equal(1400, code.Function);
            Assert.Equal(3, code.WaveForm0.nPairs);

            // A library file (not the user's), such as the served samples, opens read-only with its
            // codes, and a missing one hides the page.
            foreach (string sample in new[] { "TV/Sample TV.hir", "DVD/Sample DVD.hir" })
            {
                // Opened with false, a sample has Add Command disabled, yet all four of its codes
                // are listed.
                Assert.True(Page.SetFile(RepoFile("stubs/library-server/files/IRLibrary/Sample Brand/" + sample), false));
                Assert.False(Find<Button>(Page, "bt_AddCommand").Enabled);
                Assert.Equal(4, Find<TreeControl>(Page, "tc_Commands").Nodes.Count);
                Assert.Equal("Power On", Find<TreeControl>(Page, "tc_Commands").Nodes[0].Text);
            }
            // SetFile returns false for a missing path and hides the page.
            Assert.False(Page.SetFile(file + ".gone", true));
            Assert.False(Page.Visible);
        }

        [Fact]
        public void CreatesAFileFromATemplate()
        {
            OnDialog(d =>
            {
                Find<ComboBox>(d, "cb_Categories").Text = "Cable";
                Find<ComboBox>(d, "cb_Templates").Text = "Cable";
                Find<TextBox>(d, "tb_RemoteName").Text = "Box.HIR";
                Press(d, "Create");
            });
            // The target is given as a tree path to the brand; the category picked in the dialog
            // becomes the subfolder, giving Acme\Cable\Box.HIR.
            Page.SetFileCommand(FileCommand.Create, "IR Library\\Acme", null, null, false);

            CIRDevice created = Read(Config.LocalIRFolder + "Acme\\Cable\\Box.HIR");
            CIRDevice template = new CIRDevice();
            // The template is loaded on its own so the created file's code names can be compared
            // in order.
            template.LoadTemplate("Cable", Universal);
            Assert.Equal(template.Codes.Select(c => c.Name), created.Codes.Select(c => c.Name));
            Assert.Equal("Channel Up", created.Codes[0].Name);
            Assert.Equal(1702, created.Codes[0].Function);
        }

        [Fact]
        public void TemplatesHoldOnlyKnownCommands()
        {
            CIRDevice device = new CIRDevice();
            device.LoadTemplate("Universal Remote", Universal);
            Assert.DoesNotContain(device.Codes, c => c.Name == "Unknown");
            Assert.InRange(device.Codes.Count, 100, 1000);
            // No code of this template has a function number from 2100 to 2142.
            Assert.DoesNotContain(device.Codes, c => (c.Function >= 2100) && (c.Function <= 2142));

            device.LoadTemplate("ELAN OSD", Universal);
            // Loading a second template into the same device leaves 43 codes, not 100 or more plus
            // 43, so LoadTemplate replaces the codes already there.
            Assert.Equal(43, device.Codes.Count);
            Assert.Equal("OSD:Channel Down", device.Codes[42].Name);
        }

        [Fact]
        public void CopiesRenamesAndDeletesAFile()
        {
            string file = MakeFile("Acme", "TV", "Den.HIR");
            Page.SetFile(file, false);
            OnDialog(d => { Find<TextBox>(d, "tb_RemoteName").Text = "Den Copy.HIR"; Press(d, "Create"); });
            Page.SetFileCommand(FileCommand.Copy, "IR Library\\Acme\\TV\\Den.HIR", null, null, false);
            string copy = Config.LocalIRFolder + "Acme\\TV\\Den Copy.HIR";
            Assert.Equal(2, Read(copy).Codes.Count);
            // Though the original was opened with false, Add Command is enabled after the copy.
            Assert.True(Find<Button>(Page, "bt_AddCommand").Enabled);

            // The rename dialog keeps the library's extension; the page follows its file.
            CHIR_RenameFilename rename = new CHIR_RenameFilename(Config, "IR Library\\Acme\\TV\\Den Copy.HIR", DisplayType.IR);
            OnDialog(d => { Find<TextBox>(d, "tb_Filename").Text = "Bedroom"; Press(d, "Rename"); });
            // The test shows the rename dialog itself; "Bedroom" is entered without an extension,
            // and ToFilename gains .HIR.
            Assert.Equal(DialogResult.OK, rename.ShowDialog());
            Assert.Equal(Config.LocalIRFolder + "Acme\\TV\\Bedroom.HIR", rename.ToFilename);
            Page.SetFileCommand(FileCommand.Rename, null, rename.FromFilename, rename.ToFilename, false);
            Assert.False(File.Exists(copy));
            Assert.Equal(2, Read(rename.ToFilename).Codes.Count);

            OnDialog(d => Press(d, "Yes"));
            // The answer "Yes" confirms the delete; afterwards the file is gone and the page
            // hidden, while the original Den.HIR remains.
            Page.SetFileCommand(FileCommand.Delete, "IR Library\\Acme\\TV\\Bedroom.HIR", null, null, false);
            Assert.False(File.Exists(rename.ToFilename));
            Assert.False(Page.Visible);
            Assert.True(File.Exists(file));
        }
    }
}
