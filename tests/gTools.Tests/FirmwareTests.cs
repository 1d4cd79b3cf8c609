/*
 * Checks the firmware library and the firmware page (FirmwareUpdaterDLL, used here as Page)
 * against temporary folders. The first test writes one firmware file and a FirmwareLibrary.xml
 * that lists it and a second, absent file. It checks the status codes CFirmwareLibrary.FileStatus
 * returns, then wires that method into the page's FileStuatusEvent and reads the label and Send
 * button the page derives from them. The second test runs Device.Serve on a loopback listener and
 * records every TransferStatusEvent value while transfers succeed, fail and are refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using FirmwareDevice;
using Xunit;
using Page = FirmwareUpdaterDLL.FirmwareUpdaterDLL;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    public class FirmwareTests
    {
        private static string NewFolder()
        {
            // The trailing "/" lets callers append "DT22/..." directly; the GUID keeps parallel
            // runs apart.
            string folder = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder + "DT22");
            return folder;
        }

        [Fact]
        public void StatusComesFromTheVersionInTheFileName()
        {
            string folder = NewFolder();
            File.WriteAllText(folder + "DT22/DT22_Code_01_01_01_08.bin", "firmware");
            // The file's write time equals the Time attribute the XML gives for it.
            File.SetLastWriteTime(folder + "DT22/DT22_Code_01_01_01_08.bin", new DateTime(2020, 1, 2, 3, 4, 5));
            // The library lists version 01_01_01_08, which is on disk, and 01_01_02_00, which is
            // not.
            File.WriteAllText(folder + "FirmwareLibrary.xml", "<FirmwareLibrary><Version Name=\"1\"/><Folder Name=\"DT22\">" +
                "<File Name=\"DT22_Code_01_01_01_08.bin\" Time=\"1/2/2020 3:04:05 AM\" ID=\"1\"/>" +
                "<File Name=\"DT22_Code_01_01_02_00.bin\" Time=\"1/2/2020 3:04:05 AM\" ID=\"2\"/></Folder></FirmwareLibrary>");
            // The library reads only the folder from its configuration; the machine's own library is left alone.
            CConfigData config = (CConfigData)FormatterServices.GetUninitializedObject(typeof(CConfigData));
            config.LocalFirmwareFolder = folder;
            CFirmwareLibrary library = new CFirmwareLibrary(config);
            // Names are folder/version, with the version dotted from the file name: 0 is listed
            // and present, 1 is listed but absent, and 2 is a folder the library lacks.
            Assert.Equal(0, library.FileStatus("DT22/01.01.01.08"));
            Assert.Equal(1, library.FileStatus("DT22/01.01.02.00"));
            Assert.Equal(2, library.FileStatus("IRL2/01.01.01.08"));

            using (Page page = new Page() { FirmwareFolder = folder })
            {
                page.FileStuatusEvent += library.FileStatus;
                // The path is relative to FirmwareFolder and uses backslashes; status 1 shows
                // "missing" and disables Send.
                page.SetFile(@"DT22\DT22_Code_01_01_02_00.bin", false);
                Assert.Equal("Library status: missing", Find<Label>(page, "lb_Status").Text);
                Assert.False(Find<Button>(page, "bt_Send").Enabled);
                page.SetFile(@"DT22\DT22_Code_01_01_01_08.bin", false);
                Assert.Equal("Library status: up to date", Find<Label>(page, "lb_Status").Text);
                Assert.True(Find<Button>(page, "bt_Send").Enabled);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TransferToTheDeviceTurnsNavigationOffThenOn()
        {
            string folder = NewFolder();
            byte[] firmware = new byte[20000];
            // Seed 1 gives the same 20000 bytes on every run, compared byte for byte after the
            // transfer.
            new Random(1).NextBytes(firmware);
            File.WriteAllBytes(folder + "DT22/DT22_Code_01_01_01_08.bin", firmware);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 5701);
            listener.Start();
            // The background thread does not keep the test process alive; received files land
            // under folder + "received".
            new Thread(() => Device.Serve(listener, folder + "received")) { IsBackground = true }.Start();
            List<bool> states = new List<bool>();
            using (Form form = new Form())
            {
                Page page = new Page() { FirmwareFolder = folder };
                form.Controls.Add(page);
                form.Show();
                // Every value the page raises is appended, so the expected sequence false, true is
                // turning navigation off and back on.
                page.TransferStatusEvent += states.Add;
                page.SetFile(@"DT22\DT22_Code_01_01_01_08.bin", false);
                Func<string, string> send = address =>
                {
                    states.Clear();
                    Find<TextBox>(page, "tb_Device").Text = address;
                    Find<Button>(page, "bt_Send").PerformClick();
                    // After the click the first value, false, arrives; the loop pumps messages
                    // until a second arrives or 10 s pass. With no value at all (Count 0) it ends
                    // at once.
                    for (DateTime end = DateTime.Now.AddSeconds(10); states.Count == 1 && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
                    return Find<Label>(page, "lb_Result").Text;
                };
                Assert.StartsWith("Transfer complete: 20000 bytes", send("127.0.0.1:5701"));
                Assert.Equal(new[] { false, true }, states);
                Assert.Equal(firmware, File.ReadAllBytes(folder + "received/DT22_Code_01_01_01_08.bin"));
                listener.Stop();
                // Once the listener is stopped the connection fails, yet states still ends with
                // true.
                Assert.StartsWith("Transfer failed", send("127.0.0.1:5701"));
                Assert.Equal(new[] { false, true }, states);
                // An address without a port is rejected before any transfer, so no status event is
                // raised.
                Assert.Equal("Enter the device address as host:port.", send("127.0.0.1"));
                Assert.Empty(states);
            }
            Directory.Delete(folder, true);
        }
    }
}
