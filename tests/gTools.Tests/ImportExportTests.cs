/*
 * Drives the import and export dialogs end to end against throwaway library folders under a
 * per-test temp directory, then checks which files arrived where. Each test queues answers with On
 * before it opens a dialog with ShowDialog or runs a library command. Each answer is a Windows
 * Forms timer that ticks inside that modal loop on the UI thread, waits for a window by title and
 * button text, optionally fills it in, and presses the button. Library builds the folder layout,
 * Hir writes user files into it, and Codes reads a file back as name/pair-count strings. Dispose
 * deletes the folders and fails the test if any queued answer never found its window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using gTools;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Import and export of user files between library folders of the tests' own. The dialogs,
    /// Mono's file dialogs among them, are answered from a timer by their titles, as a user would.
    /// </summary>
    [Collection("UI")]
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance; it ends in a forward slash, while the subfolders built on it
        /// use backslashes.
        /// </summary>
        private readonly string Temp = Path.Combine(Path.GetTempPath(), "gt-ie-" + Guid.NewGuid().ToString("N")) + "/";
        /// <summary>
        /// Timers whose window has not appeared yet; On removes a timer once it answers, so
        /// whatever remains at Dispose counts unanswered dialogs.
        /// </summary>
        private readonly List<Timer> Pending = new List<Timer>();

        public ImportExportTests()
        {
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The count is taken before the timers are disposed and asserted only after the folder
            // is deleted, so a dialog that never appeared still leaves no files behind.
            int unanswered = Pending.Count;
            Pending.ForEach(t => t.Dispose());
            Directory.Delete(Temp, true);
            Assert.Equal(0, unanswered);
        }

        /// <summary>A library folder with an empty IR catalog and the shipped categories; all share one data transfer folder.</summary>
        private CConfigData Library(string name)
        {
            CConfigData c = new CConfigData(new CListTree());
            c.LocalRootFolder = Temp + name + "\\";
            c.LocalgToolsFolder = c.LocalRootFolder + "gTools\\";
            c.LocalIRFolder = c.LocalRootFolder + "IRLibrary\\";
            c.LocalLanguageFolder = c.LocalRootFolder + "Language_Library\\";
            c.LocalTempTransferFolder = c.LocalRootFolder + "Temp\\";
            // Every library made in one test points at this same folder, which is how an export
            // from one library becomes the import source of another.
            c.LocalDataTransferFolder = Temp + "DataTransfer\\";
            Directory.CreateDirectory(c.LocalgToolsFolder);
            Directory.CreateDirectory(c.LocalDataTransferFolder);
            File.Copy(RepoFile("004_gTools/gTools/Categories.dat"), c.LocalgToolsFolder + "Categories.dat");
            Directory.CreateDirectory(c.LocalIRFolder);
            // An empty catalog: files absent from it are the ones these tests treat as the user's
            // own.
            File.WriteAllText(c.LocalIRFolder + "IRLibrary.xml", "<IRLibrary/>");
            return c;
        }

        /// <summary>
        /// Writes a HIR file at a path relative to the IR folder, one code per name, each with the
        /// same CCF, creating missing folders first; returns the full path.
        /// </summary>
        private static string Hir(CConfigData c, string relative, params string[] codes)
        {
            CIRDevice device = new CIRDevice();
            foreach (string name in codes)
            {
                CIRCode code = new CIRCode();
                code.Name = name;
                code.WaveForm0.CCF = "0000 006d 0001 0001 0157 00ac 0015 0041 0015 0689";
                device.Codes.Add(code);
            }
            string path = c.LocalIRFolder + relative;
            c.MakeSureFoldersExist(path);
            Assert.True(device.Write(path));
            return path;
        }

        /// <summary>
        /// One "name/pair count" string per code in file order, so a single assertion compares
        /// names, order and wave form size; a failed read fails the test.
        /// </summary>
        private static List<string> Codes(string path)
        {
            CIRDevice device = new CIRDevice();
            Assert.True(device.Read(path));
            return device.Codes.Select(c => c.Name + "/" + c.WaveForm0.nPairs).ToList();
        }

        /// <summary>
        /// Once the window of this title shows a button of this text, runs fill on it and presses
        /// the button.
        /// </summary>
        private void On(string title, string button, Action<Form> fill)
        {
            // The timer ticks on the UI thread and keeps running while ShowDialog or a library
            // command holds that thread in a modal loop, so On must be called before that blocking
            // call.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Requiring the button to be present lets two timers wait on one title for
                // different stages, such as Export and then Done.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && (f.Text == title) && (Button(f, button) != null));
                if (form != null)
                {
                    // Stopped and taken off Pending before fill runs, so it never answers twice,
                    // and a fill that queues another On is counted separately.
                    timer.Stop();
                    Pending.Remove(timer);
                    if (fill != null) fill(form);
                    Button(form, button).PerformClick();
                }
            };
            Pending.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// First visible button with this exact text among the controls All yields; null means On
        /// keeps waiting.
        /// </summary>
        private static Button Button(Control parent, string text)
        {
            return All(parent).OfType<Button>().FirstOrDefault(b => b.Visible && (b.Text == text));
        }

        /// <summary>
        /// Throws unless the form holds exactly one control of the type.
        /// </summary>
        private static T Single<T>(Form form) where T : Control
        {
            return All(form).OfType<T>().Single();
        }

        /// <summary>Mono's file dialog: the name is typed into its editable box.</summary>
        private void OnFile(string title, string button, string file)
        {
            // The first ComboBox of DropDown style is the editable name box; the typed path
            // replaces what the dialog proposed.
            On(title, button, d => All(d).OfType<ComboBox>().First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = file);
        }

        /// <summary>The import dialog's list of the data transfer folder.</summary>
        private void ChooseImport(string file)
        {
            On("Import File", "OK", d => Single<ListBox>(d).SelectedItem = Single<ListBox>(d).Items.Cast<string>().Single(f => f.EndsWith(file)));
        }

        [Fact]
        public void ExportsTwoUserFilesToAZipAndImportsItIntoAnEmptyLibrary()
        {
            CConfigData from = Library("from");
            // Lib.HIR is listed in the catalog, while Den.HIR and Box.HIR are not.
            File.WriteAllText(from.LocalIRFolder + "IRLibrary.xml",
                "<IRLibrary><Folder Name=\"Acme\"><Folder Name=\"TV\"><File Name=\"Lib.HIR\" Time=\"1/1/2020 10:00:00 AM\"/></Folder></Folder></IRLibrary>");
            Hir(from, "Acme\\TV\\Lib.HIR", "Power");
            Hir(from, "Acme\\TV\\Den.HIR", "Power On", "Mute");
            Hir(from, "Acme\\Cable\\Box.HIR", "Guide");
            from.IRLibrary = new CIRLibrary(from);
            // The path typed into the file dialog uses only forward slashes.
            string zip = from.LocalDataTransferFolder.Replace('\\', '/') + "user.zip_IR";

            // All answers are queued before ShowDialog blocks: the save dialog, the Export press,
            // then Done.
            OnFile("Save As", "Save", zip);
            // The user's files are chosen by checking the root: its check goes down the tree.
            On("Import/Export", "Export", d => { Node root = Single<TreeControl>(d).Nodes[0]; root.Checked = false; root.Checked = true; });
            On("Import/Export", "Done", null);
            // With 0 as the last argument the dialog is driven through Export; the imports below
            // pass 1.
            Assert.Equal(DialogResult.OK, new CImportExport(from, DisplayType.IR, "", 0).ShowDialog());
            Assert.True(File.Exists(zip));

            // Only the user's files travel; they land in their brand and category folders.
            CConfigData to = Library("to");
            to.IRLibrary = new CIRLibrary(to);
            ChooseImport("user.zip_IR");
            On("Import/Export", "Import", null);
            On("Import/Export", "Done", null);
            Assert.Equal(DialogResult.OK, new CImportExport(to, DisplayType.IR, "", 1).ShowDialog());
            // Each code written by Hir reads back with 3 pairs, and the codes keep their order.
            Assert.Equal(new[] { "Power On/3", "Mute/3" }, Codes(to.LocalIRFolder + "Acme\\TV\\Den.HIR"));
            Assert.Equal(new[] { "Guide/3" }, Codes(to.LocalIRFolder + "Acme\\Cable\\Box.HIR"));
            Assert.False(File.Exists(to.LocalIRFolder + "Acme\\TV\\Lib.HIR"));

            // The tree's Import Compressed Files takes the same zip.
            CConfigData third = Library("third");
            third.IRLibrary = new CIRLibrary(third);
            OnFile("Open", "Open", zip);
            // Pressing Import first queues the Done answer for the same window title.
            On("Import Compressed Files", "Import", d => On(d.Text, "Done", null));
            third.IRLibrary.ImportCompressedCommand("IR Library", false);
            Assert.Equal(new[] { "Guide/3" }, Codes(third.LocalIRFolder + "Acme\\Cable\\Box.HIR"));
            // The rebuilt catalog has a single brand folder whose TV folder holds just Den.HIR.
            Assert.Contains(third.IRLibrary.Folder.Folders.Single().Folders, f => (f.Name == "TV") && (f.Files.Single().Name == "Den.HIR"));
        }

        [Fact]
        public void ExportFileInTheCategoryFirstTreeCopiesTheUsersFile()
        {
            CConfigData c = Library("lib");
            string den = Hir(c, "Acme\\TV\\Den.HIR", "Power");
            c.IRLibrary = new CIRLibrary(c);
            string copy = c.LocalDataTransferFolder.Replace('\\', '/') + "Den copy.HIR";
            OnFile("Save As", "Save", copy);
            // The path names the category before the brand (TV, then Acme), while on disk the file
            // sits under Acme\TV; the export copies its bytes unchanged.
            c.IRLibrary.ExportCommand("IR Library\\TV\\Acme\\Den.HIR", true, DisplayType.IR);
            Assert.Equal(File.ReadAllBytes(den), File.ReadAllBytes(copy));
            // No TV folder is found at the catalog's top, so the category-first path was not
            // turned into a folder.
            Assert.Null(c.IRLibrary.GetFolder(null, "TV", false));
        }

        [Fact]
        public void ImportsASingleIrfFileAsHir()
        {
            CConfigData c = Library("lib");
            c.IRLibrary = new CIRLibrary(c);
            File.WriteAllLines(c.LocalDataTransferFolder + "Old.IRF", new[] { "ELAN_IR_LIBRARY_101", "IRF^Acme^Old TV^",
                "~0001Power On^", ":00004000000200", ":00001000000100", "^", ":00480001", "^", ":0", ":1", ":1", "%" });

            ChooseImport("Old.IRF");
            // The typed remote name becomes the HIR file name, placed under the brand and category
            // of the path passed to the dialog.
            On("Location and filename", "Create", d => All(d).OfType<TextBox>().Single(t => t.Name == "tb_RemoteName").Text = "Old Remote");
            Assert.Equal(DialogResult.OK, new CImportExport(c, DisplayType.IR, "IR Library\\Acme\\TV", 1).ShowDialog());
            Assert.Equal(new[] { "Power On/3" }, Codes(c.LocalIRFolder + "Acme\\TV\\Old Remote.HIR"));
        }

        [Fact]
        public void ImportsALanguageZip()
        {
            CConfigData from = Library("from");
            string language = "<NewDataSet><language><id>1</id></language></NewDataSet>";
            Directory.CreateDirectory(from.LocalLanguageFolder + "Data");
            File.WriteAllText(from.LocalLanguageFolder + "Data\\fr.XML", language);
            // The zip holds everything under the from root; the import must place fr.XML in the
            // target's own Data folder.
            CZipUtil.ZipFiles(from.LocalRootFolder, from.LocalDataTransferFolder + "user.zip_Language", "");

            CConfigData to = Library("to");
            ChooseImport("user.zip_Language");
            On("Import/Export", "Import", null);
            On("Import/Export", "Done", null);
            Assert.Equal(DialogResult.OK, new CImportExport(to, DisplayType.Language, "", 1).ShowDialog());
            Assert.Equal(language, File.ReadAllText(to.LocalLanguageFolder + "Data\\fr.XML"));
        }

        [Fact]
        public void AnImportThatMeetsAnExistingFileAsksForANewName()
        {
            CConfigData c = Library("lib");
            string language = "<NewDataSet><language><id>1</id></language></NewDataSet>";
            File.WriteAllText(c.LocalDataTransferFolder + "de.XML", language);
            Directory.CreateDirectory(c.LocalLanguageFolder + "Data");
            File.WriteAllText(c.LocalLanguageFolder + "Data\\de.XML", "<NewDataSet/>");

            ChooseImport("de.XML");
            // The conflict dialog's only text box takes the new name, and Rename imports the file
            // under it.
            On("File Already Exists", "Rename", d => Single<TextBox>(d).Text = "de2.XML");
            Assert.Equal(DialogResult.OK, new CImportExport(c, DisplayType.Language, "", 1).ShowDialog());
            Assert.Equal(language, File.ReadAllText(c.LocalLanguageFolder + "Data\\de2.XML"));
            // The file that was already there is left as it was.
            Assert.Equal("<NewDataSet/>", File.ReadAllText(c.LocalLanguageFolder + "Data\\de.XML"));
        }
    }
}
