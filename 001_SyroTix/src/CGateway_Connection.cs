/*
 * A Windows Forms control that reaches a gateway through one CHLServer, either straight to a
 * "host:port" address or after asking a discovery service where the gateway is, with a relay
 * connection as the other route. The Gateway* fields are shared scratch state: the address parse
 * or the discovery reply fills them, and DirectConnect and RelayConnect then read them.
 * TraceConnection connects, logs in and keeps the session open for trace traffic, which leaves
 * through the RecMessage and TraceProducers_Event events. GetSystemInfo and TestConnection are
 * one-shot checks that always end by releasing the server. IsBusy, set on connect and cleared only
 * by DisconectServer, keeps the first two from overlapping on one instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Text;
using System.IO;
using GalbeTo;
using HLUtilities;


namespace SyroTix
{
    /// <summary>
    /// Summary description for Connection.
    /// </summary>
    public class CGateway_Connection : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Raised by the public GetSystemInfo, only after login and the info query succeed, with
        /// the user text, the gateway description and the gateway version.
        /// </summary>
        public event GatewayInfo_Delegate GatewayInfo_Event;

        /// <summary>
        /// Version and description are reset and then refilled by the private GetSystemInfo from
        /// the user-info reply.
        /// </summary>
        private string GatewayVersion = "";
        /// <summary>
        /// Host that DirectConnect dials; it is set either by splitting a "host:port" string or by
        /// a discovery reply.
        /// </summary>
        private string GatewayAddress = "";
        private string GatewayDescr = "";
        /// <summary>
        /// True when the discovery reply's status byte is above zero; TestConnection uses it to
        /// choose between a real connection attempt and the HTTP name lookup.
        /// </summary>
        private bool GatewayOnDiscovery = false;
        private short GatewayPort = 0;
        /// <summary>
        /// Reachability byte from discovery; Connection tries DirectConnect first only when it
        /// equals 1.
        /// </summary>
        private byte GatewayPortStatus = 0;
        /// <summary>
        /// Relay byte from discovery; GetSystemInfo and DiscoveryConnection use it, not
        /// GatewayPortStatus, to order their direct and relay attempts.
        /// </summary>
        private byte GatewayRelaStatus = 0;

        /// <summary>
        /// Raised once per producer while LoadProducers walks the trace-config reply, with its id,
        /// name and enabled flag.
        /// </summary>
        public event TraceProducers_Delegate TraceProducers_Event;

        /// <summary>
        /// Re-raised for each message from the server, but the handler is attached only when
        /// Connection creates the server.
        /// </summary>
        public event Message_Delegate RecMessage;
        private CHLServer _Server = null;
        /// <summary>
        /// Set by Connection and the public GetSystemInfo and cleared only in DisconectServer, so
        /// after a successful TraceConnection the instance stays busy until DisconectServer() is
        /// called.
        /// </summary>
        private bool IsBusy = false;
        /// <summary>
        /// Static, so TestConnection calls on all instances run one at a time; this lock does not
        /// check or set IsBusy.
        /// </summary>
        private static readonly object cancelScanningLock = new object();
        public CHLServer Server
        {
            set 
            {
                
            }
        }
        /// <summary>
        /// Reports false when no server exists, so callers such as SetProducers can test it without
        /// a null check.
        /// </summary>
        public bool IsConnected
        {
            get 
            {
                if (_Server == null)
                {
                    return false;
                }
                return _Server.IsConnected;
            }
        }
        public CGateway_Connection()
        {
            InitializeComponent();
        }

        public bool TraceConnection(string user, string address)
        {
            // Returns before Connection is called, so a busy session is not torn down by the
            // DisconectServer calls below.
            if (IsBusy)
            {
                return false;
            }

            // A failed connect or login releases the server and IsBusy again.
            bool status = Connection(user, address);
            if (status == false)
            {
                return DisconectServer(false);
            }

            // Authenticates with a fixed key through Login2, whereas GetSystemInfo uses Login with
            // the caller's password.
            status = _Server.Login2("TRACE_LOGIN_KEY_PLACEHOLDER");
            if (status == false)
            {
                return DisconectServer(false);
            }

            // LoadProducers reads its reply synchronously from GatewayConnection.Messages; after
            // that, StartReceiving delivers further traffic through RecMessage, and
            // AddTraceToClient registers this client.
            LoadProducers();
            StartReceiving();
            AddTraceToClient();
            return true;
        }

        /// <summary>
        /// With no server, the resulting exception is caught inside LoadProducers, so no producer
        /// events are raised.
        /// </summary>
        public void ReloadProducers()
        {
            LoadProducers();
        }

        public void DisconectServer()
        {
            DisconectServer(true);
        }

        /// <summary>
        /// Returns the status it receives, so callers can release the server, clear IsBusy and
        /// report their result in one return; it does nothing to a null server.
        /// </summary>
        private bool DisconectServer(bool status)
        {
            if (_Server != null)
            {
                _Server.Disconnect();
                _Server = null;
            }
            IsBusy = false;
            return status;
        }

        /// <summary>
        /// Chooses the route. If user is itself "a.b.c.d:port", that text replaces address and only
        /// a direct connection is tried. Otherwise discovery must succeed, and GatewayPortStatus
        /// sets the order of the direct and relay attempts. IsBusy is left set here, and the caller
        /// clears it. Any exception, such as a port that is not numeric, makes the result false.
        /// </summary>
        private bool Connection(string user, string address)
        {
            if (IsBusy)
            {
                return false;
            }

            bool IPGatewayName = false;
            IsBusy = true;
            try
            {
                if (_Server == null)
                {
                    _Server = new CHLServer();
                    // Subscribes only when the server is created here, so RecMessage forwarding
                    // applies to servers made by this path.
                    _Server.RecMessage += new Message_Delegate(_Server_RecMessage);
                }

                bool IsIPAddress = false;
                if (IsValidIP(user))
                {
                    address = user;
                    IPGatewayName = true;
                    IsIPAddress = true;
                }

                if (IPGatewayName == false)
                {
                    // On success, the server is connected to the discovery service and the
                    // Gateway* fields hold the discovered values.
                    if (Get_DiscoveryService(user) == false)
                    {
                        return false;
                    }
                }

                if (IPGatewayName)
                {
                    if (IsIPAddress == true || Get_DiscoveryService(user) == false)
                    {
                        GatewayAddress = address.Substring(0, address.IndexOf(':')).Trim();
                        string szPort = address.Substring(address.IndexOf(':') + 1).Trim();

                        // The cast keeps only 16 bits, so ports above 32767 turn negative (40000
                        // becomes -25536); DirectConnect reads the port back as unsigned.
                        GatewayPort = (short)Convert.ToInt32(szPort);

                        if (DirectConnect() == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        IPGatewayName = !Get_DiscoveryService(user);
                    }
                }
                
                // The && short-circuits, so the second route is tried only when the first fails,
                // and false is returned only when both fail.
                if (IPGatewayName == false)
                {
                    if (GatewayPortStatus == 1)
                    {
                        // RelayConnect receives the caller's address, which must contain ':'
                        // followed by a number, or its parsing throws and the catch returns false.
                        if (DirectConnect() == false && RelayConnect(user, address) == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (RelayConnect(user, address) == false && DirectConnect() == false)
                        {
                            return false;
                        }
                    }
                }
                
                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Dials the last parsed or discovered GatewayAddress; the ushort cast turns a stored
        /// -25536 back into 40000.
        /// </summary>
        private bool DirectConnect()
        {
            bool status = _Server.Connect(GatewayAddress, (ushort)GatewayPort);
            if (status == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits at the first ':' and sends the user and the numeric port to ConnectRelay. A
        /// missing ':' or a port that is not numeric throws, and the exception passes to the
        /// caller.
        /// </summary>
        private bool RelayConnect(string user, string address)
        {
            string szAddr = address.Substring(0, address.IndexOf(':')).Trim();
            string szPort = address.Substring(address.IndexOf(':') + 1).Trim();
            int iPort = Convert.ToInt32(szPort);
            bool status = _Server.ConnectRelay(user, iPort);
            if (status == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a user-info query, waits for its answer and reads the first queued reply field by
        /// field. Of 17 fields, the eighth (a string) is kept as the version and the last string as
        /// the description. The reads must follow the sender's exact layout, since skipping one
        /// shifts every later field. An empty queue after a positive reply returns true with both
        /// strings empty.
        /// </summary>
        private bool GetSystemInfo()
        {
            // Cleared first so that a failed read does not leave values from an earlier gateway.
            GatewayDescr = "";
            GatewayVersion = "";
            CHLMSG m = new CHLMSG(0, HLConstants.HLM_SYSCONFIG_GETUSERINFOQ);
            int reply = _Server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_SYSCONFIG_GETUSERINFOA);
            // A SendReceive result of zero or less counts as no answer.
            if (reply < 1)
            {
                return false;
            }
            try
            {
                while (_Server.GatewayConnection.Messages.Count > 0)
                {
                    int iData = 0;
                    string szData = "";
                    CHLMSG m2 = _Server.GatewayConnection.Messages[0];
                    _Server.GatewayConnection.Messages.RemoveAt(0);
                    m2.GetInt(ref iData);
                    m2.GetInt(ref iData);
                    m2.GetString(ref szData);
                    m2.GetString(ref szData);
                    m2.GetInt(ref iData);
                    m2.GetInt(ref iData);
                    m2.GetInt(ref iData);
                    m2.GetString(ref szData);
                    GatewayVersion = szData;
                    m2.GetInt(ref iData);
                    m2.GetInt(ref iData);
                    m2.GetString(ref szData);
                    m2.GetString(ref szData);
                    m2.GetInt(ref iData);
                    m2.GetString(ref szData);
                    m2.GetInt(ref iData);
                    m2.GetString(ref szData);
                    m2.GetString(ref szData);
                    GatewayDescr = szData;
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks the gateway name up at the discovery service, using ServerDataRetriever's address
        /// when it is valid and the built-in one otherwise. This connects the shared _Server to the
        /// discovery service, and that server is reused for the gateway afterwards. The result is
        /// true whenever that connection succeeds, even if no answer arrives; status then stays 0,
        /// so GatewayOnDiscovery becomes false and the address, port and status fields keep their
        /// old values.
        /// </summary>
        private bool Get_DiscoveryService(string gatewayName)
        {
            HLUtilities.ServerDataRetriever d = new HLUtilities.ServerDataRetriever();
            string discoveryServerIP = String.Empty;
            int discoveryServerPort = 0;
            if (d.Valid)
            {
                discoveryServerIP = d.IP;
                discoveryServerPort = d.Port;
            }
            else
            {
                discoveryServerIP = "203.0.113.10";
                discoveryServerPort = 500;
            }

            bool sureserverconnect = _Server.Connect(discoveryServerIP, discoveryServerPort);
            if (sureserverconnect)
            {
                byte status = 0;
                String version = gatewayName;
                CHLMSG m2 = null;
                CHLMSG m = new CHLMSG(0, HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_Q);
                m.PutString(gatewayName);
                // The gateway name is sent a second time in the version slot.
                m.PutString(version);
                int reply = _Server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_A);
                if (reply > 0)
                {
                    m2 = _Server.GatewayConnection.Messages[0];
                    _Server.GatewayConnection.Messages.RemoveAt(0);
                    byte statusVersion = 0;
                    int paddingForFuture = 0;
                    m2.GetBYTE(ref status);
                    m2.GetBYTE(ref statusVersion);
                    // Reads go straight into the Gateway* fields by ref, so an exception partway
                    // through leaves some of them updated; no try block here, so it reaches the
                    // caller.
                    m2.GetString(ref GatewayAddress);
                    m2.GetShort(ref GatewayPort);
                    m2.GetBYTE(ref GatewayPortStatus);
                    m2.GetBYTE(ref GatewayRelaStatus);
                    m2.GetInt(ref paddingForFuture);
                }
                GatewayOnDiscovery = status > 0;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Array form of the discovery query (sub-version 3, request type 1). It returns true only
        /// when the second int of the reply is 1, and in every other case it logs and returns
        /// false.
        /// </summary>
        private bool Get_DiscoveryService2(string gatewayName)
        {
            HLUtilities.ServerDataRetriever d = new HLUtilities.ServerDataRetriever();
            string discoveryServerIP = String.Empty;
            int discoveryServerPort = 0;
            if (d.Valid)
            {
                discoveryServerIP = d.IP;
                discoveryServerPort = d.Port;
            }
            else
            {
                discoveryServerIP = "203.0.113.10";
                discoveryServerPort = 500;
            }

            bool sureserverconnect = _Server.Connect(discoveryServerIP, discoveryServerPort);
            if (sureserverconnect)
            {
                int subVersion = 3;
                int requestType = 1;
                CHLMSG m2 = null;
                CHLMSG m = new CHLMSG(0, HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATAARRAY_Q);
                m.PutInt(subVersion);
                m.PutInt(requestType);
                m.PutString(gatewayName);
                

                int reply = _Server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATAARRAY_A);
                if (reply > 0)
                {
                    m2 = _Server.GatewayConnection.Messages[0];
                    _Server.GatewayConnection.Messages.RemoveAt(0);
                    int paddingForFuture = -1;
                    int status = -1;
                    byte WAN_PublicKey = 0;
                    string discardString = "";

                    ushort wan_Port = 0;
                    ushort wan_Port_Relay = 0;

                    byte portReachable = 0;
                    byte relayReachable = 0;


                
                    m2.GetInt(ref status);     
                    m2.GetInt(ref paddingForFuture);

                    // Only when this second int equals 1 is the rest of the block read and
                    // applied.
                    if (paddingForFuture == 1)
                    {
                        m2.GetString(ref discardString);
                        m2.GetString(ref discardString);
                        m2.GetString(ref discardString);
                        m2.GetWORD(ref wan_Port_Relay);

                        m2.GetString(ref discardString);
                        m2.GetWORD(ref wan_Port);
                        m2.GetString(ref discardString);
                        
                        m2.GetBYTE(ref portReachable);
                        m2.GetBYTE(ref relayReachable);

                        m2.GetString(ref discardString);
                        // This second WORD overwrites the one read earlier, so GatewayPort and
                        // GatewayAddress come from the last string and port pair in the block.
                        m2.GetWORD(ref wan_Port);
                        m2.GetBYTE(ref WAN_PublicKey);

                        GatewayAddress = discardString;
                        // The ushort-to-short cast wraps ports above 32767 to negative values, as
                        // in Connection.
                        GatewayPort =(short)wan_Port;
                        GatewayPortStatus  = portReachable;
                        GatewayRelaStatus = relayReachable; 

                        return true;
                    }
                }

            }
            Logger.Log("got -  nothing");
            return false;
        }

        /// <summary>
        /// One-shot query: connect, Login with the password, read the user info, log out, raise
        /// GatewayInfo_Event and disconnect. Every exit except the busy check goes through
        /// DisconectServer, so IsBusy is cleared and the server released whether it succeeds or
        /// fails. It blocks the calling thread for at least one second because of the Sleep.
        /// </summary>
        public bool GetSystemInfo(string user, string address, string password, bool localSystem)
        {
            if (IsBusy)
            {
                return false;
            }
            IsBusy = true;
            try
            {
                Thread.Sleep(1000);
                if (_Server == null)
                {
                    _Server = new CHLServer();
                }

                bool IPAddress = false;
                if (IsValidIP(user))
                {
                    address = user;
                    localSystem = true;
                    IPAddress = true;
                }

                // localSystem means address already holds "host:port"; if the direct attempt
                // fails, the discovery route below is tried unless the user was in IP form.
                if (localSystem)
                {
                    GatewayAddress = address.Substring(0, address.IndexOf(':'));
                    GatewayPort = (short)Convert.ToInt32(address.Substring(address.IndexOf(':') + 1));

                    if (DirectConnect() == false)
                    {
                        localSystem = false;
                    }
                }

                if (localSystem == false && IPAddress == false)
                {
                    if (Get_DiscoveryService(user) == false)
                    {
                        return DisconectServer(false);
                    }

                    // Relay status 1 tries direct first and then relay with the caller's address;
                    // otherwise relay is tried first with the discovered address.
                    if (GatewayRelaStatus == 1)
                    {
                        if (DirectConnect() == false && RelayConnect(user, address) == false)
                        {
                            return DisconectServer(false);
                        }
                    }
                    else
                    {
                        // GatewayPort is formatted as a signed short, so a port above 32767
                        // reaches RelayConnect as a negative number, for example "-25536".
                        if (RelayConnect(user, GatewayAddress + ":" + GatewayPort.ToString()) == false && DirectConnect() == false)
                        {
                            return DisconectServer(false);
                        }
                    }
                }

                // A failed login or info read still logs out of the gateway before disconnecting.
                if (_Server.Login(password) == false)
                {
                    _Server.GatewayLogout();
                    return DisconectServer(false);
                }

                if (GetSystemInfo() == false)
                {
                    _Server.GatewayLogout();
                    return DisconectServer(false);
                }
                _Server.GatewayLogout();

                if (GatewayInfo_Event != null)	// Notify someone that a message received.
                {
                    GatewayInfo_Event(user, GatewayDescr, GatewayVersion);
                }
                GalbeTo.Logger.Log("GetSystemInfo Done @ " + user + "  -  " + GatewayDescr + "  -  " + GatewayVersion);
                return DisconectServer(true);
            }
            catch
            {
                return DisconectServer(false);
            }
        }
        private bool IsValidIP(string user)
        {
            string[] parts = user.Split('.');       //take the left part - ip x.x.x.x
            if (parts.Length != 4)
            {
                return false;
            }
            string[] port = parts[3].Split(':');    //now get the port
            if (port.Length != 2)
            {
                return false;
            }
            parts[0] = parts[0].Trim();
            parts[1] = parts[1].Trim();
            parts[2] = parts[2].Trim();
            parts[3] = port[0].Trim();
            port[1] = port[1].Trim();
            int octet1 = 0;
            int octet2 = 0;
            int octet3 = 0;
            int octet4 = 0;
            int portNumber = 0;
            try
            {
                octet1 = Convert.ToInt32(parts[0]);
            }
            catch
            {
                return false;
            }
            try
            {
                octet2 = Convert.ToInt32(parts[1]);
            }
            catch
            {
                return false;
            }
            try
            {
                octet3 = Convert.ToInt32(parts[2]);
            }
            catch
            {
                return false;
            }
            try
            {
                octet4 = Convert.ToInt32(parts[3]);
            }
            catch
            {
                return false;
            }
            try
            {
                portNumber = Convert.ToInt32(port[1]);
            }
            catch
            {
                return false;
            }
            if (octet1 > 255)
            {
                return false;
            }
            if (octet2 > 255)
            {
                return false;
            }
            if (octet3 > 255)
            {
                return false;
            }
            if (octet4 > 255)
            {
                return false;
            }
            if (octet1 < 0)
            {
                return false;
            }
            if (octet2 < 0)
            {
                return false;
            }
            if (octet3 < 0)
            {
                return false;
            }
            if (octet4 < 0)
            {
                return false;
            }
            if (portNumber < 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Requests the trace configuration and reads a count, then an id, a name and a flag int
        /// for each producer, raising TraceProducers_Event as it goes. The first field that fails
        /// to read returns false, but events already raised for earlier producers stand. No answer
        /// returns true with no events, and any exception returns false.
        /// </summary>
        private bool LoadProducers()
        {
            try
            {
                CHLMSG m2 = null;
                CHLMSG m = new CHLMSG(0, HLConstants.HLM_TRACESERVER_GETCONFIGQ);
                int reply = _Server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_TRACESERVER_GETCONFIGA);
                if (reply > 0)
                {
                    m2 = _Server.GatewayConnection.Messages[0];
                    _Server.GatewayConnection.Messages.RemoveAt(0);
                    int size = 0;
                    if (m2.GetInt(ref size) == false)
                    {
                        return false;
                    }
                    for (int i = 0; i < size; i++)
                    {
                        string name = "";
                        int id = 0;
                        int traceFunc = 0;
                        if (m2.GetInt(ref id) == false)
                        {
                            return false;
                        }
                        if (m2.GetString(ref name) == false)
                        {
                            return false;
                        }
                        if (m2.GetInt(ref traceFunc) == false)
                        {
                            return false;
                        }
                        if (TraceProducers_Event != null)
                        {
                            TraceProducers_Event(id, name, (traceFunc > 0) ? true : false);
                        }
                    }
                }
                return true;
            }
            catch
            {

            }
            return false;
        }
        public bool RemoveTraceFromClient()
        {
            return true;
        }

        /// <summary>
        /// Sends the producers' new on/off states (9977: a count, then id and flag for each),
        /// without waiting for a reply, as AddTraceToClient does.
        /// </summary>
        public bool SetProducers(int[] ids, bool[] on)
        {
            if (IsConnected == false)
            {
                return false;
            }
            CHLMSG m = new CHLMSG(0, HLConstants.HLM_TRACESERVER_SETCONFIGQ);
            // Entries are read from on by the same index as ids, so on must be at least as long as
            // ids.
            m.PutInt(ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                m.PutInt(ids[i]);
                m.PutInt(on[i] ? 1 : 0);
            }
            return _Server.GatewayConnection.Send(m.MSG());
        }

        /// <summary>
        /// Sends the add-client request with the constant 2345 and does not wait for a reply; it
        /// needs a live _Server, as set up by TraceConnection.
        /// </summary>
        public bool AddTraceToClient()
        {
            CHLMSG m = new CHLMSG(0, HLConstants.HLM_TRACESERVER_ADDCLIENTQ);
            m.PutInt(2345);
            return _Server.GatewayConnection.Send(m.MSG());
        }
        /// <summary>
        /// Needs a live _Server; with none, the call throws NullReferenceException.
        /// </summary>
        public void StartReceiving()
        {
            _Server.StartReceiving();
        }
        private void _Server_RecMessage(CHLMSG message)
        {
            if (RecMessage != null)		// Notify someone that a message received.
            {
                RecMessage(message);
            }
        }

        /// <summary>
        /// Reachability check shared by all instances through the static lock. Every return goes
        /// through DisconectServer, which releases _Server and clears IsBusy on this instance. A
        /// user in IP form or localSystem tests only a direct connection; any other user is looked
        /// up through discovery first.
        /// </summary>
        public bool TestConnection(string user, string address, string password, bool localSystem)
        {
            lock (cancelScanningLock)
            {
                GalbeTo.Logger.Log("--");
                if (_Server == null)
                {
                    _Server = new CHLServer();
                }

                bool IPAddress = false;
                if (IsValidIP(user))
                {
                    address = user;
                    localSystem = true;
                    IPAddress = true;
                }

                if (localSystem)
                {
                    GatewayAddress = address.Substring(0, address.IndexOf(':'));
                    GatewayPort = (short)Convert.ToInt32(address.Substring(address.IndexOf(':') + 1));

                    if (DirectConnect() == false)
                    {
                        localSystem = false;
                    }
                }

                if (localSystem == false && IPAddress == false)
                {
                    if (Get_DiscoveryService(user) == false)
                    {
                        return DisconectServer(false);
                    }

                    bool status = false;
                    // A gateway registered at discovery gets a real relay or direct attempt;
                    // otherwise only the HTTP lookup by name is made.
                    if (GatewayOnDiscovery)
                    {
                        status = DiscoveryConnection(user, address);
                    }
                    else
                    {
                        status = DirectConnection(user);
                    }

                    if (status)
                    {
                        GalbeTo.Logger.Log("------------- OK @ " + user);
                    }
                    else
                    {
                        GalbeTo.Logger.Log("+++++++++++++ Fail @ " + user);
                    }
                    return DisconectServer(status);
                }
                // Reached only on the direct "host:port" path, so true means that direct
                // connection succeeded.
                return DisconectServer(localSystem);
            }
        }

        /// <summary>
        /// Tries relay then direct when GatewayRelaStatus is 1, and direct then relay otherwise. It
        /// disconnects on both outcomes, so TestConnection's own DisconectServer afterwards just
        /// passes the status on.
        /// </summary>
        private bool DiscoveryConnection(string user, string address)
        {
            GalbeTo.Logger.Log(" --- DiscoveryConnection  = " + user + " - " + GatewayPortStatus.ToString() + " - " + GatewayRelaStatus.ToString());
            if (GatewayRelaStatus == 1)
            {
                GalbeTo.Logger.Log("Test RelayConnect 1.10 @ " + address);
                if (RelayConnect(user, GatewayAddress + ":" + GatewayPort.ToString()) == false)
                {
                    GalbeTo.Logger.Log("Test DirectConnect 1.11 @ " + address);
                    if (DirectConnect() == false)
                    {
                        GalbeTo.Logger.Log("Test Error 1.12 @ " + address);
                        return DisconectServer(false);
                    }
                }
            }
            else
            {
                GalbeTo.Logger.Log("Test DirectConnect 2.00 @ " + address);
                if (DirectConnect() == false)
                {
                    GalbeTo.Logger.Log("Test RelayConnect 2.01 @ " + address);
                    if (RelayConnect(user, address) == false)
                    {
                        GalbeTo.Logger.Log("Test Connection Try Error 2.02 @ " + address);
                        return DisconectServer(false);
                    }
                }
            }
            GalbeTo.Logger.Log("Test Connection Done @ " + user);
            return DisconectServer(true);
        }

        /// <summary>
        /// Opens no gateway connection; it POSTs "USERNAME=&lt;user&gt;" to a lookup service. The
        /// result is true only for HTTP 200 with a body not starting with "NotFound". ASCIIEncoding
        /// turns non-ASCII characters into '?'. Errors, including non-success statuses, which
        /// GetResponse throws as WebException, yield false.
        /// </summary>
        private bool DirectConnection(string user)
        {
            GalbeTo.Logger.Log(" --- DirectConnection  = " + user + " - " + GatewayPortStatus.ToString() + " - " + GatewayRelaStatus.ToString());
            bool status = false;
            string postData = "USERNAME=" + user;
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] data = encoding.GetBytes(postData);
            string url = "http://www.gateway-lookup.example/cgi-bin/getaddr.pl";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            try
            {
                request.ContentType = "binary/octet-stream";
                request.UserAgent = "TelneLor";
                request.ContentLength = data.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    string result = reader.ReadToEnd();
                    if (response.StatusCode == HttpStatusCode.OK && !result.StartsWith("NotFound"))
                    {
                        status = true;
                    }
                }
            }
            catch
            {

            }
            return status;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on the explicit-dispose path, not from the
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "CGateway Connection";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CGateway_Connection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "CGateway_Connection";
            this.Size = new System.Drawing.Size(82, 40);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
