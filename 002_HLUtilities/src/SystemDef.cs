using System;
using System.Linq;

namespace HLUtilities
{
    //
    // This class holds system definition data
    //
    public class SystemDef
    {
        /// <summary>
        /// MAC address of the system
        /// </summary>
        public string MAC 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// System Name
        /// </summary>
        public string Name 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// System Description
        /// </summary>
        public string Description 
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// System IP address
        /// </summary>
        public string IP 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// System Port number
        /// </summary>
        public short Port 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Does system have relay
        /// </summary>
        public bool RelayOn 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Version of Key Manager system is running
        /// </summary>
        public string Version 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Construct new SystemDef object from supplied data
        /// </summary>
        /// <param name="sMAC">System MAC address</param>
        /// <param name="sName">System name</param>
        /// <param name="sDescription">System description</param>
        /// <param name="sIP">System IP address</param>
        /// <param name="shPort">System UDP port</param>
        /// <param name="bRelayOn">Does system have relay?</param>
        /// <param name="sVersion">Version of Key Manager</param>
        public SystemDef(string sMAC, string sName, string sDescription, string sIP, short shPort, bool bRelayOn, string sVersion)
        {
            if (sName.Length < 1)
            {
                throw new Exception("System name cannot be empty");
            }
            MAC = sMAC;
            Name = sName;
            Description = sDescription;
            IP = sIP;
            Port = shPort;            
            RelayOn = bRelayOn;
            if (IP.Length <= 0 || Port <= 0)
            {
                ParseName();
            }
            Version = sVersion;
        }
        /// <summary>
        /// Construct new system detail from supplied data
        /// </summary>
        /// <param name="system">System def object</param>
        public SystemDef(SystemDef system)
        {
            MAC = system.MAC;
            Name = system.Name;
            Description = system.Description;
            IP = system.IP;
            Port = system.Port;
            RelayOn = system.RelayOn;
            Version = system.Version;
        }

        /// <summary>
        /// Return string representation of data
        /// </summary>
        /// <returns>String of current system definition</returns>
        public override string ToString()
        {
            return string.Format("{0} ({1}:{2})", Name, IP, Port);
        }

        public static bool operator ==(SystemDef s1, SystemDef s2)
        {
            if (System.Object.ReferenceEquals(s1, s2))
            {
                return true;
            }
            if (((object)s1 == null) || ((object)s2 == null))
            {
                return false;
            }
            if (s1.MAC.Length > 0 && s2.MAC.Length > 0)
            {
                return (s1.MAC == s2.MAC);
            }
            else if ((s1.IP == s2.IP) && (s1.Port == s2.Port))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Define != operator comparison
        /// </summary>
        /// <param name="s1">SystemDef #1</param>
        /// <param name="s2">SystemDef #2</param>
        /// <returns>True if two SystemDefs are not equal</returns>
        public static bool operator !=(SystemDef s1, SystemDef s2)
        {
            return !(s1 == s2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (Convert.IsDBNull(obj))
            {
                return false;
            }
            return (SystemDef)obj == this;
        }

        public override int GetHashCode()
        {
            // Equality may match on MAC or on IP/port, so only a constant hash stays consistent with it
            return 0;
        }

        public static int CompareByName(SystemDef s1, SystemDef s2)
        {
            if (s1 == null && s2 == null)
            {
                return 0;
            }
            if (s1 == null && s2 != null)
            {
                return 1;
            }
            if (s1 != null && s2 == null)
            {
                return -1;
            }
            return s1.Name.CompareTo(s2.Name);
        }

        /// <summary>
        /// Parse system name into separate IP address and port
        /// </summary>
        private void ParseName()
        {
            try
            {
                string[] addrPort = Name.Split(':');
                if (addrPort.Length == 1 || addrPort.Length == 2)
                {
                    string[] changesAddr = addrPort[0].Split('.');
                    if (changesAddr.Length == 4)
                    {
                        IP = addrPort[0];
                        if (addrPort.Length == 2)
                        {
                            Port = Int16.Parse(addrPort[1]);
                        }
                        else
                        {
                            Port = 80;
                        }
                    }
                }
            }
            catch
            {
                IP = "";
                Port = 0;
            }
        }
    }
}
