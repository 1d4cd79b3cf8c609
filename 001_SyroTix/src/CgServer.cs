using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using System.Threading;

namespace SyroTix
{
    // States indicating where we are in the login.
    public enum LoginStates
    {
        Idle,
        Connecting,
        SwitchingToServerHost,
        LoggingIn,
        Connected,
        Disconnecting
    }

    /// <summary>
    /// Drives a gateway login over gSocketClient: connect, send the server-host switch, answer the
    /// challenge, then treat the next received data as login success.
    /// </summary>
    public class CgServer
	{
        public ConnectionStates ConnectionState;
        /// <summary>
        /// Listeners that get every received buffer after the login handler has seen it; AddSink
        /// keeps each delegate in here at most once.
        /// </summary>
        List<SocketDataRec_Delegate> Sinks = new List<SocketDataRec_Delegate>();

        private LoginStates LoginState = LoginStates.Idle;

        public event ConnectionStatus_Delegate ConnectionStatus_Event;

        public gSocketClient GatewayConnection = new gSocketClient();

		public CgServer()
		{
            // Capture all of the callbacks we're interested in.
            GatewayConnection.SocketStatus_Event += new SocketMessage_Delegate(SocketMessage_Hanlder);
            GatewayConnection.SocketDataRec_Event += new SocketDataRec_Delegate(SocketDataRec_Hanlder);
		}

        #region Callback Mgmt

        /// <summary>
        /// Stores the new state before reporting, so the public overload always reports the current
        /// state.
        /// </summary>
        private void ReportStatusRequest(ConnectionStates status)
        {
            ConnectionState = status;
            ReportStatusRequest();
        }

        public void ReportStatusRequest()
        {
            // States other than the four below raise no event.
            if (ConnectionStatus_Event != null)
            {
                switch (ConnectionState)
                {
                    case ConnectionStates.Connected:
                        ConnectionStatus_Event("Connected");
                        break;

                    case ConnectionStates.Disconnected:
                        ConnectionStatus_Event("Disconnected");
                        break;

                    case ConnectionStates.LoggedIn:
                        ConnectionStatus_Event("Logged In");
                        break;

                    case ConnectionStates.Pending:
                        ConnectionStatus_Event("Pending");
                        break;
                }
            }
        }

        // This handles all of the messages coming from the gSocket class.
        // Socket status changes and data rec
        private void SocketMessage_Hanlder(ConnectionStates status)
        {
            switch (status)
            {
                // Both a fresh connection and incoming data report Pending until the login has
                // finished. Login_Handler() acts only in Connecting, so repeated calls after the
                // first step return at once.
                case ConnectionStates.Connected:
                case ConnectionStates.RecData:
                    if (LoginState != LoginStates.Connected)
                        ReportStatusRequest(ConnectionStates.Pending);
                    if (LoginState != LoginStates.Idle && LoginState != LoginStates.Connected )
                        Login_Handler();
                    break;

                // The connect failed.
                case ConnectionStates.Disconnected:
                    ReportStatusRequest(ConnectionStates.Disconnected);
                    LoginState = LoginStates.Idle;
                    break;
            }
        }

        // This is where gSocketClient reports recieved data. We need
        // to handle this as well as pass it up to our other sinks (listeners)
        private void SocketDataRec_Hanlder(byte[] bytes, int recv)
        {
            // The login step runs before the sinks, so the state may already have moved on when
            // listeners see the same buffer.
            if (LoginState == LoginStates.SwitchingToServerHost || LoginState == LoginStates.LoggingIn)
                Login_Handler(bytes, recv);

            foreach (SocketDataRec_Delegate i in Sinks)
                i(bytes, recv);
        }

        #endregion

        #region Login Handling

        /// <summary>
        /// The password goes to the socket client here and is read back from
        /// GatewayConnection.Password when the challenge arrives.
        /// </summary>
        public void GatewayLogin(string sIPAddress, string sPassword, int iPort)
        {
            if (GatewayConnection.ConnectClient(sIPAddress, iPort, sPassword) == false)
            {
                ReportStatusRequest(ConnectionStates.Disconnected);
                LoginState = LoginStates.Idle;
            }
            else
            {
               // Connecting arms Login_Handler(); the magic string is sent only once the socket
               // reports Connected or RecData.
               LoginState = LoginStates.Connecting;
               ReportStatusRequest(ConnectionStates.Pending); }
        }

