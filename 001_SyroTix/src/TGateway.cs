/*
 * Holds one gateway's network settings, identity, type and version, and builds a gateway's
 * configuration message. The data comes from a ping reply object, a grid row, a filename, or a raw
 * 40- or 100-byte datagram. The length of the datagram picks the decoder, and any other length
 * leaves every field at its default. The 100-byte layout stores each address with its bytes in
 * reverse order and the MAC reversed as well. EncodeGateway_100 writes the same layout back after
 * a 4-byte header, and it takes the MAC and the 78 trailing bytes from an earlier 100-byte decode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Windows.Forms;

namespace SyroTix
{

    public class TGateway
	{
		private int port;
        private string filename = "";

        public string User { get { return user; } set { user = value; } }

		public string IPAddress 
		{
			get
			{
				int sp = ipAddress.IndexOf(' ');
				while (sp > -1)
				{
					ipAddress = ipAddress.Remove(sp, 1);
					sp = ipAddress.IndexOf(' ');
					
				}
				return ipAddress;
			}
			set
			{ ipAddress = value;} 
		}
		public string IPAddressPadded 
		{
			get 
			{
                string[] ips = ipAddress.Split('.');
                if (ips.Length < 4)
                    return ipAddress;
                for (int i = 0; i < ips.Length; i++)
                    ips[i] = ips[i].PadLeft(3, ' ');

                    return ips[0] + "." + ips[1] + "." + ips[2] + "." + ips[3];
			}
			set
			{				
				int sp = value.IndexOf(' ');
				string ipaddr = value;
				while ( sp > -1)
				{
					ipaddr = ipaddr.Remove(sp, 1);
					sp = ipaddr.IndexOf(' ');
				} 
				ipAddress = ipaddr;
			}
		}
        public string Description { get { return description; } set { description = value; } }
        public string Password { get { return password; } set { password = value; } }
        public string Filename { get { return filename; } set { filename = value; } }
        public string SystemType { get { return systemType; } set { systemType = value; } }
        public string Mac { get { return mac; } set { mac = value; } }
		public int Port
		{ get { return port; }set{ port = value; } }
		private int gatewayType;
		public int GatewayType 
		{
			get { return gatewayType; }
			set { gatewayType = value; } 
		}
        private int subGatewayType;
        public int SubGatewayType
        {
            get { return subGatewayType; }
            set { subGatewayType = value; }
        }
        /// <summary>
        /// Maps the numeric GatewayType codes 1 to 7 to display text; zero or any other code gives
        /// "Unknown".
        /// </summary>
        public string GetGatewayType
        {
            get
            {
                string gType = "Unknown";
                switch (GatewayType)
                {
                    case 1: gType = "FULL"; break;
                    case 2: gType = "BRICK-MASTER"; break;
                    case 3: gType = "BRICK-SLAVE"; break;
                    case 4: gType = "BRICK-APRILAIRE"; break;
                    case 5: gType = "BRICK-PASSTHROUGH"; break;
                    case 6: gType = "FULL-X86C"; break;
                    case 7: gType = "FULL-ARMV4IA"; break;
                }
                return gType;
            }
        }
        public bool ValidVersion
        {

            get { return validVersion; }
            set { validVersion = value; } 
        }
        public int RecvBytes
        {
            get { return recvBytes; }
            set { recvBytes = value; }
        }
        public string IPMask
        {
            get { return ipMask; }
            set { ipMask = value; }
        }
        public string IPDNS
        {
            get { return ipDNS; }
            set { ipDNS = value; }
        }
        public string IPGateway
        {
            get { return ipGateway; }
            set { ipGateway = value; }
        }
        public byte[] Databytes
        {
            get { return databytes; }
            set { databytes = value; }
        }
        public string NetworkNodeName
        {
            get { return networkNodeName; }
            set { networkNodeName = value; } 
        }
        public string GatewayVersion
        {
            get { return gatewayVersion; }
            set { gatewayVersion = value; }
        }
        /// <summary>
        /// Any assignment, even a past time, also marks the gateway as Online.
        /// </summary>
        public DateTime LastNetworkHit
        {
            get { return lastNetworkHit; }
            set { _Online = true; lastNetworkHit = value; } 
        }
        public bool Online
        {
            get { return _Online; }
            set { _Online = value; } 
        }
        public bool PassThrough
        {
            get { return passThrough; }
            set { passThrough = value; }
        }
        public int GatewayProtocol
        {
            get { return gatewayProtocol; }
            set { gatewayProtocol = value; }
        }
        public int PassthroughBaudRate
        {
            get { return passthroughBaudRate; }
            set { passthroughBaudRate = value; }
        }

        private string ipAddress = "";
        private string ipGateway = "";
        private string ipDNS = "";
        private string ipMask = "";
        private string description = "";
        private string user = "";
        private string password = "";
        private string systemType = "";
        private string mac = "";
        private string gatewayVersion = "";
       private string networkNodeName = "";
       private byte[] databytes;
       private int recvBytes;
       private int gatewayProtocol;
       private int passthroughBaudRate;
        private bool passThrough;
        private DateTime lastNetworkHit;
        private bool _Online;
        private bool validVersion;


        public TGateway()
        {
        }

        public TGateway(HLT_PING51A pingA)
        {
            User = pingA.GatewayName;
            IPAddress = pingA.IP;
            Description = pingA.Description;
            gatewayType = pingA.GatewayType;
            Mac = pingA.MAC;
            Port = pingA.Port;
        }
        /// <summary>
        /// Only an array of exactly 100 bytes is decoded; other lengths give an empty object. Any
        /// failure, including a null array, is rethrown as one Exception with the parse message.
        /// </summary>
        public TGateway(byte[] data)
        {
            try
            {
                if (data.Length == 100)
                {
                    DecodeGateway_100(data, 100);
                }
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("(HLT_PING51A) Message parsing failed. Error: {0}", e.Message));
            }
        }

        /// <summary>
        /// recvBytes records which layout was decoded, 40 or 100. Any other count decodes nothing
        /// and leaves recvBytes at 0.
        /// </summary>
        public TGateway(byte[] data, int recv, EndPoint tmpRemote)
        {
            switch (recv)
            {
                case 40:
                    DecodeGateway_40(data, recv);
                    recvBytes = 40;
                    break;

                case 100:
                    DecodeGateway_100(data, recv, tmpRemote);
                    recvBytes = 100;
                    break;
            }
        }

        public TGateway(byte[] data, int recv)
        {
            switch (recv)
            {
                case 40:
                    DecodeGateway_40(data, recv);
                    recvBytes = 40;
                    break;

                case 100:
                    DecodeGateway_100(data, recv);
                    recvBytes = 100;
                    break;
            }
        }

        public TGateway(string filename)
        {
            Filename = filename;
        }

        /// <summary>
        /// Each cell is read in its own try, so a missing column or a value that is not a string
        /// leaves only that field at its default.
        /// </summary>
        public TGateway(DataGridViewRow row)
        {
            try { User = (string)row.Cells["User"].Value; }
            catch { }

            try { Password = (string)row.Cells["Password"].Value; }
            catch { }

            try { IPAddress = (string)row.Cells["IPAddress"].Value; }
            catch { }

            try { Description = (string)row.Cells["Description"].Value; }
            catch { }

            try { Filename = (string)row.Cells["Filename"].Value; }
            catch { }

            try { SystemType = (string)row.Cells["SystemType"].Value; }
            catch { }

            try { Mac = (string)row.Cells["Mac"].Value; }
            catch { }

            try { IPMask = (string)row.Cells["IPMask"].Value; }
            catch { }

            try { IPDNS = (string)row.Cells["IPDNS"].Value; }
            catch { }

            try { IPGateway = (string)row.Cells["IPGateway"].Value; }
            catch { }

        }

        /// <summary>
        /// The 40-byte reply is decoded only when its first four bytes are 02 00 00 00; otherwise
        /// nothing is set. Unlike the 100-byte layout, the address bytes 4 to 7 are in normal
        /// order.
        /// </summary>
        private void DecodeGateway_40(byte[] data, int recv)
        {
            if (data[0] == 0x02 && data[1] == 0x00 && data[2] == 0x00 && data[3] == 0x00)
            {
                // The name starts at offset 12 and runs to the first NUL, or to the end of the
                // received data if there is none.
                User = Encoding.ASCII.GetString(data, 0, recv).Substring(12);
                int sPos = User.IndexOf("\0");
                if (sPos >= 0)
                    User = User.Substring(0, sPos);
                IPAddress = String.Format("{0:d}.{1:d}.{2:d}.{3:d}", (int)data[4], (int)data[5], (int)data[6], (int)data[7]);
                // Little-endian 16-bit port: data[8]=0xBC and data[9]=0x01 give 444.
                Port = data[8] + (data[9] << 8);
                GatewayType = data[10];
                SubGatewayType = data[11];
            }
        }

        private void DecodeGateway_100(byte[] data, int recv, EndPoint tmpRemote)
        {
            DecodeGateway_100(data, recv);
            
            if (IPAddress == "0.0.0.0")
            {
                IPAddress = tmpRemote.ToString();
                int pos = IPAddress.IndexOf(':');
                if (pos > 0)
                {
                    IPAddress = IPAddress.Substring(0, pos);
                }
            }
        }

        /// <summary>
        /// Fixed offsets: address at 0, mask at 4, gateway at 8, DNS at 12, MAC at 16 to 21, name
        /// at 22, port at 50 to 53, version at 54, type at 90, protocol at 92 and baud rate at 94
        /// to 95.
        /// </summary>
        private void DecodeGateway_100(byte[] data, int recv)
        {
            IPAddress = String.Format("{0:d}.{1:d}.{2:d}.{3:d}", (int)data[3], (int)data[2], (int)data[1], (int)data[0]);
            IPMask = String.Format("{0:d}.{1:d}.{2:d}.{3:d}", (int)data[7], (int)data[6], (int)data[5], (int)data[4]);
            IPGateway = String.Format("{0:d}.{1:d}.{2:d}.{3:d}", (int)data[11], (int)data[10], (int)data[9], (int)data[8]);
            IPDNS = String.Format("{0:d}.{1:d}.{2:d}.{3:d}", (int)data[15], (int)data[14], (int)data[13], (int)data[12]);
            Mac = String.Format("{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}:{5:x2}", data[21], (int)data[20], (int)data[19], (int)data[18], (int)data[17], (int)data[16]);
            
            // This is the port ...
            Port = (int)(data[50] + (data[51] << 8) + (data[52] << 16) + (data[53] << 24));
            
            // The name and the version are cut at their first NUL; if a string has no NUL, it runs
            // to the end of the 100 bytes.
            User = Encoding.ASCII.GetString(data, 0, recv).Substring(22);
            int sPos = User.IndexOf("\0");
            if (sPos >= 0)
                User = User.Substring(0, sPos);

            gatewayVersion = Encoding.ASCII.GetString(data, 0, recv).Substring(54);
            sPos = gatewayVersion.IndexOf("\0");
            if (sPos >= 0)
                gatewayVersion = gatewayVersion.Substring(0, sPos);

            // Keeps bytes 22 to 99, the whole tail after the MAC. EncodeGateway_100 needs this
            // copy to rebuild the message, so it must come from a 100-byte decode.
            databytes = new byte[78];
            for (int i = 0; i < 78; i++)
            {
                databytes[i] = data[i + 22];
            }
            gatewayType = data[90];

            gatewayProtocol = data[92];
            // Little-endian 16-bit value: data[94] = 0x80 and data[95] = 0x25 give 128 + 37 * 256
            // = 9600.
            passthroughBaudRate = (int)(data[94] + (data[95] * 256));
        }

        /// <summary>
        /// Builds 104 bytes: header 07 00 00 00, then the new address, mask, gateway and DNS, each
        /// reversed as in the decoder, then the current Mac reversed, then the 78 stored bytes at
        /// offset 26. Each address must have four decimal parts from 0 to 255, and Mac must have
        /// six hex parts, or a conversion or index exception is thrown.
        /// </summary>
        public byte[] EncodeGateway_100(string newIPAddress, string newIPMask, string newIPGateway, string newIPDNS)
        {
            int datapos = 0;
            byte[] obyData = new byte[100 + 4];

            obyData[datapos++] = 0x07;
            obyData[datapos++] = 0x00;
            obyData[datapos++] = 0x00;
            obyData[datapos++] = 0x00;
            string[] ip = newIPAddress.Split(new char[] { '.' });
            obyData[datapos++] = System.Convert.ToByte(ip[3]);
            obyData[datapos++] = System.Convert.ToByte(ip[2]);
            obyData[datapos++] = System.Convert.ToByte(ip[1]);
            obyData[datapos++] = System.Convert.ToByte(ip[0]);
            string[] ipmask = newIPMask.Split(new char[] {'.'});
            obyData[datapos++] = System.Convert.ToByte(ipmask[3]);
            obyData[datapos++] = System.Convert.ToByte(ipmask[2]);
            obyData[datapos++] = System.Convert.ToByte(ipmask[1]);
            obyData[datapos++] = System.Convert.ToByte(ipmask[0]);
            string[] ipgateway = newIPGateway.Split(new char[] {'.'});
            obyData[datapos++] = System.Convert.ToByte(ipgateway[3]);
            obyData[datapos++] = System.Convert.ToByte(ipgateway[2]);
            obyData[datapos++] = System.Convert.ToByte(ipgateway[1]);
            obyData[datapos++] = System.Convert.ToByte(ipgateway[0]);
            string[] ipDNS = newIPDNS.Split(new char[] {'.'});
            obyData[datapos++] = System.Convert.ToByte(ipDNS[3]);
            obyData[datapos++] = System.Convert.ToByte(ipDNS[2]);
            obyData[datapos++] = System.Convert.ToByte(ipDNS[1]);
            obyData[datapos++] = System.Convert.ToByte(ipDNS[0]);
            // The MAC is written last part first, to match the order the decoder reads from bytes
            // 16 to 21.
            string[] mac = Mac.Split(new char[] {':'});
            obyData[datapos++] = System.Convert.ToByte(mac[5].Substring(0), 16);
            obyData[datapos++] = System.Convert.ToByte(mac[4].Substring(0), 16);
            obyData[datapos++] = System.Convert.ToByte(mac[3].Substring(0), 16);
            obyData[datapos++] = System.Convert.ToByte(mac[2].Substring(0), 16);
            obyData[datapos++] = System.Convert.ToByte(mac[1].Substring(0), 16);
            obyData[datapos++] = System.Convert.ToByte(mac[0].Substring(0), 16);
            // datapos is reused as an index into databytes. The copy is shifted to start at offset
            // 26, so input bytes 22 to 99 land at 26 to 103, the same 4-byte shift as the header
            // adds.
            datapos = 0;

            while (datapos < 78)
            {
                obyData[datapos + 26] = databytes[datapos];
                datapos++;
            }
            return obyData;
        }



        /// <summary>
        /// Returns the User value, so anything that displays the object shows that text.
        /// </summary>
        public override string ToString()
        {
            return user;
        }
    }
}
