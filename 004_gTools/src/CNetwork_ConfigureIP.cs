/*
 * A modal dialog for changing a found controller's IP address, subnet mask, default gateway and
 * DNS server, which then sends the new settings as a broadcast packet. The constructor fills a
 * node tree from a copy of the controller list and starts a gateway-finder scan. When the scan
 * reports a gateway whose User matches the edited one, the scan stops, that gateway's settings
 * fill the fields and OK is enabled. On OK the entered values are checked against the listed nodes
 * and the original network, then encoded by the gateway object and sent through the broadcast
 * socket.
 */
namespace gTools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Crownwood.DotNetMagic.Controls;
    using SyroTix;

    public class CNetwork_ConfigureIP : Form
    {
        /// <summary>
        /// 0x1bc is 444, the port of the broadcast socket that PingGatewaysTGateway sends through.
        /// </summary>
        private const short HOST_DEFAULT_PORT = 0x1bc;
        private const int PING_INTERVAL_MSEC = 500;
        private const double PING_TIMEOUT_SEC = 2.0;
        private Button button1;
        private Button button2;
        private CheckBox cb_DHCP;
        private ComboBox cb_Protocol;
        private ComboBox cb_BaudRate;
        private ComboBox cb_Type;
        private IContainer components;
        /// <summary>
        /// The controller being edited: DisplayGateway overwrites its Mac and Databytes with
        /// scanned values, and it encodes the outgoing packet.
        /// </summary>
        private TGateway Gateway = null;
        /// <summary>
        /// A private copy of the list passed to the constructor, read only by DisplayNetworkNodes
        /// to build the tree.
        /// </summary>
        private List<TGateway> Controllers = null;
        private TitleBar titleBar1;
        private TreeControl tc_NetworkNodes;
        private SyroTix.TGatewayFinder uc_GatewayFinder;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        private iptb.IPTextBox tb_IPAddress;
        private iptb.IPTextBox tb_IPMask;
        private iptb.IPTextBox tb_IPGateway;
        private iptb.IPTextBox tb_IPDNS;
        private Label lb_Type;
        private Label lb_BaudRate;
        private Label lb_Protocol;
        /// <summary>
        /// The four Original fields hold the last known settings so that unchecking DHCP can
        /// restore them. They are rewritten when DHCP is checked and when DisplayGateway shows
        /// scanned values.
        /// </summary>
        private string OriginalIP = "0,0,0,0";
        private string OriginalMask = "0,0,0,0";
        private string OriginalGateway = "0,0,0,0";
        private string OriginalDNS = "0,0,0,0";
        /// <summary>
        /// The constructor's network string with "XXX" replaced, used as the reference network by
        /// CheckIPNetwork and CheckGatewayNetwork.
        /// </summary>
        private string OriginaNetwork = "0,0,0,0";
        /// <summary>
        /// Created with the form and used only by PingGatewaysTGateway to send the encoded
        /// settings.
        /// </summary>
        private SocketBroadcast socket = new SocketBroadcast(HOST_DEFAULT_PORT, 0x400);

        [DllImport("iphlpapi.dll", EntryPoint = "SendARP", ExactSpelling = true)]
        private static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

        public CNetwork_ConfigureIP(TGateway gateway, List<TGateway> C, string network)
        {
            this.OriginaNetwork = network.Replace("XXX", "000");

            this.Gateway = gateway;
            try
            {
                // If C is null, reading Count throws and the catch leaves an empty list, so the
                // tree shows no nodes.
                this.Controllers = new List<TGateway>(C.Count);
                C.ForEach(item => this.Controllers.Add(item));
            }
            catch
            {
                this.Controllers = new List<TGateway>();
            }


            // Must run before DisplayNetworkNodes and the Text assignment, because both use
            // controls created here.
            this.InitializeComponent();

            this.DisplayNetworkNodes();
            this.tb_IPAddress.Text = gateway.IPAddress;

            // The handler is attached before StartScanning so the first matching update reaches
            // it.
            this.uc_GatewayFinder.GatewayUpdate_Event += new Gateway_Delegate(this.uc_GatewayUpdate_Handler);


            // OK stays disabled until TurnOnButton runs for the matching gateway, so no packet can
            // be sent before the current settings are loaded.
            this.button1.Enabled = false;



            this.StartScanning();



        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void AddSort(Node newNode)
        {
            int insertedAt = 0;
            bool inserted = false;

            foreach (Node node in this.tc_NetworkNodes.Nodes)
            {
                string[] Arr = newNode.Text.Split('.');
                string[] Arr1 = node.Text.Split('.');
                if (Convert.ToByte(Arr[3]) < Convert.ToByte(Arr1[3]))
                {
                    this.tc_NetworkNodes.Nodes.Insert(insertedAt, newNode);
                    inserted = true;
                    break;
                }
                insertedAt++;
            }


            if (!inserted)
            {
                this.tc_NetworkNodes.Nodes.Add(newNode);
            }
        }


        /// <summary>
        /// The checks run in order: a duplicate address stops at once, and answering No to either
        /// network warning also returns. Every early return leaves the dialog open, but the scan
        /// has already been stopped.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.StopScanning();

            if (CheckBoxIfIPAlreadyEsicst())
            {
                MessageBox.Show("IP Address is already used in this local network.\nPlease enter a different IP Address.", "IP Address used", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!CheckIPNetwork())
            {
                if (MessageBox.Show("You are about to assign the \"IP Address\" of the controller to a different local network.\nAre you sure you want to continue.", "Network Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            if (!CheckGatewayNetwork())
            {
                if (MessageBox.Show("You are about to assign the \"Default Network\" of the controller to a different local network.\nAre you sure you want to continue.", "Network Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            this.PingGatewaysTGateway(this.Gateway);
            // Setting DialogResult closes the modal dialog. It is reached only after the send
            // attempt, whose errors PingGatewaysTGateway swallows.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.StopScanning();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void cb_DHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_DHCP.Checked)
            {

                this.OriginalIP = this.tb_IPAddress.Text;
                this.OriginalMask = this.tb_IPMask.Text;
                this.OriginalGateway = this.tb_IPGateway.Text;
                this.OriginalDNS = this.tb_IPDNS.Text;

                this.tb_IPAddress.Text = "0.0.0.0";
                this.tb_IPGateway.Text = "0.0.0.0";
                this.tb_IPMask.Text = "0.0.0.0";
                this.tb_IPDNS.Text = "0.0.0.0";


            }
            else
            {

                this.tb_IPAddress.Text = OriginalIP;
                if (this.OriginalMask == "0.0.0.0")
                    this.OriginalMask = "255.255.255.0";
                this.tb_IPMask.Text = this.OriginalMask;

                if (this.OriginalGateway == "0.0.0.0")
                {
                    string[] theIPArr = this.OriginalIP.Split('.');
                    this.OriginalGateway = theIPArr[0] + "." + theIPArr[1] + "." + theIPArr[2] + ".0";
                }

                this.tb_IPGateway.Text = this.OriginalGateway;

                if (this.OriginalDNS == "0.0.0.0")
                    this.OriginalDNS = "4.2.2.1";
                this.tb_IPDNS.Text = this.OriginalDNS;


            }

        }

        /// <summary>
        /// Returns false when the address is unchanged. Otherwise it returns true if any top-level
        /// node is exactly the entered address, or is that address followed by the "  (" that
        /// DisplayNetworkNodes puts before a name.
        /// </summary>
        private bool CheckBoxIfIPAlreadyEsicst()
        {
            if (this.Gateway.IPAddress == this.tb_IPAddress.Text)
                return false;

            foreach (Node node in this.tc_NetworkNodes.Nodes)
            {
                if (node.Text == this.tb_IPAddress.Text || node.Text.StartsWith(this.tb_IPAddress.Text + "  ("))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Per octet, XOR marks the bits where the entered IP differs from the original network,
        /// and the mask keeps only network bits. Any nonzero result means another network.
        /// </summary>
        private bool CheckIPNetwork()
        {


            string[] ar1 = this.tb_IPAddress.Text.Split('.');
            string[] ar2 = this.tb_IPMask.Text.Split('.');
            string[] ar3 = this.OriginaNetwork.Split('.');

            for (Int32 i = 0; i < 4; i++)
            {
                int t1 = Convert.ToInt32(ar1[i]);
                int t2 = Convert.ToInt32(ar2[i]);
                int t3 = Convert.ToInt32(ar3[i]);


                int result = (t1 ^ t3) & t2;

                if (result != 0)
                    return false;

            }

            return true;
        }
        /// <summary>
        /// Applies the same masked XOR test to the default gateway field instead of the IP address.
        /// A field with fewer than four parts or a non-numeric part throws, and nothing here
        /// catches it.
        /// </summary>
        private bool CheckGatewayNetwork()
        {


            string[] ar1 = this.tb_IPMask.Text.Split('.');
            string[] ar2 = this.tb_IPGateway.Text.Split('.');
            string[] ar3 = this.OriginaNetwork.Split('.');

            for (Int32 i = 0; i < 4; i++)
            {
                int t2 = Convert.ToInt32(ar2[i]);
                int t1 = Convert.ToInt32(ar1[i]);
                int t3 = Convert.ToInt32(ar3[i]);


                int result = (t2 ^ t3) & t1;

                if (result != 0)
                    return false;

            }

            return true;
        }


        /// <summary>
        /// Deep-copies an object by serializing it to a memory stream and deserializing it back.
        /// The object's type must be serializable, and the new object() is only a placeholder that
        /// the result replaces.
        /// </summary>
        public static object CloneType(object objtype)
        {
            object cloneobj = new object();

            using (MemoryStream memStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter
                = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                binaryFormatter.Serialize(memStream, objtype);
                memStream.Seek(0, SeekOrigin.Begin);
                cloneobj = binaryFormatter.Deserialize(memStream);
            }
            return cloneobj;
        }

        private void CNetwork_ConfigureIP_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the scan on every close path, including the title-bar close button.
            this.StopScanning();
        }

        /// <summary>
        /// Uses Invoke to re-enter itself on the UI thread when called from the scan's thread.
        /// Fields change only when gateway, mask and DNS are all non-empty. Any exception is
        /// swallowed.
        /// </summary>
        private void DisplayGateway(TGateway gateway)
        {

            try
            {
                if (this.tb_IPGateway.InvokeRequired)
                {
                    Gateway_Handler_Callback D = new Gateway_Handler_Callback(this.DisplayGateway);
                    this.Invoke(D, new object[] { gateway });

                }
                else
                {
                    if (gateway.IPGateway != "" && gateway.IPMask != "" && gateway.IPDNS != "")
                    {
                        this.tb_IPGateway.Text = gateway.IPGateway;
                        this.tb_IPMask.Text = gateway.IPMask;
                        this.tb_IPDNS.Text = gateway.IPDNS;
                        // Capturing the values here lets unchecking DHCP return to the scanned
                        // settings instead of the constructor's defaults.
                        this.OriginalIP = this.tb_IPAddress.Text;
                        this.OriginalMask = this.tb_IPMask.Text;
                        this.OriginalGateway = this.tb_IPGateway.Text;
                        this.OriginalDNS = gateway.IPDNS;

                        // Copies the scanned Mac and Databytes into the edited gateway so that
                        // EncodeGateway_100 later works from them.
                        this.Gateway.Mac = gateway.Mac;
                        this.Gateway.Databytes = gateway.Databytes;

                        if (gateway.IPMask == "0.0.0.0" && gateway.IPDNS == "0.0.0.0")
                        {
                            // Setting Checked raises cb_DHCP_CheckedChanged at once, which saves
                            // the scanned values into the Original fields and zeroes all four
                            // fields.
                            this.cb_DHCP.Checked = true;
                            this.tb_IPAddress.Text = "0.0.0.0";
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds one top-level node per controller with text "IP  (name)", or the bare IP when the
        /// name is empty, plus child nodes for the name and MAC. When an exception occurs, such as
        /// a null name, a node with only the IP is added.
        /// </summary>
        private void DisplayNetworkNodes()
        {
            foreach (TGateway gateway in this.Controllers)
            {

                try
                {
                    string text = gateway.IPAddress;
                    if (gateway.NetworkNodeName.Length > 0)
                    {
                        text = text + "  (" + gateway.NetworkNodeName + ")";
                    }

                    Node N = new Node(text);
                    this.tc_NetworkNodes.Nodes.Add(N);

                    if (gateway.NetworkNodeName.Length > 0)
                    {
                        Node node2 = new Node(gateway.NetworkNodeName);

                        N.Nodes.Add(node2);

                    }
                    Node node3 = new Node(gateway.Mac);
                    N.Nodes.Add(node3);
                }
                catch
                {
                    Node node4 = new Node(gateway.IPAddress);
                    this.tc_NetworkNodes.Nodes.Add(node4);

                }
            }


        }

        /// <summary>
        /// A blocking reverse DNS lookup that stores the resolved host name on the gateway. A
        /// lookup failure throws to the caller.
        /// </summary>
        private void GetNodeSetting(TGateway gateway)
        {

            IPHostEntry entry = Dns.GetHostEntry(gateway.IPAddress);
            gateway.NetworkNodeName = entry.HostName;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNetwork_ConfigureIP));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.uc_GatewayFinder = new SyroTix.TGatewayFinder();
            this.cb_DHCP = new System.Windows.Forms.CheckBox();
            this.lb_Type = new System.Windows.Forms.Label();
            this.lb_BaudRate = new System.Windows.Forms.Label();
            this.lb_Protocol = new System.Windows.Forms.Label();
            this.cb_Protocol = new System.Windows.Forms.ComboBox();
            this.cb_BaudRate = new System.Windows.Forms.ComboBox();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tc_NetworkNodes = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.tb_IPDNS = new iptb.IPTextBox();
            this.tb_IPGateway = new iptb.IPTextBox();
            this.tb_IPMask = new iptb.IPTextBox();
            this.tb_IPAddress = new iptb.IPTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(194, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "IP Address";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(194, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "DNS Server";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(194, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Default Gateway";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(194, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Subnet Mask";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(168, 305);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(132, 32);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(306, 305);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(132, 32);
            this.button2.TabIndex = 9;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // uc_GatewayFinder
            // 
            this.uc_GatewayFinder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uc_GatewayFinder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.uc_GatewayFinder.Location = new System.Drawing.Point(540, 305);
            this.uc_GatewayFinder.Name = "uc_GatewayFinder";
            this.uc_GatewayFinder.Size = new System.Drawing.Size(54, 18);
            this.uc_GatewayFinder.TabIndex = 39;
            // 
            // cb_DHCP
            // 
            this.cb_DHCP.AutoSize = true;
            this.cb_DHCP.Location = new System.Drawing.Point(245, 143);
            this.cb_DHCP.Name = "cb_DHCP";
            this.cb_DHCP.Size = new System.Drawing.Size(154, 17);
            this.cb_DHCP.TabIndex = 60;
            this.cb_DHCP.Text = "Gateway is setup as DHCP";
            this.cb_DHCP.UseVisualStyleBackColor = true;
            this.cb_DHCP.CheckedChanged += new System.EventHandler(this.cb_DHCP_CheckedChanged);
            // 
            // lb_Type
            // 
            this.lb_Type.AutoSize = true;
            this.lb_Type.Location = new System.Drawing.Point(194, 178);
            this.lb_Type.Name = "lb_Type";
            this.lb_Type.Size = new System.Drawing.Size(31, 13);
            this.lb_Type.TabIndex = 62;
            this.lb_Type.Text = "Type";
            this.lb_Type.Visible = false;
            // 
            // lb_BaudRate
            // 
            this.lb_BaudRate.AutoSize = true;
            this.lb_BaudRate.Location = new System.Drawing.Point(194, 252);
            this.lb_BaudRate.Name = "lb_BaudRate";
            this.lb_BaudRate.Size = new System.Drawing.Size(58, 13);
            this.lb_BaudRate.TabIndex = 65;
            this.lb_BaudRate.Text = "Baud Rate";
            this.lb_BaudRate.Visible = false;
            // 
            // lb_Protocol
            // 
            this.lb_Protocol.AutoSize = true;
            this.lb_Protocol.Location = new System.Drawing.Point(194, 217);
            this.lb_Protocol.Name = "lb_Protocol";
            this.lb_Protocol.Size = new System.Drawing.Size(46, 13);
            this.lb_Protocol.TabIndex = 64;
            this.lb_Protocol.Text = "Protocol";
            this.lb_Protocol.Visible = false;
            // 
            // cb_Protocol
            // 
            this.cb_Protocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Protocol.FormattingEnabled = true;
            this.cb_Protocol.Items.AddRange(new object[] {
            "RS232",
            "RS485"});
            this.cb_Protocol.Location = new System.Drawing.Point(285, 214);
            this.cb_Protocol.Name = "cb_Protocol";
            this.cb_Protocol.Size = new System.Drawing.Size(121, 21);
            this.cb_Protocol.TabIndex = 66;
            this.cb_Protocol.Visible = false;
            // 
            // cb_BaudRate
            // 
            this.cb_BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BaudRate.FormattingEnabled = true;
            this.cb_BaudRate.Items.AddRange(new object[] {
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "1200",
            "600",
            "300"});
            this.cb_BaudRate.Location = new System.Drawing.Point(285, 249);
            this.cb_BaudRate.Name = "cb_BaudRate";
            this.cb_BaudRate.Size = new System.Drawing.Size(121, 21);
            this.cb_BaudRate.TabIndex = 67;
            this.cb_BaudRate.Visible = false;
            // 
            // cb_Type
            // 
            this.cb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Type.FormattingEnabled = true;
            this.cb_Type.Items.AddRange(new object[] {
            "Aprilaire",
            "Pass-Through"});
            this.cb_Type.Location = new System.Drawing.Point(285, 175);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(121, 21);
            this.cb_Type.TabIndex = 68;
            this.cb_Type.Visible = false;
            // 
            // titleBar1
            // 
            this.titleBar1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Location = new System.Drawing.Point(460, 12);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(215, 23);
            this.titleBar1.TabIndex = 58;
            this.titleBar1.Text = "Network nodes found";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            this.titleBar1.Visible = false;
            // 
            // tc_NetworkNodes
            // 
            this.tc_NetworkNodes.FocusNode = null;
            this.tc_NetworkNodes.HotBackColor = System.Drawing.Color.Empty;
            this.tc_NetworkNodes.HotForeColor = System.Drawing.Color.Empty;
            this.tc_NetworkNodes.Location = new System.Drawing.Point(460, 41);
            this.tc_NetworkNodes.Name = "tc_NetworkNodes";
            this.tc_NetworkNodes.SelectedNode = null;
            this.tc_NetworkNodes.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_NetworkNodes.Size = new System.Drawing.Size(215, 258);
            this.tc_NetworkNodes.TabIndex = 40;
            this.tc_NetworkNodes.Text = "treeControl1";
            this.tc_NetworkNodes.Visible = false;
            // 
            // tb_IPDNS
            // 
            this.tb_IPDNS.Location = new System.Drawing.Point(285, 108);
            this.tb_IPDNS.Name = "tb_IPDNS";
            this.tb_IPDNS.Size = new System.Drawing.Size(128, 18);
            this.tb_IPDNS.TabIndex = 17;
            this.tb_IPDNS.ToolTipText = "";
            // 
            // tb_IPGateway
            // 
            this.tb_IPGateway.Location = new System.Drawing.Point(285, 82);
            this.tb_IPGateway.Name = "tb_IPGateway";
            this.tb_IPGateway.Size = new System.Drawing.Size(128, 18);
            this.tb_IPGateway.TabIndex = 16;
            this.tb_IPGateway.ToolTipText = "";
            // 
            // tb_IPMask
            // 
            this.tb_IPMask.Location = new System.Drawing.Point(285, 56);
            this.tb_IPMask.Name = "tb_IPMask";
            this.tb_IPMask.Size = new System.Drawing.Size(128, 18);
            this.tb_IPMask.TabIndex = 15;
            this.tb_IPMask.ToolTipText = "";
            // 
            // tb_IPAddress
            // 
            this.tb_IPAddress.Location = new System.Drawing.Point(285, 30);
            this.tb_IPAddress.Name = "tb_IPAddress";
            this.tb_IPAddress.Size = new System.Drawing.Size(128, 18);
            this.tb_IPAddress.TabIndex = 14;
            this.tb_IPAddress.ToolTipText = "";
            // 
            // CNetwork_ConfigureIP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(606, 349);
            this.Controls.Add(this.cb_Type);
            this.Controls.Add(this.cb_BaudRate);
            this.Controls.Add(this.cb_Protocol);
            this.Controls.Add(this.lb_BaudRate);
            this.Controls.Add(this.lb_Protocol);
            this.Controls.Add(this.lb_Type);
            this.Controls.Add(this.cb_DHCP);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.tc_NetworkNodes);
            this.Controls.Add(this.uc_GatewayFinder);
            this.Controls.Add(this.tb_IPDNS);
            this.Controls.Add(this.tb_IPGateway);
            this.Controls.Add(this.tb_IPMask);
            this.Controls.Add(this.tb_IPAddress);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CNetwork_ConfigureIP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure IP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CNetwork_ConfigureIP_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Encodes the four address fields through the gateway. When the type controls are visible,
        /// it patches the type at byte 94, the protocol at 0x60 and the baud rate at 0x62–0x63
        /// before the broadcast. Send and encode errors are swallowed.
        /// </summary>
        private void PingGatewaysTGateway(TGateway gateway)
        {

            try
            {
                byte[] databytes = gateway.EncodeGateway_100(this.tb_IPAddress.Text, this.tb_IPMask.Text, this.tb_IPGateway.Text, this.tb_IPDNS.Text);
                if (this.cb_Type.Visible)
                {
                    // A SelectedIndex of -1 matches no case, so the encoded byte is left as
                    // EncodeGateway_100 produced it. The protocol switch below behaves the same
                    // way.
                    switch (this.cb_Type.SelectedIndex)
                    {
                        case 0:
                            databytes[94] = 4;
                            break;

                        case 1:
                            databytes[94] = 5;
                            break;
                    }
                    switch (this.cb_Protocol.SelectedIndex)
                    {
                        case 0:
                            databytes[0x60] = 0;
                            break;

                        case 1:
                            databytes[0x60] = 1;
                            break;
                    }
                    // The baud rate is stored little-endian, e.g. 57600 = 0xE100 gives [0x62]=0x00
                    // and [0x63]=0xE1. An empty Text leaves the encoded baud bytes as they are.
                    if (this.cb_BaudRate.Text.Length > 0)
                    {
                        int baudRate = Convert.ToInt32(this.cb_BaudRate.Text);
                        databytes[0x62] = (byte)(baudRate & 0xff);
                        databytes[0x63] = (byte)((baudRate / 0x100) & 0xff);
                    }
                }
                this.socket.Send(databytes);
                // Blocks the calling UI thread for one second before control returns to
                // button1_Click.
                Thread.Sleep(1000);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the AutoResetEvent passed as the user state when the ping finishes. A cancelled or
        /// failed ping calls Set more than once, which leaves the event signalled.
        /// </summary>
        private static void PingCompletedCallback(object sender, PingCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                ((AutoResetEvent)e.UserState).Set();
            }
            if (e.Error != null)
            {
                ((AutoResetEvent)e.UserState).Set();
            }
            PingReply theReply = e.Reply;
            ((AutoResetEvent)e.UserState).Set();
        }

        /// <summary>
        /// Starts an asynchronous ping with a 4000 ms timeout (0xfa0), TTL 64 (0x40) and
        /// don't-fragment set. It returns true straight away without waiting on waiter, so the
        /// result says nothing about a reply.
        /// </summary>
        private bool Ping(string who)
        {
            AutoResetEvent waiter = new AutoResetEvent(false);
            Ping pingSender = new Ping();
            pingSender.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);
            string data = "Ping test";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 0xfa0;
            PingOptions options = new PingOptions(0x40, true);
            pingSender.SendAsync(who, timeout, buffer, options, waiter);
            return true;
        }

        /// <summary>
        /// The finder raises GatewayUpdate_Event while scanning. StopScanning ends the scan from
        /// OK, Cancel, closing, or a matching update.
        /// </summary>
        private void StartScanning()
        {
            this.uc_GatewayFinder.SetDisplayMode(2);
            this.uc_GatewayFinder.StartScan(false, false, true);
        }

        private void StopScanning()
        {
            this.uc_GatewayFinder.StopScan();
        }

        /// <summary>
        /// Uses Invoke to re-enter itself on the UI thread when needed. It enables OK, then shows
        /// only the type box for GatewayType 4, all three boxes for 5, and hides them for any other
        /// value. Protocol and baud text come from the gateway.
        /// </summary>
        private void TurnOnButton(TGateway gateway)
        {

            try
            {
                if (this.button1.InvokeRequired)
                {
                    TurnOnButton_Callback D = new TurnOnButton_Callback(this.TurnOnButton);
                    this.Invoke(D, new object[] { gateway });

                }
                else
                {
                    this.button1.Enabled = true;

                    switch (gateway.GatewayType)
                    {
                        case 4:
                            this.lb_Type.Visible = true;
                            this.lb_Protocol.Visible = false;
                            this.lb_BaudRate.Visible = false;
                            this.cb_Type.Visible = true;
                            this.cb_Protocol.Visible = false;
                            this.cb_BaudRate.Visible = false;
                            this.cb_Type.Text = "Aprilaire";
                            break;

                        case 5:
                            this.lb_Type.Visible = true;
                            this.lb_Protocol.Visible = true;
                            this.lb_BaudRate.Visible = true;
                            this.cb_Type.Visible = true;
                            this.cb_Protocol.Visible = true;
                            this.cb_BaudRate.Visible = true;
                            this.cb_Type.Text = "Pass-Through";
                            break;

                        default:
                            this.lb_Type.Visible = false;
                            this.lb_Protocol.Visible = false;
                            this.lb_BaudRate.Visible = false;
                            this.cb_Type.Visible = false;
                            this.cb_Protocol.Visible = false;
                            this.cb_BaudRate.Visible = false;
                            break;
                    }
                    switch (gateway.GatewayProtocol)
                    {
                        case 0:
                            this.cb_Protocol.Text = "RS232";
                            break;

                        case 1:
                            this.cb_Protocol.Text = "RS485";
                            break;
                    }
                    // Clears any earlier baud selection before the gateway's rate is applied. If
                    // reading or converting the rate throws, the selection is cleared again.
                    this.cb_BaudRate.SelectedIndex = -1;
                    try
                    {
                        this.cb_BaudRate.Text = gateway.PassthroughBaudRate.ToString();
                    }
                    catch
                    {
                        this.cb_BaudRate.SelectedIndex = -1;
                    }
                }



            }
            catch
            {
            }
        }

        /// <summary>
        /// Ignores updates for other gateways by comparing User. A match stops the scan first, so
        /// no further updates arrive while the fields are being filled.
        /// </summary>
        private void uc_GatewayUpdate_Handler(TGateway gateway)
        {
            if (gateway.User == this.Gateway.User)
            {
                if (gateway.IPMask != "" || gateway.IPMask != "")
                {
                    this.StopScanning();
                    this.DisplayGateway(gateway);
                    this.TurnOnButton(gateway);
                }
            }
        }

        /// <summary>
        /// The signature DisplayGateway needs so that Invoke can call it on the UI thread.
        /// </summary>
        private delegate void Gateway_Handler_Callback(TGateway gateway);

        /// <summary>
        /// The signature TurnOnButton needs so that Invoke can call it on the UI thread.
        /// </summary>
        private delegate void TurnOnButton_Callback(TGateway gateway);
    }
}
