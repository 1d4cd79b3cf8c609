using System;
using System.IO;
using System.Text;

namespace HLUtilities
{
    public abstract class CommunicatorSystem : Communicator
    {
        private const int CONNECTION_TIMEOUT_SEC = 10;      // Timeout for Connect()
        private const double COMMUNICATION_TIMEOUT_SEC = 15.0;   // Timeout for receiving responses

        private const int CONNECTION_TYPE = 3;  // 3 - ALL CONNECTIONS FROM THIS PROGRAM
        private const short RELAYSERVER_PORT = 7576;   // RELAY SERVER PORT

        protected SystemDef system;
        private string sLoginName = null;                        // TelneLor client login name.
        private string sPassword = null;                            // TelneLor client login password.

        public CommunicatorSystem (SystemDef system, string sLoginName, string sPassword, CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone) 
            : base (outputTrace, outputError, callbackDone)
        {
            this.system = system;
            this.sLoginName = sLoginName;
            this.sPassword = sPassword;
        }

        #region CONNECTOR INTERFACE (OVERRRIDEN FUNCTIONS)
        protected override void Connect()
        {
            // The path that worked last is tried first, and RelayOn is flipped when the fallback
            // succeeds, so the next connection starts with it.
            if (system.RelayOn == false)
            {
                if (!ConnectDirect())
                {
                    // ConnectDirect() has already written a message to Error Output.
                    OutputTrace("Direct connection failed.");
                    if (ConnectRelay())
                    {
                        OutputTrace("Succeeded to connect through Relay Server.");
                        system.RelayOn = true;
                    }
                    else
                    {
                        throw new Exception("Cannot connect.");
                    }
                }
            }
            else
            {
                if (!ConnectRelay())
                {
                    OutputTrace("Relay connection failed.");
                    if (ConnectDirect())
                    {
                        OutputTrace("Succeeded to connect directly.");
                        system.RelayOn = false;

                    }
                    else
                    {
                        throw new Exception("Cannot connect.");
                    }
                }
            }

            // After the relay handshake the socket carries the controller's traffic, so the same
            // keyword and login go over either path.
            if (socket.Connected)
            {
                // Send a keyword to identify the connection request
                socket.Send("CONNECTSERVERHOST\r\n\r\n");

                OutputTrace("Logging in to the system...");
                // Login must come before GetSystemID; both go through CallSystem on the socket
                // opened above.
                DoLogin();

                // Get and check the system's MAC address and name.
                if (GetSystemID())
                {
                    OutputTrace(string.Format("Logged in to system: {0}", system.Name));
                    OutputTrace(string.Format("    MAC:         {0}", system.MAC));
                    OutputTrace(string.Format("    Version:     {0}", system.Version));
                    OutputTrace(string.Format("    Description: {0}", system.Description));
                }
                else
                {
                    throw new Exception(string.Format("System {0} is not accessible at {1}:{2}", system.Name, system.IP, system.Port));
                }
            }
        }
        #endregion CONNECTOR INTERFACE


        /// <summary>
        /// General system message call interface.
        /// </summary>
        /// <param name="msgQ">Request message.</param>
        /// <returns>Response message.</returns>
        public MessageHL CallSystem(MessageHL msgQ)
        {
            MessageHL msgA = null;

            // Send a message
            byte[] msgQBytes = msgQ.PackMessage();

            socket.Send(msgQBytes);

            // Receive a response.
            // Wait until reply arrives and then process it.
            short shSenderID = 0;
            short shMessageID = 0;

            // If cancel is hit, we will return with msgA = null
            DateTime dtStart = DateTime.Now;
            // Same exit rules as the Serversoft loop: a message, cancel, or over 30 seconds since
            // sending.
            while (msgA == null)
            {
                // Thread may be cancelled in the meantime
                lock (lockCancel)
                {
                    if (bCancel)
                    {
                        break;
                    }
                }

                DateTime dtNow = DateTime.Now;
                TimeSpan elapsed = dtNow - dtStart;
                if (elapsed.TotalSeconds > 30.0)
                {
                    break;
                }

                // Wait for the message; normally ~5sec
                byte[] msgSocket = socket.WaitReceiveMessageHLM(out shSenderID, out shMessageID, COMMUNICATION_TIMEOUT_SEC);

                if (msgSocket != null)
                {

                    // Unpack a message from a received bytearray.
                    msgA = MessageFactoryUnpack(shMessageID, msgSocket);
                }
            }

            return msgA;
        }

