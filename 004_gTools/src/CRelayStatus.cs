/*
 * Opens a dialog naming the relay server. A background thread then tries one TCP connection to the
 * server and writes the outcome into the status label through BeginInvoke.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// Shows whether the relay server accepts a TCP connection (tried once on opening, 5 s at
    /// most).
    /// </summary>
    public class CRelayStatus : Form
    {
        private Label lb_Status;

        public CRelayStatus()
        {
            Label label = new Label();
            label.Text = "Relay server " + CHLServer.RelayServer + ":" + CHLServer.RelayPort;
            label.SetBounds(12, 12, 296, 20);
            lb_Status = new Label();
            lb_Status.Text = "Checking...";
            lb_Status.SetBounds(12, 38, 296, 20);
            Button bt_Close = new Button();
            bt_Close.Text = "Close";
            bt_Close.DialogResult = DialogResult.Cancel;
            bt_Close.SetBounds(122, 70, 75, 25);
            this.Controls.AddRange(new Control[] { label, lb_Status, bt_Close });
            this.CancelButton = bt_Close;
            this.ClientSize = new Size(320, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Relay Server Status";
            // Starting the check on Shown lets the dialog paint first; a background thread does
            // not keep the process alive after the dialog closes.
            this.Shown += delegate { new Thread(CheckRelay) { IsBackground = true }.Start(); };
        }

        private void CheckRelay()
        {
            bool online = false;
            // A refused connection or an unknown host throws from Wait, which leaves online false.
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    // Wait returns false if no connection is made within 5000 ms, which gives not
                    // reachable; disposing the client then closes the socket.
                    online = client.ConnectAsync(CHLServer.RelayServer, CHLServer.RelayPort).Wait(5000) && client.Connected;
                }
            }
            catch
            {
            }
            try
            {
                // If the dialog was closed and disposed meanwhile, BeginInvoke throws and the
                // result is dropped.
                this.BeginInvoke(new MethodInvoker(delegate { lb_Status.Text = online ? "Status: on line" : "Status: not reachable"; }));
            }
            catch
            {
            }
        }
    }
}
