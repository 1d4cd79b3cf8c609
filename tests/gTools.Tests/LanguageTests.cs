/*
 * Drives the language editor page and the language download dialog over a local language folder.
 * Language files are written as id|value|vendor triples and read back in the same form for
 * comparison. The constructor removes the files the tests create, so each test starts from the
 * same folder. The download test answers the dialog's per-word questions from a timer while
 * ShowDialog blocks. It then checks how user, kept and library words were merged and that the
 * catalog reports nothing missing or out of date.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using gTools;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// The language editor and language download in the private library folder test.sh gives,
    /// against the HTTP stand-in over stubs/library-server/files/Language_Library.
    /// </summary>
    [Collection("UI")]
    public class LanguageTests : IDisposable
    {
        private readonly CConfigData Config;
        private readonly string Data;
        private readonly Form Window = new Form();

        public LanguageTests()
        {
            // Processes any pending window messages before the configuration is built.
            Application.DoEvents();
            Config = new CConfigData(new CListTree());
            Data = Config.LocalLanguageFolder + "Data\\";
            // File.Delete does nothing for an absent file, so this clearing runs the same whether
            // or not the files exist.
            foreach (string name in new[] { "Lang_test.xml", "Lang_sample.xml", "Lang_ger.xml", "Lang_rus.xml" })
            {
                File.Delete(Data + name);
            }
        }

        public void Dispose()
        {
            Window.Dispose();
        }

        private void WriteLanguage(string name, params string[] strings)
        {
            // Each triple is split on '|' into the id, value and vendor attributes, inside a
            // language element with codepage 1252.
            File.WriteAllText(Data + name, "<?xml version=\"1.0\" encoding=\"utf-8\"?><NewDataSet><language codepage=\"1252\">" +
                String.Concat(strings.Select(s => s.Split('|')).Select(s => "<string id=\"" + s[0] + "\" value=\"" + s[1] + "\" vendor=\"" + s[2] + "\" />")) +
                "</language></NewDataSet>");
        }

        private string[] ReadLanguage(string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Data + name);
            // Strings come back in document order, so the arrays compare position by position with
            // what WriteLanguage was given.
            return doc.SelectNodes("/NewDataSet/language/string").Cast<XmlElement>()
                .Select(s => s.GetAttribute("id") + "|" + s.GetAttribute("value") + "|" + s.GetAttribute("vendor")).ToArray();
        }

        [Fact]
        public void EditsAStringAndTheCharacterSetAndSaves()
        {
            WriteLanguage("Lang_test.xml", "MainMenu|Main Menu|e", "Lighting|Lighting|e", "Music|Tunes|k");
            TLanguage_Display page = new TLanguage_Display(Config) { Dock = DockStyle.Fill };
            Window.Controls.Add(page);
            Window.Show();
            page.SetFile("Data\\Lang_test.xml", true);

            DataGridView grid = (DataGridView)page.Controls.Find("dg_Strings", true).Single();
            Assert.Equal(3, grid.Rows.Count);
            grid.Rows[1].Cells[1].Value = "Lights";
            grid.Rows[2].Cells[1].Value = "Songs";
            ((ComboBox)page.Controls.Find("cb_CharacterSet", true).Single()).SelectedItem = "Cyrillic";
            Press(page, "Save");

            // An edited vendor word becomes the user's (u); a kept word (k) stays kept.
            Assert.Equal(new[] { "MainMenu|Main Menu|e", "Lighting|Lights|u", "Music|Songs|k" }, ReadLanguage("Lang_test.xml"));
            XmlDocument doc = new XmlDocument();
            doc.Load(Data + "Lang_test.xml");
            // Choosing Cyrillic writes codepage 1251 in place of the 1252 the file started with.
            Assert.Equal("1251", ((XmlElement)doc.SelectSingleNode("/NewDataSet/language")).GetAttribute("codepage"));
            Assert.Equal("u", grid.Rows[1].Cells[2].Value);
        }

        [Fact]
        public void DownloadsMissingFilesAndKeepsTheUsersWords()
        {
            // Installs a Windows Forms synchronization context so that posted continuations run on
            // this UI thread during ShowDialog.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            File.WriteAllText(Config.LocalLanguageFolder + "LanguageLibrary.xml", "<LanguageLibrary><Version Name=\"0\" /><Folder Name=\"Data\" /></LanguageLibrary>");

            // The user's copy of a library file: one word to keep when asked, one declined, one kept (k).
            WriteLanguage("Lang_sample.xml", "MainMenu|Home|u", "Lighting|Lights|k", "Climate|Heating|u", "Security|Security|e");
            using (TLanguage_Download download = new TLanguage_Download(Config, LibraryType.Language, Config.LanguageLibrary.Folder))
            {
                // After the constructor's deletions, the catalog counts two missing files and
                // marks the user's Lang_sample.xml as out of date.
                Assert.Equal(2, Config.LanguageLibrary.MissingFiles.Count);
                Assert.Equal("Lang_sample.xml", Config.LanguageLibrary.OutOfDateFiles.Single().Name);
                Stopwatch time = Stopwatch.StartNew();
                int asked = 0;
                Form answered = null;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
                timer.Tick += delegate
                {
                    // Looks for the newest visible modal Word Update box. The answered field stops
                    // the same box from being pressed again on later ticks before it closes.
                    Form word = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.Text == "Word Update");
                    // && binds tighter than ||, so the else branch ends the dialog in two cases:
                    // when no box is open and Start Download is enabled again, or once 30 seconds
                    // have passed.
                    if ((word != null) && (word != answered))
                    {
                        answered = word;
                        // Asked in the file's order: Home is kept, Heating is not.
                        Press(word, (asked++ == 0) ? "Yes" : "No");
                    }
                    else if ((word == null) && download.Controls.Cast<Control>().Single(c => c.Text == "Start Download").Enabled || (time.Elapsed.TotalSeconds > 30))
                    {
                        timer.Stop();
                        Press(download, "Done");
                    }
                };
                // Start Download is pressed only after the dialog is shown. The timer then drives
                // the rest until Done ends ShowDialog.
                download.Shown += delegate { Press(download, "Start Download"); timer.Start(); };
                download.ShowDialog();
                timer.Dispose();
                Assert.Equal(2, asked);
            }

            // Home was kept on Yes and becomes k. Heating was declined and returns to the
            // library's Climate with vendor e. Music and AllOff are library strings appended after
            // the user's.
            Assert.Equal(new[] { "MainMenu|Home|k", "Lighting|Lights|k", "Climate|Climate|e", "Security|Security|e", "Music|Music|e", "AllOff|All Off|e" },
                ReadLanguage("Lang_sample.xml"));
            Assert.Equal("Lighting|Beleuchtung|e", ReadLanguage("Lang_ger.xml")[1]);
            // No file ending in an underscore may remain in Data after the download.
            Assert.Empty(Directory.GetFiles(Data, "*_"));
            Config.LanguageLibrary.Load();
            Assert.False(Config.LanguageLibrary.AnyMissingFiles());
            Assert.Empty(Config.LanguageLibrary.OutOfDateFiles);
            // The written file carries the library's timestamp, not the time it was saved.
            Assert.Equal(new DateTime(2025, 1, 15, 10, 0, 0), File.GetLastWriteTime(Data + "Lang_sample.xml"));
        }

        [Fact]
        public void OpensWithTheLocalCatalogWhenTheServerCannotBeReached()
        {
            File.WriteAllText(Config.LocalLanguageFolder + "LanguageLibrary.xml", "<LanguageLibrary><Version Name=\"0\" /><Folder Name=\"Data\" /></LanguageLibrary>");
            // Nothing is expected to answer on loopback port 1, so the dialog must open with only
            // the local catalog's version 0.
            Config.URL_Language_Lib_Server = "http://127.0.0.1:1/";
            using (TLanguage_Download download = new TLanguage_Download(Config, LibraryType.Language, Config.LanguageLibrary.Folder))
            {
                Assert.Equal("0", Config.GetLocalLibraryVersion(LibraryType.Language));
            }
        }
    }
}
