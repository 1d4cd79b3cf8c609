/*
 * Runs one blocking TCP client over a Socket that is created in Connect and closed in Disconnect.
 * Each read goes through WaitReceiveBytes, which polls Available and reads only once the whole
 * requested count is buffered. WaitReceiveMessageHLM uses it twice, first for the 8-byte header
 * and then for the body length the header gives. Send, Receive, Available and Connected share
 * lockSocket, so a send from one thread and a wait on another do not use the socket at the same
 * moment. Cancel, called from any thread, ends the current wait through the bCancel flag.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HLUtilities
{
    /// <summary>
    /// TCP client of the Communicators: connect with a timeout, send bytes or text, and wait for a
    /// number of bytes or for one whole HL message (8-byte header and body).
    /// </summary>
    public class SocketConnection
    {
        protected Socket clientSocket;// Socket for the client
        /// <summary>
        /// In server mode Connected also reports a peer that has closed its end as disconnected.
        /// </summary>
        protected bool bServer;
        /// <summary>
        /// Set by Cancel and polled by WaitReceiveBytes, which clears it when each wait starts, so
        /// a Cancel issued before a wait begins has no effect.
        /// </summary>
        protected bool bCancel;
        /// <summary>
        /// Every Receive goes into this buffer, so one wait can read at most its length.
        /// </summary>
        protected byte[] receiveBuffer = new byte[4093];
        protected object lockCancel = new object();
        protected object lockSocket = new object();

        private string sIP;
        private short shPort;
        private Encoding encoding;

        protected SocketConnection() { }

        public SocketConnection(string ip, short port, Encoding encoding, int bufferSize, bool bServer)
        {
            this.sIP = ip;
            this.shPort = port;
            this.encoding = encoding;
            this.bServer = bServer;
            // The buffer is never smaller than 4093 bytes, whatever size is asked for.
            this.receiveBuffer = new byte[Math.Max(bufferSize, 4093)];
        }

        /// <summary>
        /// Connects to the host; false when it does not answer within the timeout.
        /// </summary>
        public bool Connect(int timeoutSec)
        {
            IPAddress address;
            // A literal IP is used as given; otherwise the first address the DNS lookup returns is
            // used.
            if (!IPAddress.TryParse(sIP, out address))
                address = Dns.GetHostAddresses(sIP)[0];
            clientSocket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // The cast lets a negative short reach high ports: -1 becomes 65535.
            IAsyncResult result = clientSocket.BeginConnect(new IPEndPoint(address, (ushort)shPort), null, null);
            // If the connect is not finished in time, the socket is closed and false is returned;
            // EndConnect throws when the connection itself failed.
            if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutSec)))
            {
                clientSocket.Close();
                return false;
            }
            clientSocket.EndConnect(result);
            return clientSocket.Connected;
        }

        public int Send(byte[] data)
        {
            // Holding lockSocket keeps this send from overlapping a Receive or an Available check
            // made on another thread.
            lock (this.lockSocket)
            {
                return clientSocket.Send(data);
            }
        }

        public int Send(string text)
        {
            return Send(encoding.GetBytes(text));
        }

        /// <summary>
        /// Waits for one HL message and returns it whole, header included; null when cancelled.
        /// </summary>
        public byte[] WaitReceiveMessageHLM(out short shSenderID, out short shMessageID, double dInactivityTimeoutSec)
        {
            shSenderID = 0;
            shMessageID = 0;
            byte[] header = WaitReceiveBytes(8, dInactivityTimeoutSec);
            if (header == null)
                return null;
            shSenderID = BitConverter.ToInt16(header, 0);
            shMessageID = BitConverter.ToInt16(header, 2);
            int nBody = BitConverter.ToInt32(header, 4);
            // A larger body replaces the buffer, so the body read does not throw the too-small
            // error: a header giving 10000 bytes makes a 10000-byte buffer.
            if (nBody > this.receiveBuffer.Length)
                this.receiveBuffer = new byte[nBody];
            // A zero-length body skips the second wait.
            byte[] body = nBody > 0 ? WaitReceiveBytes(nBody, dInactivityTimeoutSec) : new byte[0];
            if (body == null)
                return null;
            byte[] message = new byte[8 + nBody];
            Array.Copy(header, message, 8);
            Array.Copy(body, 0, message, 8, nBody);
            return message;
        }

        /// <summary>
        /// Ends a wait in progress; it returns null.
        /// </summary>
        public void Cancel()
        {
            lock (this.lockCancel)
            {
                this.bCancel = true;
            }
        }

        public void Disconnect()
        {
            if (clientSocket != null)
            {
                try
                {
                    // Shutdown runs only on a connected socket and its SocketException is ignored;
                    // Close runs in every case.
                    if (clientSocket.Connected)
                        clientSocket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException) { }
                clientSocket.Close();
            }
        }

        /// <summary>
        /// Blocks the thread until the requested number of bytes is available, the wait is
        /// cancelled or the inactivity timeout expires.
        /// </summary>
        /// <param name="iCountBytesToRead">Number of bytes to read.</param>
        /// <param name="dInactivityTimeoutSec">Timeout in seconds; zero or less waits without limit.</param>
        /// <returns>The bytes read, or null if the wait was cancelled.</returns>
        public byte[] WaitReceiveBytes(int iCountBytesToRead, double dInactivityTimeoutSec) {

            // A count larger than receiveBuffer throws before the socket is touched.
            if (iCountBytesToRead > this.receiveBuffer.Length)
                throw new Exception(
                    string.Format("Allocated socket receiveBuffer ({0} bytes) is too small to accommodate {1}-byte message",
                    this.receiveBuffer.Length, iCountBytesToRead));

            bool fBlocking = this.clientSocket.Blocking;
            // The previous blocking mode is put back on success, on cancel and on both errors
            // thrown below.
            this.clientSocket.Blocking = false;

            byte[] result = null;
            // The timeout counts from this moment, and bytes that arrive do not restart it.
            DateTime dtStart = DateTime.Now;

            lock (this.lockCancel) {
                this.bCancel = false;
            }

            while (true) {
                int iBytesAvailable = this.Available;
                // Nothing is read until the whole count is available, then it is read in one
                // Receive: a wait for 8 bytes with 5 buffered keeps polling.
                if (iBytesAvailable >= iCountBytesToRead) {
                    int iBytesRead;
                    lock (this.lockSocket) {
                        iBytesRead = this.clientSocket.Receive(this.receiveBuffer, iCountBytesToRead,
                            SocketFlags.None);
                    }
                    if (iBytesRead < iCountBytesToRead) {
                        this.clientSocket.Blocking = fBlocking;
                        throw new Exception(
                            string.Format("Receiving error. Available {0} bytes, read {1} bytes.",
                            iBytesAvailable, iBytesRead));
                    }

                    result = new byte[iCountBytesToRead];
                    for (int i = 0; i < iCountBytesToRead; i++)
                        result[i] = receiveBuffer[i];
                    break; // Success
                }

                bool fCancel;
                lock (this.lockCancel) {
                    fCancel = this.bCancel;
                }

                if (fCancel)
                    break;


                if (dInactivityTimeoutSec > 0.0) {
                    DateTime dtCurrent = DateTime.Now;
                    TimeSpan ts = dtCurrent - dtStart;
                    if (ts.TotalSeconds > dInactivityTimeoutSec) {
                        this.clientSocket.Blocking = fBlocking;
                        throw new Exception(
                            string.Format("Receiving  error: timeout ({0} sec) expired.", dInactivityTimeoutSec));
                    }
                }

                // Polls about once a millisecond.
                Thread.Sleep(1);
            }

            this.clientSocket.Blocking = fBlocking;
            return result;
        }

        public int Available {
            get {
                int iResult = 0;
                lock (this.lockSocket) {
                    // A socket that is not connected reports 0, so a wait on a closed connection
                    // loops until it is cancelled or times out.
                    if (this.Connected)
                        iResult = this.clientSocket.Available;
                }
                return iResult;
            }
        }

        public bool Connected {
            get {
                bool fResult;
                lock (this.lockSocket) {
                    fResult = this.clientSocket != null ? this.clientSocket.Connected : false;
                    // A socket that polls readable while no bytes are available has had its peer
                    // close the connection.
                    if (fResult && this.bServer && this.clientSocket.Available == 0 && this.clientSocket.Poll(0, SelectMode.SelectRead)) {
                        fResult = false;
                    }
                }
                return fResult;
            }
        }

    }
}
