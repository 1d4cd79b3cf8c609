using System;
using System.Text;
using System.Net.Sockets;

namespace HLUtilities
{
    public abstract class CommunicatorServersoft : Communicator
    {
        private const int CONNECTION_TIMEOUT_SEC = 10;     // Timeout for Connect()
        private const double COMMUNICATION_TIMEOUT_SEC = 15.0;  // Timeout for receiving responses

        private string sServersoftIP;
        private short shServersoftPort;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicatorServersoft"/> class.
        /// </summary>
        /// <param name="outputTrace">The output trace.</param>
        /// <param name="outputError">The output error.</param>
        /// <param name="callbackDone">The callback done.</param>
        public CommunicatorServersoft(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone) :
            base(outputTrace, outputError, callbackDone)
        {
        }

        /// <summary>
        /// Done is called only after the finally block, so the callback sees the socket already
        /// disposed; if FinallyProc throws, Done is skipped.
        /// </summary>
        protected override void ThreadProc()
        {
            try
            {
                Connect();

                // Generate request message
                MessageHL msgQ = GenerateRequest();
                MessageHL msgA = CallServersoft(msgQ);
                // Each answer ID is assumed to be its request ID plus one.
                HLM_Message expectedResponse = (HLM_Message)((int)msgQ.MessageID + 1);

                if (msgA != null)
                {
                    if (expectedResponse == msgA.MessageID)
                    {
                        ProcessResponse(msgA);
                    }
                    else if (HLM_Message.HLM_SERVERSOFT_ERROR == msgA.MessageID)
                    {
                        // This cast relies on UnpackResponse returning a Message_ServersoftError
                        // for this ID; any other type gives null here.
                        Message_ServersoftError msgError = msgA as Message_ServersoftError;

                        ProcessError(msgError.ErrorDescription, false);
                    }
                    else
                    {
                        throw new Exception(string.Format("Unexpected response received from server: {0}", msgA.MessageID));
                    }
                }
                else
                {
                    ProcessError("Request timed out.", false);
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported as system errors, so the user sees the generic text and
                // the detail goes only to the error output.
                ProcessError(e.Message, true);
            }
            finally
            {
                FinallyProc();
            }

            Done();
        }

        protected abstract MessageHL GenerateRequest ();
        protected abstract MessageHL UnpackResponse (short shMessageID, byte [] msgSocket);
        protected abstract void ProcessResponse (MessageHL msgA);

        #region CONNECTOR INTERFACE (OVERRRIDEN FUNCTIONS)
        /// <summary>
        /// Connects this instance to the Serversoft server.
        /// </summary>
        protected override void Connect()
        {
            GetServersoftData();

            OutputTrace("Connecting to ELAN server...");
            try
            {
                socket = new SocketConnection(sServersoftIP, shServersoftPort, Encoding.UTF8, 1024, false);
                if (!socket.Connect(CONNECTION_TIMEOUT_SEC))
                {
                    throw new Exception("ELAN server unavailable.");
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Cannot connect to ELAN server. Error: {0}", e.Message));
            }
        }
        #endregion CONNECTOR INTERFACE

        protected virtual void FinallyProc()
        {
            Dispose();
        }

        protected virtual void ProcessError(string sErrorDescription, bool bSystemError)
        {
            // Output the provided error description.
            OutputError(sErrorDescription);

            // Communication related errors are possible (socket or timeout etc.)
            // so protect users from internal error descriptions.
            // Put exact message in the log and user-friendly message here.
            sLastError = !bSystemError ? sErrorDescription : "Communication to ELAN server failed.";

        }

        protected MessageHL CallServersoft(MessageHL msgQ)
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

            // The loop ends on a message, on cancel, or once more than 30 seconds have passed
            // since sending; each wait may add up to 15 seconds, so the total may reach about 45.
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

        private void GetServersoftData()
        {
            ServerDataRetriever dataRetriever = new ServerDataRetriever();

            if (dataRetriever.Valid)
            {
                sServersoftIP = dataRetriever.IP;
                shServersoftPort = dataRetriever.Port;
            }
            else
            {
                // Used when the login-server lookup throws in ServerDataRetriever.
                sServersoftIP = "203.0.113.10";
                shServersoftPort = 500;
            }
        }

        // Get the message from a socket, unpack it and return a required object
        /// <summary>
        /// Unpacks a message received from a Serversoft server.
        /// </summary>
        /// <param name="msgSocket">Received message received from a Serversoft server.</param>
        /// <returns>Message object.</returns>
        public MessageHL MessageFactoryUnpack(short shMessageID, byte[] msgSocket)
        {
            if (msgSocket == null)
            {
                throw new Exception("Invalid message: null");
            }

            // Must be able to unpack the message header
            int nMessageHeaderLength = 8;
            if (msgSocket.Length < nMessageHeaderLength)
            {
                throw new Exception(string.Format("Invalid message. The message length < {0}", nMessageHeaderLength));
            }

            return UnpackResponse(shMessageID, msgSocket);
        }
    }
}
