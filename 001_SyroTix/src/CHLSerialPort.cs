using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace SyroTix
{
    public class CHLSerialPort : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cb_Ports;
        private System.Windows.Forms.Button bt_Find;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cb_Ports = new System.Windows.Forms.ComboBox();
            this.bt_Find = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cb_Ports
            // 
            this.cb_Ports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Ports.FormattingEnabled = true;
            this.cb_Ports.Location = new System.Drawing.Point(0, 6);
            this.cb_Ports.Name = "cb_Ports";
            this.cb_Ports.Size = new System.Drawing.Size(78, 21);
            this.cb_Ports.TabIndex = 0;
            this.cb_Ports.TextChanged += new System.EventHandler(this.cb_Ports_TextChanged);
            // 
            // bt_Find
            // 
            this.bt_Find.Location = new System.Drawing.Point(80, 5);
            this.bt_Find.Name = "bt_Find";
            this.bt_Find.Size = new System.Drawing.Size(61, 23);
            this.bt_Find.TabIndex = 1;
            this.bt_Find.Text = "Get Ports";
            this.bt_Find.UseVisualStyleBackColor = true;
            this.bt_Find.Click += new System.EventHandler(this.bt_Find_Click);
            // 
            // CHLSerialPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bt_Find);
            this.Controls.Add(this.cb_Ports);
            this.Name = "CHLSerialPort";
            this.Size = new System.Drawing.Size(142, 32);
            this.ResumeLayout(false);
        }

        public delegate void DataProgress();
        public event DataProgress DataTransferComplete;

        public string Port
        {
            get
            {
                return ComPort.PortName;
            }
            set
            {
                ComPort.PortName = value;
            }
        }
        public Int32 Buad
        {
            get
            {
                return ComPort.BaudRate;
            }
            set
            {
                ComPort.BaudRate = value;
            }
        }

        public bool IsOpen { get { return ComPort.IsOpen; } }

        string LastCompPort = "";


        CHLFindPort Ports = new CHLFindPort();
        List<string> PortsFound = new List<string>();

        public List<string> Segments = new List<string>();

        public CHLSerialPort()
        {
            InitializeComponent();
            FindComPort();

            ComPort = new System.IO.Ports.SerialPort();
            ComPort.DtrEnable = true;
            ComPort.RtsEnable = true;
            ComPort.ErrorReceived += new SerialErrorReceivedEventHandler(serialPort1_ErrorReceived);
            ComPort.PinChanged += new SerialPinChangedEventHandler(serialPort1_PinChanged);
            ComPort.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);
                
        }
       
        public string FindLearner_IR2()
        {
            FindComPort();

            string Message = "&IRL2,VER" + Convert.ToChar(13);
            Convert.ToChar(13);
            foreach (string comp in PortsFound )
            {
                Message = "&IRL2,VER" + Convert.ToChar(13);
                if (ComPort.IsOpen)
                    ComPort.Close();
                try
                {
                    ComPort.BaudRate = 9600;
                    ComPort.PortName = comp;
                    ComPort.RtsEnable = true;
                    ComPort.DtrEnable = true;
                    ComPort.NewLine = "\r";
                    ComPort.Open();
                    ComPort.WriteLine(Message);

                    Message = "";
                    for (int t = 0; t < 20; t++)
                    {
                        Thread.Sleep(10);
                        string Rd = ReadAvailable();
                        Message += Rd;

                        if (Message.Contains("\r") && (Message.Contains("&IRL2,VER,")))
                        {
                            Message = Message.Replace("\r", ",");
                            string[] ver = Message.Split(',');
                            string ver1 = ver[2] + "." + ver[3] + "." + ver[4] + "." + ver[5];
                            Version ver2 = new Version(ver1);
                            Version ver3 = new Version("01.02.01.02"); //Minimum firmware version

                            if (ver2 < ver3)
                            {
                                string mesg = "IRL2 Version detected is " + ver2 + ".\r";
                                mesg += "IRL2 Version must be " + ver3 + " or higher.\r\r";
                                mesg += "Please use the Common Resource Library -> Firmware to update the IRL2.\r";
                                mesg += "           Note: Check Lumenar's web site for any firmware updates.\r";

                                MessageBox.Show(mesg, "Version Eorror Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;
                            }

                            LastCompPort = ComPort.PortName;
                            DisplayPortStatus();
                            return LastCompPort;
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return null;
        }

        public string FindLearner_IR2(string port)
        {
            string Message = "&IRL2,VER" + Convert.ToChar(13);
            Convert.ToChar(13);
            Message = "&IRL2,VER" + Convert.ToChar(13);
            if (ComPort.IsOpen)
                ComPort.Close();
            try
            {
                ComPort.BaudRate = 9600;
                ComPort.PortName = port;
                ComPort.RtsEnable = true;
                ComPort.DtrEnable = true;
                ComPort.NewLine = "\r";
                ComPort.Open();
                ComPort.WriteLine(Message);

                Message = "";
                for (int t = 0; t < 20; t++)
                {
                    Thread.Sleep(10);
                    string Rd = ComPort.ReadExisting();
                    Message += Rd;

                    if (Message.Contains("\r") && (Message.Contains("&IRL2,VER,")))
                    {
                        Message = Message.Replace("\r", ",");
                        string[] ver = Message.Split(',');
                        string ver1 = ver[2] + "." + ver[3] + "." + ver[4] + "." + ver[5];
                        ComPort.Close();
                        return ver1;
                    }
                }
            }
            catch (Exception e)
            {
            }
            if (ComPort.IsOpen)
                ComPort.Close();
            return null;
        }

        public bool Open()
        {
            if (IsOpen)
                return false;

            ComPort.Open();

            return IsOpen;
        }

        public void Close()
        {
            if (IsOpen)
                TerminateCature();
            Thread.Sleep(500);
            ComPort.Close();
        }

        // Mono's ReadExisting waits up to ReadTimeout when nothing has come in; .NET returns "".
        string ReadAvailable()
        {
            return (ComPort.BytesToRead > 0) ? ComPort.ReadExisting() : "";
        }

        public bool Send(string data)
        {
            try
            {
                ComPort.WriteLine(data);

                String Message = "";
                for (int t = 0; t < 20; t++)
                {
                    Thread.Sleep(40);
                    string Rd = ReadAvailable();

                    if (Rd != null && Rd != "")
                        Message += Rd;

                    if (Message.Contains("&IRL2,ACK\r"))
                        t = 100;
                }

                if (Message == "&IRL2,ACK\r")
                {
                    data = "&IRL2,XMT\r";
                    ComPort.Write(data);
                }

            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        private void Setup_GlobalCache()
        {
            ComPort.BaudRate = 9600;
            ComPort.DiscardInBuffer();
        }
              
        public bool getsegments_IRL2()
        {
            try
            {
                if (ComPort.IsOpen)
                    ComPort.Close();

                ComPort.ReadTimeout = 60000;

                ComPort.Open();

                ComPort.ReadExisting();
                string Message = "&IRL2,SPD,H\r";
                ComPort.Write(Message);

                Message = ComPort.ReadLine();
                if (Message == "&IRL2,ACK")
                {
                    ComPort.Close();

                    ComPort.BaudRate = 115200;

                    ComPort.Open();

                    return true;
                }
            }
            catch
            { 
            }

            return false;
        }


        void FindComPort()
        {
            Ports.FindComPort();

            PortsFound.Clear();

            for (Int32 t = 0; t < Ports.Ports.Count; t++)
            {
                String comps = Ports.Ports[t].ToString();
                if (comps.StartsWith("COM"))
                {
                    if (comps ==LastCompPort)
                    {
                        if (PortsFound.Count < 1)
                            PortsFound.Add(comps);
                        else
                            PortsFound.Insert(0, comps);
                    }
                    else
                        PortsFound.Add(comps);
                }
            }

            DisplayPortStatus();
        }

        delegate void PortStatus_Callback();
        void DisplayPortStatus()
        {
            if (cb_Ports.InvokeRequired)
            {
                PortStatus_Callback Del = new PortStatus_Callback(DisplayPortStatus);
                this.Invoke(Del, new object[] { });
                return;
            }
            ChangingPorts = true;
            cb_Ports.Items.Clear();

            int idx = 0;

            foreach (string comp in PortsFound)
            {
                cb_Ports.Items.Add(comp);
                if (comp == LastCompPort)
                {
                    cb_Ports.SelectedIndex = idx;
                }
                idx++;
            }
            if (cb_Ports.Items.Count == 0)
                cb_Ports.Items.Add("<no ComPort>");
            if (cb_Ports.SelectedIndex < 0)
                cb_Ports.SelectedIndex = 0;

            ChangingPorts = false;
        }

        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

        }

        private void serialPort1_PinChanged(object sender, SerialPinChangedEventArgs e)
        {

        }

        private void serialPort1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {

        }


        private void bt_Find_Click(object sender, EventArgs e)
        {
            FindComPort();
        }

        bool ChangingPorts = false;
        private void cb_Ports_TextChanged(object sender, EventArgs e)
        {
            if (!ChangingPorts)
                LastCompPort = cb_Ports.Text;
        }

        SerialPort ComPort;

        bool TerminateRequest;

        public void Capture_IRL2()
        {

            try
            {
                TerminateRequest = false;

                if (ComPort.IsOpen)
                    ComPort.Close();

                ComPort.BaudRate = 9600;

                ComPort.ReadTimeout = 60000;

                ComPort.Open();

                ReadAvailable();
                ValidResult = false;
                Segments.Clear();
                string Message = "&IRL2,SPD,H\r";
                ComPort.Write(Message);
                do
                {
                    Message = ComPort.ReadLine();
                    if (Message == "&IRL2,ACK")
                    {
                        ComPort.Close();

                        ComPort.BaudRate = 115200;

                        ComPort.Open();
                    }
                    else if (Message.StartsWith("&IRL2,LRN"))
                    {
                        Segments.Add(Message);
                        ComPort.ReadTimeout = 1000;
                    }
                    else
                        ValidResult = true;
                }
                while (Message != "" && Message != null && !ValidResult);

            }
            catch
            { }
            if (!TerminateRequest)
            {
                if (!ComPort.IsOpen)
                    ComPort.Open();
                ComPort.Write("&IRL2,SPD,L\r");
                Thread.Sleep(500);
                ComPort.Close();
                ComPort.BaudRate = 9600;

                if (DataTransferComplete != null)
                    DataTransferComplete();
            }
        }

        public void TerminateCature()
        {
            TerminateRequest = true;
            FindComPort();

            try
            {
                if (ComPort.IsOpen)
                    ComPort.Close();
            }
            catch
            {
                return;
            }

            foreach (string comp in PortsFound)
            {
                if (ComPort.PortName == comp)
                {
                    ComPort.Open();
                    if (ComPort.IsOpen)
                    {
                        ComPort.Write("&IRL2,SPD,L\r");
                        Thread.Sleep(500);
                        string Message = "&IRL2,VER\r";
                        ComPort.Write(Message);
                        return;
                    }
                }
            }

        }
        public bool ValidResult;
    }
}