        public void GatewayLogout()
        {
            // Idle first, so socket events raised while disconnecting do not restart the login.
            LoginState = LoginStates.Idle;
            GatewayConnection.DisconnectClient();
			ReportStatusRequest(ConnectionStates.Disconnected);
        }

        private void Login_Handler()
        {
            if (LoginState != LoginStates.Connecting)
                return;

            // The state is moved before sending, so a second socket event during the Sleep below
            // returns early instead of sending the switch twice.
            LoginState = LoginStates.SwitchingToServerHost;

            // We are connecting to a device. Since we don't know 
            // what we're really connecting to, we need to send a special 
            // magic command for just this moment.
            string connectServerHost = "CONNECTSERVERHOST\r\n\r\n";

            if (GatewayConnection.Send(connectServerHost) == false)
            {
                GatewayLogout();
                return;
            }

            // Give the gateway a second to process what we sent and to gather himself
            System.Threading.Thread.Sleep(250);

            // Message 14 with two zero ints. The reply is expected to be message 15 carrying the
            // challenge.
            CHLMSG l = new CHLMSG(0, HLConstants.HLM_CHALLENGESTRING_Q);

            l.PutInt(0);
            l.PutInt(0);

            if (GatewayConnection.Send(l.MSG()) == false)
                GatewayLogout();
        }

        /// <summary>
        /// Handles the received buffers while a login is in progress; any other state ignores them.
        /// </summary>
        private void Login_Handler(byte[] bytes, int recv)
        {
            switch (LoginState)
            {
                // We're back after sending "CONNECTSERVERHOST". Now we need to
                // get the challenge from the serve and encrypt it with the Password
                case LoginStates.SwitchingToServerHost:
                    {
                        CHLMSG r = new CHLMSG();

                        // The header is read from the start of the buffer and the body from offset
                        // 8 up to recv.
                        r.SetHeader(bytes);
                        r.MSG(bytes, 8, recv);

                        // Any other message ID leaves the state at SwitchingToServerHost, so the
                        // next buffer is examined again.
                        if (r.MessageID == HLConstants.HLM_CHALLENGESTRING_A)
                        {
                            string SrvChallenge = "";

                            // Get the challenge string from the message
                            if (r.GetString(ref SrvChallenge))
                            {
                                RijndaelHL hl = new RijndaelHL(GatewayConnection.Password);

                                byte[] result = hl.EncryptString(SrvChallenge);

                                // The state is set before sending, so the gateway's answer is
                                // handled by the LoggingIn case.
                                LoginState = LoginStates.LoggingIn;

                                CHLMSG s = new CHLMSG(0, HLConstants.HLM_CLIENTLOGIN_Q);

                                s.PutInt(495);
                                s.PutInt(HLConstants.CONNECTION_TYPE_CONFIG);
                                s.PutString("TelneLor Service");
                                // 16 is written just before the data; it precedes the encrypted
                                // challenge bytes.
                                s.PutInt(16);
                                s.PutData(result);
                                s.PutInt(2);

                                // The result of this send is not checked; on failure the state
                                // stays LoggingIn.
                                GatewayConnection.Send(s.MSG());
                            }
                        }
                        break;
                    }

                case LoginStates.LoggingIn:
                    {
                        // Any data received in LoggingIn counts as a successful login; its content
                        // is not checked.
                        ReportStatusRequest(ConnectionStates.Connected);
                        LoginState = LoginStates.Connected;
                        break;
                    }
            }
        }

        #endregion

        #region Sinks

        public void AddSink(SocketDataRec_Delegate sink)
        {
            foreach (SocketDataRec_Delegate i in Sinks)
            {
                if (i == sink)
                {
                    return;
                }
            }

            Sinks.Add(sink);
        }

        public void RemoveSink(SocketDataRec_Delegate sink)
        {
            // Loops until Remove fails, so every copy of the delegate is removed.
            while (Sinks.Remove(sink))
                ;
        }

         #endregion

        #region DLL Overloads

        [DllImport("TelneLor_C.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr Encrypter([MarshalAs(UnmanagedType.LPStr)] string pcPassword, [MarshalAs(UnmanagedType.LPStr)] string pcChallenge);

        [DllImport("TelneLor_C.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
             CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr EncrypterValue(int index);

        #endregion
    }
}