        private bool ConnectDirect()
        {
            OutputTrace(string.Format("Connecting to System Controller {0} at {1}:{2}...", system.Name, system.IP, system.Port));
            try
            {
                socket = new SocketConnection(system.IP, system.Port, UTF8Encoding.UTF8, 1024, false);
                if (!socket.Connect(CONNECTION_TIMEOUT_SEC))
                {
                    throw new Exception("Cannot connect to system directly.");

                }
                OutputTrace("Connected to system.");

            }
            catch (Exception e)
            {
                OutputError(e.Message);
            }

            // This reports the socket's state rather than the exception, so a socket that
            // connected but then failed to log in still counts.
            return socket.Connected;
        }

        private bool ConnectRelay()
        {
            bool bRetValue;
            string sRelayServerIP = UtilitiesTCP.GetAddressFromURL("relayserver.example").ToString();
            short sRelayPort = RELAYSERVER_PORT;

            try
            {
                OutputTrace("Connecting to Relay Server...");

                socket = new SocketConnection(sRelayServerIP, sRelayPort, UTF8Encoding.UTF8, 1024, false);
                if (!socket.Connect(CONNECTION_TIMEOUT_SEC))
                {
                    throw new Exception("Cannot connect to Relay Server.");
                }
                OutputTrace("Connected to Relay Server.");

                // Prepare message
                byte[] bytesMessage = new byte[38];
                for (int i = 0; i < bytesMessage.Length; ++i)
                {
                    bytesMessage[i] = 0;
                }

                // Copy system name first (max 31 characters)
                int nCount = system.Name.Length > 31 ? 31 : system.Name.Length;
                for (int i = 0; i < nCount; ++i)
                {
                    bytesMessage[i] = (byte)system.Name[i];
                }

                // Copy port number to a message:
                // First, write a port number into a memory stream.
                // Second, copy a port data into a message.
                using (MemoryStream msPortInLittleEndian = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(msPortInLittleEndian))
                    {
                        bw.Write(system.Port);
                    }
                    byte[] bytesPort = msPortInLittleEndian.ToArray();

                    for (int i = 0; i < bytesPort.Length; ++i)
                    {
                        // BinaryWriter writes a short as 2 bytes, so this fills bytes 32 and 33.
                        bytesMessage[32 + i] = bytesPort[i];
                    }
                }

                // Send the message to the Relay Server.
                OutputTrace(string.Format("Requesting Relay Server for connection to system: {0}...", system.Name));
                int nBytesSent = socket.Send(bytesMessage);
                if (nBytesSent != bytesMessage.Length)
                {
                    throw new Exception("Communication to Relay Server failed.");
                }

                // Wait and get a response.
                byte[] msgResponse = socket.WaitReceiveBytes(32, COMMUNICATION_TIMEOUT_SEC);
                if (msgResponse == null || msgResponse.Length < 32)
                {
                    throw new Exception("Relay Server rejected the request or error.");
                }

                bRetValue = true;
            }
            catch (Exception e)
            {
                OutputError(e.Message);
                bRetValue = false;
            }

            return bRetValue;

        }

