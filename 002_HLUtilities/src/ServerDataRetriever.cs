/*
 * Finds the server address and port, first from a local Serversoft.dat file holding text like
 * address:port, otherwise by resolving a fixed host name with port 500. An exception on either
 * path leaves Valid false.
 */
using System;
using System.IO;

namespace HLUtilities
{
    public class ServerDataRetriever
    {
        private bool bValid;
        private string sURL;
        private string sAddress;
        private short shPort;

        public bool Valid { get { return bValid; } }
        public string URL { get { return sURL; } }
        public string IP { get { return sAddress; } }
        public short Port { get { return shPort; } }

        public ServerDataRetriever()
        {
            try
            {
                if (!ReadServersoftDataFromFile())
                {
                    sURL = "loginserver.example";

                    sAddress = UtilitiesTCP.GetAddressFromURL(sURL).ToString();
                    shPort = 500;
                }

                // Reached whenever nothing threw, so Valid means no exception occurred, not that
                // the file was used.
                bValid = true;
            }
            catch
            {
                bValid = false;
            }
        }

        private bool ReadServersoftDataFromFile()
        {
            bool bRetValue = false;

            ////// Open Serversoft.dat
            if (File.Exists("Serversoft.dat"))
            {
                // Read all of stuff from it
                byte[] msgBytes = new byte[1024];
                int nCount;
                using (FileStream fs = File.OpenRead("Serversoft.dat"))
                {
                    // Reads at most 1023 bytes in one call; each byte becomes one char, so the
                    // file is treated as single-byte text.
                    nCount = fs.Read(msgBytes, 0, 1023);
                    fs.Close();
                }

                // Make char array
                char[] msgChars = new char[nCount];
                for (int i = 0; i < nCount; ++i)
                {
                    msgChars[i] = (char)msgBytes[i];
                }

                // From it create a string
                string sMessage = new string(msgChars);
                string stAddPrt = sMessage;

                string[] st = stAddPrt.Split(new char[] { ':' });
                sAddress = st[0];
                // A missing colon or a non-numeric or out-of-range port throws here, which the
                // constructor turns into Valid false; an address failing IsValidIP instead falls
                // back to the host name.
                shPort = short.Parse(st[1]);

                bRetValue = ( UtilitiesTCP.IsValidIP(sAddress) && shPort > 0 );
            }

            return bRetValue;
        }
    }
}
