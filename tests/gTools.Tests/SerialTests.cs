/*
 * Tests the serial command page and its file format. It covers editing a command in the ASCII and
 * hex boxes and saving it, key handling in the hex box, converting a legacy text file, and sending
 * a command to a device on a port. NewHsr writes an HSR file with one command to a unique
 * temporary path, and Show places a page on a form and loads that file. Controls are found by
 * their private names through Find, and private handlers are invoked by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SyroTix;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    // Windows are made on one thread at a time: Mono's WinForms hangs when two test threads do it.
    [Collection("UI")]
    public class SerialTests
    {
        static string NewHsr(string name, string data)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".HSR");
            CSerialDevice device = new CSerialDevice();
            device.Reset();
            device.Codes.Add(new CSerialCode { Name = name, Data = Encoding.ASCII.GetBytes(data).ToList() });
            Assert.True(device.Write(path));
            return path;
        }

        static HSR_Display Show(Form form, string file, bool user = true)
        {
            HSR_Display display = new HSR_Display(new CUniversalCommands(), new CConfigData(new CListTree()));
            form.Controls.Add(display);
            form.Show();
            // The user flag goes straight to SetFile; the terminal test passes false for the
            // library file.
            display.SetFile(file, user);
            Application.DoEvents();
            return display;
        }

        [Fact]
        public void EditedCommandIsSavedAndReadBack()
        {
            string file = NewHsr("Power", "PWR");
            using (Form form = new Form())
            {
                HSR_Display display = Show(form, file);
                TextBox ascii = Find<TextBox>(display, "tb_ASCII_Command"), hex = Find<TextBox>(display, "tb_Hex_Command");
                Button edit = Find<Button>(display, "bt_EditEnable");
                ComboBox function = Find<ComboBox>(display, "cb_UniversalCommands");
                // The hex box shows each byte as two hex digits followed by a space, so PWR
                // becomes 50 57 52.
                Assert.Equal("50 57 52 ", hex.Text);

                edit.PerformClick();
                // Bytes that are not printable text appear in the ASCII box as <0xNN>, and setting
                // either box rewrites the other, as the next two assertions trace.
                ascii.Text = "PWR ON<0x0D>";
                Assert.Equal("50 57 52 20 4F 4E 0D ", hex.Text);
                hex.Text += "0A ";
                Assert.Equal("PWR ON<0x0D><0x0A>", ascii.Text);
                edit.PerformClick();
                // After SafetyCheck the file on disk must hold the edited bytes, ending in
                // carriage return and line feed, and the function at the chosen index.
                function.SelectedIndex = 3;
                display.SafetyCheck();

                CSerialDevice read = new CSerialDevice();
                Assert.True(read.Read(file));
                Assert.Equal(Encoding.ASCII.GetBytes("PWR ON\r\n"), read.Codes.Single().Data);
                Assert.Equal(new CUniversalCommands().GetCommand(function.Text), read.Codes[0].Function);
            }
            File.Delete(file);
        }

        [Fact]
        public void HexBoxBackspaceRemovesTheLastByteAndKeypadKeysTypeDigits()
        {
            string file = NewHsr("Power", "PWR");
            using (Form form = new Form())
            {
                HSR_Display display = Show(form, file);
                TextBox ascii = Find<TextBox>(display, "tb_ASCII_Command"), hex = Find<TextBox>(display, "tb_Hex_Command");
                Find<Button>(display, "bt_EditEnable").PerformClick();
                MethodInfo keyDown = typeof(HSR_Display).GetMethod("tb_Hex_Command_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                // With the caret at the end, Back removes the whole last byte 52, and the two
                // keypad digits then type 41, which gives PWA in the ASCII box.
                hex.SelectionStart = hex.Text.Length;
                foreach (Keys key in new[] { Keys.Back, Keys.NumPad4, Keys.NumPad1 })
                {
                    keyDown.Invoke(display, new object[] { hex, new KeyEventArgs(key) });
                }
                Assert.Equal("50 57 41 ", hex.Text);
                Assert.Equal("PWA", ascii.Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void LegacySerialFileConvertsToHsr()
        {
            string legacy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".SC4_SER"), hsr = Path.ChangeExtension(legacy, ".HSR");
            // Each line holds a name, hex bytes and an optional third field, separated by tabs;
            // the blank line and the line with the bad digit Z are dropped, which leaves two
            // codes.
            File.WriteAllText(legacy, "Power On\t50 57 52 0D\t1\n\nBroken\t5Z\nMute\t4D 55\n");
            CSerialDevice device = new CSerialDevice();
            // A plain Read refuses the legacy file and leaves no codes; the call with true as its
            // second argument is the one whose codes are then written as HSR.
            Assert.False(device.Read(legacy));
            Assert.Empty(device.Codes);

            device.Read(legacy, true);
            Assert.True(device.Write(hsr));
            Assert.True(device.Read(hsr));
            Assert.Equal(new[] { "Power On", "Mute" }, device.Codes.Select(c => c.Name));
            Assert.Equal(new byte[] { 0x50, 0x57, 0x52, 0x0D }, device.Codes[0].Data);
            Assert.Equal(new byte[] { 0x4D, 0x55 }, device.Codes[1].Data);
            File.Delete(legacy);
            File.Delete(hsr);
        }

        // test.sh puts the stand-in device (stubs/serial-device) on COM7 of the working folder; the
        // file is the served sample library file, whose first command is "Power On" (PWR ON).
        [Fact]
        public void TerminalSendsCommandWithTerminatorAndLogsTheAnswer()
        {
            string file = RepoFile("stubs/library-server/files/SerialLibrary/Sample Brand/Receiver/Sample Receiver.hsr");
            using (Form form = new Form())
            {
                HSR_Display display = Show(form, file, false);
                ComboBox port = Find<ComboBox>(display, "cb_ComPorts"), terminator = Find<ComboBox>(display, "cb_Terminator");
                RichTextBox log = Find<RichTextBox>(display, "tb_Commands");
                Assert.Contains("COM7", port.Items.Cast<string>());
                // The port is a file named COM7 in the working folder, and it is checked here
                // before it is selected.
                Assert.True(File.Exists("COM7"));
                port.SelectedItem = "COM7";
                // The Tx terminator is a saved setting, so the test takes the one selected.
                string sent = "PWR ON" + new[] { "", "<0xD>", "<0xA>", "<0xD><0xA>" }[terminator.SelectedIndex];

                Find<Button>(display, "bt_StartStop").PerformClick();
                Find<Button>(display, "bt_TransferIR").PerformClick();
                // Waits up to 250 rounds of 20 ms for the answer to reach the log, then stops the
                // port either way.
                for (int i = 0; i < 250 && !log.Text.Contains("Recv >>> PWR=ON<0xD>"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Find<Button>(display, "bt_StartStop").PerformClick();
                Assert.Contains("Send >>> " + sent + "\n", log.Text);
                Assert.Contains("Recv >>> PWR=ON<0xD>", log.Text);
            }
        }
    }
}
