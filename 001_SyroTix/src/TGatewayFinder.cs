using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyroTix
{
    /// <summary>
    /// Finds controllers on the LAN: while scanning it broadcasts a request to UDP port 444 every
    /// second, decodes the replies (40, 100, 80 or 180 bytes) into TGateway, keeps them in
    /// ExistingGateways and raises GatewayFound_Event for a new user, GatewayUpdate_Event for a
    /// known one and GatewayDrop_Event after 4 s of silence. A WinForms timer does the work, so
    /// every event arrives on the UI thread.
    /// </summary>
    public class TGatewayFinder : UserControl
    {
        public const short BROADCAST_PORT = 444;
        private const int TICK_MS = 250, BROADCAST_TICKS = 4;

        // Each request is the 4-byte little-endian ID of a client query.
        private static readonly byte[] RequestAddClient = BitConverter.GetBytes(HLConstants.HLM_ADD_CLIENTQ);
        private static readonly byte[] RequestAddClient51 = BitConverter.GetBytes((int)HLM.HLM_ADD_CLIENT51Q);
        private static readonly byte[] RequestPingBrick = BitConverter.GetBytes(HLConstants.HLM_PINGBRICKQ);

        public event Gateway_Delegate GatewayFound_Event;
        public event Gateway_Delegate GatewayUpdate_Event;
        public event Gateway_Dropped_Delegate GatewayDrop_Event;

        private readonly CExistingGateways existingGateways = new CExistingGateways();
        private readonly Timer timer = new Timer();
        private SocketBroadcast socket;
        private bool ping51, config, paused;
        private int ticks;

        public TGatewayFinder()
        {
            Size = new Size(21, 15);
            timer.Interval = TICK_MS;
            timer.Tick += new EventHandler(Timer_Tick);
            existingGateways.GatewayDrop_Event += delegate(string user) { if (GatewayDrop_Event != null) GatewayDrop_Event(user); };
        }

        public CExistingGateways ExistingGateways { get { return existingGateways; } }

        public void StartScan() { StartScan(false, false, false); }

        public void StartScan(bool reset, bool ping51) { StartScan(reset, ping51, false); }

        /// <summary>
        /// reset forgets the known gateways, so each is found again; ping51 also asks for the
        /// 80/180-byte HLT_PING51A replies (MAC, description); config also asks for the 100-byte
        /// configuration replies (mask, gateway, DNS, Databytes). A running scan takes the new
        /// flags.
        /// </summary>
        public void StartScan(bool reset, bool ping51, bool config)
        {
            if (reset)
                existingGateways.Reset();
            this.ping51 = ping51;
            this.config = config;
            paused = false;
            ticks = 0;
            if (socket == null)
                socket = new SocketBroadcast(BROADCAST_PORT, 0x400);
            timer.Start();
        }

        public void StopScan() { timer.Stop(); }

        public void PuaseScan() { paused = true; }

        public void UnpuaseScan()
        {
            paused = false;
            ticks = 0;
        }

        /// <summary>
        /// 2 hides the control (a silent scan); other modes show it.
        /// </summary>
        public void SetDisplayMode(int mode) { Visible = mode != 2; }

        public void GetExistingList(ComboBox box) { existingGateways.GetExistingList(box); }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (paused)
                return;
            try
            {
                if (ticks % BROADCAST_TICKS == 0)
                {
                    socket.Send(RequestAddClient);
                    if (ping51) socket.Send(RequestAddClient51);
                    if (config) socket.Send(RequestPingBrick);
                }
            }
            catch { }
            byte[] data;
            while (timer.Enabled && !paused && (data = socket.CheckReceive()) != null)
                Received(data);
            // The first second after a (re)start gives known gateways time to answer before any
            // is dropped.
            if (ticks++ > BROADCAST_TICKS && timer.Enabled)
                existingGateways.CheckTimes();
        }

        private void Received(byte[] data)
        {
            TGateway gateway;
            try
            {
                if (data.Length == HLT_PING51A.HLT_PING51A_SIZE || data.Length == HLT_PING51A.HLT_PING51A_SIZE_OLD)
                    gateway = new TGateway(new HLT_PING51A(data));
                else
                    gateway = new TGateway(data, data.Length);
            }
            catch
            {
                return;
            }
            if (gateway.User == "")
                return;
            Gateway_Delegate handler = existingGateways.Add(gateway) ? GatewayUpdate_Event : GatewayFound_Event;
            if (handler != null)
                handler(gateway);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
