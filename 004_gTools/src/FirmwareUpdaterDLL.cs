using System.Drawing;
using System.Windows.Forms;

namespace FirmwareUpdaterDLL
{
    /// <summary>Asks the host for a firmware file's status image index; the key is "Folder/Version".</summary>
    public delegate int FileStuatusDelegate(string path);
    /// <summary>False while a transfer runs (the host turns navigation off), true when it ends.</summary>
    public delegate void TransferStatusDelegate(bool status);

    /// <summary>
    /// Firmware page (in the product an outside "Joyce" firmware updater control). It shows the
    /// firmware file selected in the tree and its library status. Transferring firmware to a device
    /// is not available in this version, so TransferStatusEvent is never raised yet.
    /// </summary>
    public class FirmwareUpdaterDLL : UserControl
    {
        private static readonly string[] StatusNames = { "up to date", "missing", "not in the server library", "out of date", "unknown", "dealer file, missing", "dealer file, out of date", "dealer file, up to date" };

        public event FileStuatusDelegate FileStuatusEvent;
        public event TransferStatusDelegate TransferStatusEvent;

        public bool SetDoneButton { get; set; }

        private Label lb_File;

        public FirmwareUpdaterDLL()
        {
            lb_File = new Label() { Dock = DockStyle.Fill, Padding = new Padding(10) };
            Controls.Add(lb_File);
            Controls.Add(new Label() { Text = "Firmware", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        public void InitialFileStatus()
        {
            lb_File.Text = "Select a firmware file in the library tree.\r\rTransferring firmware to a device is not available in this version of g!Tools.";
        }

        /// <summary>
        /// The status key is the file's first folder and the version in its name: the text after the
        /// second '_' up to the first '.', with '_' read as '.', e.g. "Brand\ab_cd_1_2.hex" gives
        /// "Brand/1.2".
        /// </summary>
        public void SetFile(string filename, bool editable)
        {
            string text = filename;
            string[] parts = filename.Split('\\');
            string name = parts[parts.Length - 1];
            int first = name.IndexOf('_');
            int second = first < 0 ? -1 : name.IndexOf('_', first + 1);
            int dot = second < 0 ? -1 : name.IndexOf('.', second);
            if (parts.Length > 1 && dot > 0 && FileStuatusEvent != null)
            {
                int status = FileStuatusEvent(parts[0] + "/" + name.Substring(second + 1, dot - second - 1).Replace('_', '.'));
                text += "\r\rLibrary status: " + (status >= 0 && status < StatusNames.Length ? StatusNames[status] : "unknown");
            }
            lb_File.Text = text;
        }
    }
}