        // Login a client to the TelneLor home system
        // This is a TelneLor - specific handshake.
        // 1) Generate a challenge string (serverside)
        // 2) Encrypt the challenge string with a password
        // 3) Send the encrypted message back to TelneLor system
        // 4) TelneLor system encrypts the challenge string with stored password
        // and compares its own version of the encrypted string with the one we sent to it.
        // 5) It returns back its own result of comparison.
        private void DoLogin()
        {
            string sChallengeString = GetChallengeString();

            // Rijndael object is never used for decryption; no need to pass IV or Salt.
            RijndaelHL algorYourSide = new RijndaelHL(sPassword);
            // Only the ciphertext is sent; the controller encrypts the same challenge with its
            // stored password and compares the results.
            byte[] bytesEnryptedString = algorYourSide.EncryptString(sChallengeString);

            Message_ClientLogin_Q msgLogin = new Message_ClientLogin_Q(0, CONNECTION_TYPE, sLoginName, bytesEnryptedString);
            MessageHL msgResponse = CallSystem(msgLogin);
            // Server - side login receipt acknowledgement
            if (msgResponse == null)
            {
                throw new Exception("Login request timed out.");
            }
            
            // Rejection is checked before the general ID check, so the user gets a password hint
            // rather than an unexpected-response error.
            if ((msgResponse != null) && (msgResponse.MessageID == HLM_Message.HLM_CLIENTLOGINREJECTED_A))
            {
                throw new Exception("Login request was rejected by the System.\r\nPlease verify the password and try again.");
            }

            if (msgResponse.MessageID != HLM_Message.HLM_CLIENTLOGIN_A)
            {
                throw new Exception(string.Format("Unexpected login response received from the System: {0}", msgResponse.MessageID));
            }
        }

        /// <summary>
        /// Acquires a challenge string
        /// </summary>
        private string GetChallengeString()
        {
            string sChallengeString;

            // A reply of another message type becomes null and is reported as a timeout as well.
            Message_ChallengeString_A msgChallengeStrringA = CallSystem(new Message_ChallengeString_Q(0)) as Message_ChallengeString_A;
            if (msgChallengeStrringA != null)
            {
                sChallengeString = msgChallengeStrringA.ChallengeStr;
            }
            else
            {
                throw new Exception ("System communication timeout.");
            }

            return sChallengeString;
        }

        /// <summary>
        /// Requests a system's MAC address and System name.
        /// </summary>
        /// <returns><c>true</c> if the system data was accepted; otherwise, <c>false</c>.</returns>
        private bool GetSystemID()
        {
            bool bRetValue = false;
            Message_GetSystemID_A msgGetSystemID = CallSystem(new Message_GetSystemID_Q(0)) as Message_GetSystemID_A;

            if (msgGetSystemID == null)
            {
                throw new Exception("System data request timed out.");
            }

            // Compare MAC addresses...
            if (system.MAC == string.Empty || msgGetSystemID.MAC == system.MAC)
            {
                system.MAC = msgGetSystemID.MAC;
                system.Name = msgGetSystemID.SystemName;
                system.Description = msgGetSystemID.Description;
                system.Version = msgGetSystemID.Version;

                bRetValue = true;
            }

            return bRetValue;
        }

        /// <summary>
        /// Unpacks a message received from a TelneLor system.
        /// </summary>
        /// <param name="msgSocket">Received byte array with a message from a TelneLor home control system.</param>
        /// <returns>Message object.</returns>
        private MessageHL MessageFactoryUnpack(short shMessageID, byte[] msgSocket)
        {
            if (msgSocket == null)
            {
                throw new Exception("Invalid message: null");
            }

            // Message must be at least as long as the full header (excluding zero - length)
            int nMessageHeaderLength = 8;
            if (msgSocket.Length < nMessageHeaderLength)
            {
                throw new Exception(string.Format("Invalid message. The message length < {0}", nMessageHeaderLength));
            }

            HLM_Message idSplit = (HLM_Message)shMessageID;

            // Login and ID answers are decoded here before any derived-class unpacking; other IDs
            // go to UnpackResponse.
            switch (idSplit)
            {
                // Specify messages that are processed in this Communicator base class,
                // unless they are overridden in Communicator derived objects.
                case HLM_Message.HLM_ChallengeString_A:
                    return new Message_ChallengeString_A(msgSocket);

                case HLM_Message.HLM_CLIENTLOGIN_A:
                    return new Message_ClientLogin_A(msgSocket);

                case HLM_Message.HLM_CLIENTLOGINREJECTED_A:
                    return new Message_ClientLoginRejected_A(msgSocket);

                case HLM_Message.HLM_GETSYSTEMID_ANSWER:
                    return new Message_GetSystemID_A(msgSocket);


                default:
                    // All other messages will be processed at lower levels.
                    return UnpackResponse(shMessageID, msgSocket);
            }
        }

        protected abstract MessageHL UnpackResponse(short shMessageID, byte[] msgSocket);
    }
}
