using System;
using System.Text;
using System.Threading;
using HLUtilities;

namespace SyroTix
{
    /// <summary>
    /// A synchronous TCP session to a controller, the discovery server or the relay, over
    /// GatewayConnection. Login runs the gateway handshake: "CONNECTSERVERHOST", challenge 14/15,
    /// the challenge encrypted with RijndaelHL, then client login 27, answered by 28 (accepted) or
    /// 13 (rejected).
    /// </summary>
    public class CHLServer
    {
        public static string RelayServer = "relayserver.example";
        public static int RelayPort = 7576;
        private const double COMMUNICATION_TIMEOUT_SEC = 15.0;

        public SocketClient GatewayConnection;

        public event Message_Delegate RecMessage;
        public event DownloadStatus_Delegate DownloadStatus;

        public CHLServer()
        {
            NewConnection();
        }

        public bool IsConnected { get { return GatewayConnection.IsConnected; } }

        private void NewConnection()
        {
            GatewayConnection = new SocketClient();
            GatewayConnection.RecMessage += delegate(CHLMSG m) { if (RecMessage != null) RecMessage(m); };
            GatewayConnection.DownloadStatus += delegate(FileStatus s, string t) { if (DownloadStatus != null) DownloadStatus(s, t); };
        }

        /// <summary>
        /// Closes any previous socket, then connects to host:port.
        /// </summary>
        public bool Connect(string host, int port)
        {
            Disconnect();
            NewConnection();
            try { return GatewayConnection.Connect(host, port); }
            catch { return false; }
        }

        /// <summary>
        /// Connects through the relay: 38 bytes, the system name (at most 31 ASCII characters,
        /// NUL-padded) in 0-31 and the port as a little-endian short in 32-33; the relay answers
        /// with at least 32 bytes and then carries the controller's traffic.
        /// </summary>
        public bool ConnectRelay(string user, int port)
        {
            try
            {
                if (!Connect(UtilitiesTCP.GetAddressFromURL(RelayServer).ToString(), RelayPort))
                    return false;
                byte[] request = new byte[38];
                Encoding.ASCII.GetBytes(user, 0, Math.Min(user.Length, 31), request, 0);
                BitConverter.GetBytes((short)port).CopyTo(request, 32);
                if (!GatewayConnection.Send(request))
                    return false;
                byte[] reply = GatewayConnection.WaitReceiveBytes(32, COMMUNICATION_TIMEOUT_SEC);
                return reply != null && reply.Length >= 32;
            }
            catch
            {
                return false;
            }
        }

        public bool Login(string password)
        {
            return Login("TelneLor Service", password);
        }

        /// <summary>
        /// The service login: the same handshake under HLConstants.SERVICE_LOGIN, with the key as
        /// the secret.
        /// </summary>
        public bool Login2(string key)
        {
            return Login(HLConstants.SERVICE_LOGIN, key);
        }

        private bool Login(string loginName, string secret)
        {
            try
            {
                if (!GatewayConnection.Send("CONNECTSERVERHOST\r\n\r\n"))
                    return false;
                Thread.Sleep(250);

                CHLMSG q = new CHLMSG(0, HLConstants.HLM_CHALLENGESTRING_Q);
                q.PutInt(0);
                q.PutInt(0);
                string challenge = "";
                if (GatewayConnection.SendReceive(q.MSG(), HLConstants.HLM_CHALLENGESTRING_A) < 1
                    || !GatewayConnection.Messages[0].GetString(ref challenge))
                    return false;

                byte[] encrypted = new RijndaelHL(secret).EncryptString(challenge);
                CHLMSG login = new CHLMSG(0, HLConstants.HLM_CLIENTLOGIN_Q);
                login.PutInt(495);
                login.PutInt(HLConstants.CONNECTION_TYPE_CONFIG);
                login.PutString(loginName);
                login.PutInt(encrypted.Length);
                login.PutData(encrypted);
                login.PutInt(2);
                // SendReceive returns 0 for the rejection (13) as for no answer.
                return GatewayConnection.SendReceive(login.MSG(), HLConstants.HLM_CLIENTLOGIN_A) > 0;
            }
            catch
            {
                return false;
            }
        }

        public void GatewayLogout()
        {
            Disconnect();
        }

        public void Disconnect()
        {
            if (GatewayConnection == null)
                return;
            GatewayConnection.Disconnect();
            ((SocketConnection)GatewayConnection).Disconnect();
        }

        /// <summary>
        /// From now on each incoming message is raised through RecMessage.
        /// </summary>
        public void StartReceiving()
        {
            GatewayConnection.StartReceiving();
        }
    }
}
