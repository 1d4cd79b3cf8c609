// Stand-in for the outside firmware updater control (FirmwareUpdaterDLL, "Joyce Firmware" in
// CDisplayHandler) that the Firmware page hosts, written from its callers. The repo has no device
// protocol, so its transfer is a plain one made for the device stand-in stubs/FirmwareDevice.
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FirmwareUpdaterDLL
{
    /// <summary>Asks the host for a firmware file's status image index; the key is "Folder/Version".</summary>
    public delegate int FileStuatusDelegate(string path);
    /// <summary>False while a transfer runs (the host turns navigation off), true when it ends.</summary>
    public delegate void TransferStatusDelegate(bool status);

    /// <summary>
    /// Firmware page (in the product an outside "Joyce" firmware updater control). It shows the
    /// firmware file selected in the tree with its library status and sends it to a device over TCP:
    /// a line with the file name, a line with its length, the bytes; the device answers "OK &lt;bytes&gt;"
    /// (stubs/FirmwareDevice), awaited for 30 s. The device address (host:port) is typed on the page; it starts as the
    /// FirmwareDeviceAddress line of gTools\gTools.ini.
    /// </summary>
    public class FirmwareUpdaterDLL : UserControl
    {
        private static readonly string[] StatusNames = { "up to date", "missing", "not in the server library", "out of date", "unknown", "dealer file, missing", "dealer file, out of date", "dealer file, up to date" };
        private static readonly string LibraryRoot = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Brivelor Home Systems\gToolsLibrary\";

        public event FileStuatusDelegate FileStuatusEvent;
        public event TransferStatusDelegate TransferStatusEvent;

        public bool SetDoneButton { get; set; }
        /// <summary>The firmware library folder; the tree's paths are relative to it.</summary>
        public string FirmwareFolder = LibraryRoot + @"Firmware\";

        private Label lb_File, lb_Status, lb_Result;
        private PictureBox pb_Status;
        private TextBox tb_Device;
        private Button bt_Send;
        private ProgressBar pb_Progress;
        private ImageList StatusImages = new ImageList();
        private string m_File;

        public FirmwareUpdaterDLL()
        {
            foreach (string name in StatusNames) StatusImages.Images.Add(new Bitmap(16, 16)); // blank placeholder art
            Panel page = new Panel() { Dock = DockStyle.Fill };
            lb_File = Add(page, new Label(), 10, 10, 600, 60);
            pb_Status = Add(page, new PictureBox(), 10, 76, 16, 16);
            lb_Status = Add(page, new Label() { Name = "lb_Status" }, 30, 76, 580, 20);
            Add(page, new Label() { Text = "Device address (host:port):" }, 10, 110, 200, 20);
            tb_Device = Add(page, new TextBox() { Name = "tb_Device", Text = DeviceSetting() }, 210, 107, 200, 20);
            bt_Send = Add(page, new Button() { Name = "bt_Send", Text = "Send to device" }, 420, 105, 120, 25);
            bt_Send.Click += new EventHandler(bt_Send_Click);
            pb_Progress = Add(page, new ProgressBar(), 10, 145, 530, 20);
            lb_Result = Add(page, new Label() { Name = "lb_Result" }, 10, 175, 600, 40);
            Controls.Add(page);
            Controls.Add(new Label() { Text = "Firmware", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        private static T Add<T>(Control parent, T control, int x, int y, int width, int height) where T : Control
        {
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }

        private static string DeviceSetting()
        {
            string ini = LibraryRoot + @"gTools\gTools.ini";
            if (File.Exists(ini))
                foreach (string line in File.ReadAllLines(ini))
                    if (line.StartsWith("FirmwareDeviceAddress=")) return line.Substring(22).Trim();
            return "";
        }

        public void InitialFileStatus()
        {
            m_File = null;
            lb_File.Text = "Select a firmware file in the library tree.";
            lb_Status.Text = "";
            pb_Status.Image = null;
            bt_Send.Enabled = false;
        }

        /// <summary>
        /// The status key is the file's first folder and the version in its name: the text after the
        /// second '_' up to the first '.', with '_' read as '.', e.g. "Brand\ab_cd_1_2.hex" gives
        /// "Brand/1.2". Only a file that is on disk can be sent.
        /// </summary>
        public void SetFile(string filename, bool editable)
        {
            m_File = filename;
            string[] parts = filename.Split('\\');
            string name = parts[parts.Length - 1];
            int first = name.IndexOf('_');
            int second = first < 0 ? -1 : name.IndexOf('_', first + 1);
            int dot = second < 0 ? -1 : name.IndexOf('.', second);
            string version = dot > 0 ? name.Substring(second + 1, dot - second - 1).Replace('_', '.') : null;
            lb_File.Text = "File: " + name + "\rModel: " + (parts.Length > 1 ? parts[0] : "") + "\rVersion: " + (version ?? "none in the file name");
            int status = 4;
            if (parts.Length > 1 && version != null && FileStuatusEvent != null)
            {
                status = FileStuatusEvent(parts[0] + "/" + version);
            }
            bool known = status >= 0 && status < StatusNames.Length;
            pb_Status.Image = known ? StatusImages.Images[status] : null;
            lb_Status.Text = "Library status: " + (known ? StatusNames[status] : "unknown");
            lb_Result.Text = "";
            pb_Progress.Value = 0;
            bt_Send.Enabled = tb_Device.Enabled && File.Exists(FirmwareFolder + filename); // not while a transfer runs
        }

        private void bt_Send_Click(object sender, EventArgs e)
        {
            string address = tb_Device.Text.Trim();
            int colon = address.LastIndexOf(':');
            int port;
            if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out port))
            {
                lb_Result.Text = "Enter the device address as host:port.";
                return;
            }
            string host = address.Substring(0, colon), path = FirmwareFolder + m_File, name = m_File.Substring(m_File.LastIndexOf('\\') + 1);
            bt_Send.Enabled = tb_Device.Enabled = false;
            pb_Progress.Value = 0;
            lb_Result.Text = "Sending " + name + " to " + address + " ...";
            if (TransferStatusEvent != null) TransferStatusEvent(false);
            new Thread(() => Transfer(path, name, host, port)) { IsBackground = true }.Start();
        }

        private void Transfer(string path, string name, string host, int port)
        {
            string result;
            try
            {
                byte[] data = File.ReadAllBytes(path);
                using (TcpClient client = new TcpClient(host, port) { ReceiveTimeout = 30000 })
                using (NetworkStream stream = client.GetStream())
                {
                    byte[] header = Encoding.UTF8.GetBytes(name + "\n" + data.Length + "\n");
                    stream.Write(header, 0, header.Length);
                    for (int sent = 0; sent < data.Length; sent += 4096)
                    {
                        int n = Math.Min(4096, data.Length - sent), percent = (int)((sent + n) * 100L / data.Length);
                        stream.Write(data, sent, n);
                        BeginInvoke(new MethodInvoker(() => pb_Progress.Value = percent));
                    }
                    string reply = new StreamReader(stream).ReadLine();
                    result = reply == "OK " + data.Length ? "Transfer complete: " + data.Length + " bytes sent to " + host + ":" + port + "."
                        : "The device did not take the firmware: " + (reply ?? "no answer");
                }
            }
            catch (Exception ex)
            {
                result = "Transfer failed: " + ex.Message;
            }
            BeginInvoke(new MethodInvoker(() => TransferDone(result)));
        }

        private void TransferDone(string result)
        {
            lb_Result.Text = result;
            tb_Device.Enabled = true;
            bt_Send.Enabled = File.Exists(FirmwareFolder + m_File);
            if (TransferStatusEvent != null) TransferStatusEvent(true);
        }
    }
}
