/*
 * Provides a TCP client that exchanges messages framed by an 8-byte header with a server in three
 * modes, plus a parser for a fixed-layout ping reply. Connect resolves the endpoint, opens the
 * socket and blocks on autoConnectEvent until OnConnect reports the result. SendReceive and
 * ReceiveFile send one request and then block on autoSendReceiveEvents, which the Completed
 * handlers signal after asynchronous sends and receives; TerminateRequest, set by StopTransfer or
 * Disconnect, ends those loops. StartReceiving instead runs a BeginReceive chain that queues bytes
 * in RecBuffer and raises RecMessage for each complete message. HLT_PING51A decodes a byte buffer
 * into gateway identity fields.
 */
#pragma warning disable 1591

namespace SyroTix
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Uses the clientSocket inherited from HLUtilities.SocketConnection; each Connect call
    /// replaces it with a new socket.
    /// </summary>
    public class SocketClient : HLUtilities.SocketConnection, IDisposable {
        #region fields
        /// <summary>
        /// Indexes into autoSendReceiveEvents; the handlers that signal, OnReceiveWithResponse and
        /// OnSendWithResponse2, set index SendOperation, so the waits in SendReceive and
        /// ReceiveFile return on that event.
        /// </summary>
        private const int ReceiveOperation = 1, SendOperation = 0;

        /// <summary>
        /// Released by OnConnect or by Disconnect; Connect waits on it with no timeout.
        /// </summary>
        private AutoResetEvent autoConnectEvent = new AutoResetEvent(false);// syncronize the connection attempts

        AutoResetEvent[]
           autoSendReceiveEvents = new AutoResetEvent[]
        {
            new AutoResetEvent(false),
            new AutoResetEvent(false)
        };

        /// <summary>
        /// Checked after each wait in SendReceive and ReceiveFile; both set it to false on entry,
        /// and StopTransfer or Disconnect set it to abandon the transfer.
        /// </summary>
        private bool _TerminateRequest;
        /// <summary>
        /// Set only by OnConnect; Send, SendReceive and ReceiveFile do nothing unless it is true,
        /// and Disconnect leaves it unchanged.
        /// </summary>
        private bool connected = false;
        private IPEndPoint hostEndPoint;// IPEndPoint for the host.
        /// <summary>
        /// Args of the last completed receive in SendReceive; it is the same object SendReceive
        /// created for the send, reused for follow-up receives.
        /// </summary>
        private SocketAsyncEventArgs ee;

        /// <summary>
        /// Number of bytes each BeginReceive may write into recData, so it must not exceed
        /// recData's length of 4096.
        /// </summary>
        private int size = 4096;
        byte[] recData = new byte[4096];

        /// <summary>
        /// Message being assembled by ProcessRecBuffer; it survives between calls so a body that
        /// arrives in later reads completes the same message.
        /// </summary>
        private CHLMSG ReceivedMessage;

        /// <summary>
        /// Filled by SendReceive with the matching reply; cleared at the start of each SendReceive
        /// call and by FlushMessages.
        /// </summary>
        public List<CHLMSG> Messages = new List<CHLMSG>();
        private int m_iLookingFor = -1;

        #endregion

        #region properties

        /// <summary>
        /// Static, so the lock guarding RecBuffer is shared by every SocketClient instance in the
        /// process.
        /// </summary>
        private static readonly object _object = new object();

        /// <summary>
        /// Bytes received by the StartReceiving chain but not yet consumed into a complete message.
        /// </summary>
        readonly Queue<byte> RecBuffer = new Queue<byte>();

        /// <summary>
        /// True while ProcessRecBuffer waits for the next 8-byte header, false while it waits for
        /// that message's body.
        /// </summary>
        private bool ProcessingHeader = true;

        public bool TerminateRequest {
            get { return this._TerminateRequest; }
            set { this._TerminateRequest = value; }
        }

        public event DownloadStatus_Delegate DownloadStatus;

        /// <summary>
        /// Raised from the receive callback thread by ProcessRecBuffer for each complete message;
        /// OnReceiveData only queues bytes while a handler is attached.
        /// </summary>
        public event Message_Delegate RecMessage;

        /// <summary>
        /// Gets whether the socket is connected.
        /// </summary>
        public bool IsConnected {
            get { return clientSocket != null && clientSocket.Connected; }
        }

        #endregion

        #region methods

        public SocketClient() { }

        /// <summary>
        /// Resolves the host by DNS and creates an unconnected TCP socket for its last address;
        /// connected stays false until Connect runs, which builds a new socket anyway.
        /// </summary>
        public SocketClient(string hostName, int port) {
            // Get host related information.
            IPHostEntry host = Dns.GetHostEntry(hostName);
            // Use the last address of the host
            IPAddress[] addressList = host.AddressList;
            hostEndPoint = new IPEndPoint(addressList[addressList.Length - 1], port);
            // Instanties the Socket
            clientSocket = new Socket(hostEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        }

        /// <summary>
        /// Blocks until the asynchronous connect completes and returns whether it succeeded; a
        /// literal IP address skips DNS, otherwise the last resolved address is used.
        /// </summary>
        public bool Connect(string hostName, int port) {
            // An IP address is used as given (no reverse lookup); a host name uses its last address
            IPAddress ip;
            IPAddress[] addressList = IPAddress.TryParse(hostName, out ip) ? new[] { ip } : Dns.GetHostEntry(hostName).AddressList;
            hostEndPoint = new IPEndPoint(addressList[addressList.Length - 1], port);
            // Instanties the Socket
            clientSocket = new Socket(hostEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // Applies only to synchronous receives such as Receive, which then fail after 10 ms
            // without data.
            clientSocket.ReceiveTimeout = 10;

            SocketAsyncEventArgs completeArgs = new SocketAsyncEventArgs();
            // UserToken carries the socket so handlers can reach it from the event args alone.
            completeArgs.UserToken = clientSocket;
            completeArgs.RemoteEndPoint = hostEndPoint;
            completeArgs.Completed += OnConnect;

            // Async connect call
            autoConnectEvent.Reset();
            if (!clientSocket.ConnectAsync(completeArgs))
                OnConnect(clientSocket, completeArgs);// completed at once: Completed is not raised
            // Has no timeout; it returns when OnConnect reports the result or Disconnect signals
            // the event.
            autoConnectEvent.WaitOne();// wait for response for connection
            Thread.Sleep(100);

            // After success the block below polls readability, then writability, with one-second
            // Select calls; Select removes sockets that are not ready from the list, so it is
            // refilled before the second poll, and none of these results change the return value.
            SocketError errorCode = completeArgs.SocketError;
            int n = 5;
            if (errorCode == SocketError.Success) {
                ArrayList readSocket = new ArrayList();
                readSocket.Add(clientSocket);
                Socket.Select(readSocket, null, null, 1000);
                if (readSocket.Count > 0 && n > 0) {
                    Thread.Sleep(100);
                    Socket.Select(readSocket, null, null, 1000);
                    n--;
                }

                readSocket.Add(clientSocket);
                Socket.Select(null, readSocket, null, 1000);
                if (readSocket.Count > 0 && n > 0) {
                    Thread.Sleep(100);
                    Socket.Select(readSocket, null, null, 1000);
                    n--;
                }
            }

            return errorCode == SocketError.Success;
        }

        /// <summary>
        /// The finalizer runs Disconnect, which only acts while the socket is still connected.
        /// </summary>
        ~SocketClient() {
            Disconnect();
        }

        /// <summary>
        /// Sets TerminateRequest so a pending SendReceive or ReceiveFile loop stops at its next
        /// check, and releases a thread waiting in Connect; Disconnect(true) keeps the socket
        /// reusable and its failure is ignored.
        /// </summary>
        public void Disconnect() {
            if (clientSocket != null && clientSocket.Connected) {
                TerminateRequest = true;
                autoConnectEvent.Set();
                if (clientSocket.Connected)
                    try {
                        clientSocket.Disconnect(true);
                    } catch { }
            }
        }

        /// <summary>
        /// Completion handler for Connect; it runs on a pool thread, or directly from Connect when
        /// the connect finished synchronously.
        /// </summary>
        private void OnConnect(object sender, SocketAsyncEventArgs e) {
            // Signals the end of connection.
            connected = (e.SocketError == SocketError.Success);
            // Sets the state of the event to signaled, which allows one or more threads waiting on the event to proceed.
            autoConnectEvent.Set();
        }

        /// <summary>
        /// Parses RecBuffer into framed messages: each takes an 8-byte header, after which the code
        /// waits until ReceivedMessage.NBytes further bytes are queued. For example, with 12 bytes
        /// queued and NBytes of 10, the header is consumed, the remaining 4 are too few, and the
        /// loop stops with ProcessingHeader false; once 6 more bytes arrive the next call delivers
        /// the 10-byte body and raises RecMessage.
        /// </summary>
        void ProcessRecBuffer() {
            // Takes the same lock as OnReceiveData, so bytes are not enqueued while being
            // dequeued; the lock is reentrant if already held.
            lock(_object) { 
            while (this.RecBuffer.Count > 0) {
                if (this.ProcessingHeader && RecBuffer.Count > 7) {
                    this.ReceivedMessage = new CHLMSG();
                    //read the header, 8 bytes of stuff
                    byte[] tmpbuff = new byte[8];
                    for (int i = 0; i < 8; i++)//all messages are 8 bytes or longer
                        tmpbuff[i] = RecBuffer.Dequeue();
                    ReceivedMessage.SetHeader(tmpbuff);
                    this.ProcessingHeader = false;
                } else if (this.ProcessingHeader && RecBuffer.Count < 8) {
                    break; // can't do anything if we didn't read the header yet
                }

                // Also reached right after the header is parsed, so a message whose body is
                // already queued is delivered in the same pass.
                if (!this.ProcessingHeader && RecBuffer.Count >= this.ReceivedMessage.NBytes) {
                    //if you get here, the data of the message has arrived
                    byte[] tmpbuff = new byte[this.ReceivedMessage.NBytes];
                    for (int i = 0; i < this.ReceivedMessage.NBytes; i++)
                        tmpbuff[i] = this.RecBuffer.Dequeue();
                    this.ReceivedMessage.MSG(tmpbuff, 0, this.ReceivedMessage.NBytes);
                    // ReceivedMessage is replaced by a new instance at the next header, so a
                    // handler may keep this reference.
                    this.RecMessage(this.ReceivedMessage);
                    this.ProcessingHeader = true;
                } else {
                    break;
                }
            }
            }
        }

        /// <summary>
        /// Callback of the chain started by StartReceiving: it copies the received bytes into
        /// RecBuffer, posts the next receive into the same recData buffer, then parses the queue.
        /// Any exception, such as from EndReceive after the socket closes, is swallowed and no
        /// further receive is posted, which ends the chain.
        /// </summary>
        private void OnReceiveData(IAsyncResult iar) {

            try {
                lock (_object) {
                    Socket remote = (Socket)iar.AsyncState;
                    int recv = remote.EndReceive(iar);
                    // With no RecMessage handler the bytes are dropped rather than queued.
                    if (recv > 0 && this.RecMessage != null)//if we got something and someone is listening
                    {
                        for (int i = 0; i < recv; i++)
                            this.RecBuffer.Enqueue(this.recData[i]);
                    }
                    this.clientSocket.BeginReceive(this.recData, 0, this.size, SocketFlags.None
                        , new AsyncCallback(OnReceiveData), this.clientSocket);
                }
                ProcessRecBuffer();
            }
            catch
            {}

        }

        /// <summary>
        /// Completion handler for receives: records the args for reuse by SendReceive and wakes the
        /// thread waiting on autoSendReceiveEvents.
        /// </summary>
        private void OnReceiveWithResponse(object sender, SocketAsyncEventArgs e) {
            
            this.ee = e;
            autoSendReceiveEvents[SendOperation].Set();
        }

        /// <summary>
        /// Completion handler for the SendReceive send. After a successful send it swaps the args'
        /// buffer for a fresh 4097-byte one and starts a receive with the same args, so
        /// completeArgs2.Buffer in SendReceive holds the reply. The added OnReceiveWithResponse
        /// then signals when that receive completes; this handler runs for it too but does nothing,
        /// since LastOperation is then Receive.
        /// </summary>
        private void OnSendWithResponse(object sender, SocketAsyncEventArgs e) {
            if (e.SocketError == SocketError.Success) {
                if (e.LastOperation == SocketAsyncOperation.Send) {
                    Socket s = e.UserToken as Socket;
                    byte[] receiveBuffer = new byte[4097];
                    e.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);

                    e.Completed += OnReceiveWithResponse;
                    s.ReceiveAsync(e);
                }
            } else { // avoid hangup
                Socket s = e.UserToken as Socket;
                s.ReceiveAsync(e);
            }
        }

        /// <summary>
        /// Completion handler for the ReceiveFile request send: records the args and signals
        /// without starting a receive, since ReceiveFile posts its own receives.
        /// </summary>
        private void OnSendWithResponse2(object sender, SocketAsyncEventArgs e) {

            this.ee = e;
            autoSendReceiveEvents[SendOperation].Set();
        }

        /// <summary>
        /// Shuts down and closes the socket held in the args' UserToken if it is connected, then
        /// throws a SocketException carrying the operation's error code.
        /// </summary>
        private void ProcessError(SocketAsyncEventArgs e) {
            Socket s = e.UserToken as Socket;
            if (s.Connected) {
                try {
                    s.Shutdown(SocketShutdown.Both);
                } catch (Exception) {
                    // Throws if client process has already closed
                } finally {
                    if (s.Connected) {
                        s.Close();
                    }
                }
            }
            // Throw the SocketException
            throw new SocketException((Int32)e.SocketError);
        }

        /// <summary>
        /// Returns the first reply of any message ID, since -1 matches everything.
        /// </summary>
        public int SendReceive(byte[] sendBuffer) {
            return this.SendReceive(sendBuffer, -1);
        }

        /// <summary>
        /// Sends sendBuffer and blocks until a reply whose MessageID equals iLookingFor arrives,
        /// adds it to Messages and returns the byte count of the last receive. Returns 0 when not
        /// connected, when the first wait times out after 15 s, on TerminateRequest, on a zero-byte
        /// receive, or when the reply is HLM_SERVERSOFT_ERROR or HLM_CLIENTLOGINREJECTED_A.
        /// </summary>
        public int SendReceive(byte[] sendBuffer, int iLookingFor) {
            //get ready for the answer
            this.TerminateRequest = false;
            this.Messages.Clear();
            this.m_iLookingFor = iLookingFor;

            if (this.connected) {

                SocketAsyncEventArgs completeArgs2 = new SocketAsyncEventArgs();
                completeArgs2.SetBuffer(sendBuffer, 0, sendBuffer.Length);
                completeArgs2.UserToken = this.clientSocket;
                completeArgs2.RemoteEndPoint = this.hostEndPoint;
                completeArgs2.Completed += new EventHandler<SocketAsyncEventArgs>(OnSendWithResponse);

                //send the message
                autoSendReceiveEvents[SendOperation].Reset();
                this.clientSocket.SendAsync(completeArgs2);
                // The send handler chains into a receive, so this wait covers both the send and
                // the first reply read; WaitAny returns WaitTimeout when 15000 ms pass
                // unsignalled.
                if (WaitHandle.WaitAny(autoSendReceiveEvents, 15000) == WaitHandle.WaitTimeout || this.TerminateRequest) {
                    return 0;
                }

                bool expect = true;
                CHLMSG mainMessage = new CHLMSG();
                while (expect) {
                    // The header is read from the start of the receive buffer and the body from
                    // offset 8; completeArgs2 and ee are the same object here, so Buffer and
                    // BytesTransferred reflect each new receive.
                    mainMessage.SetHeader(completeArgs2.Buffer);
                    mainMessage.MSG(completeArgs2.Buffer, 8, completeArgs2.BytesTransferred);
                    int nB = completeArgs2.BytesTransferred;

                    // Keeps reading while the accumulated byte count is below the message's
                    // NBytes, appending each chunk with MSG2; a zero-byte read or termination
                    // stops it.
                    while (nB < mainMessage.NBytes &&
                        (completeArgs2.BytesTransferred > 0 && !this.TerminateRequest)) {
                        autoSendReceiveEvents[SendOperation].Reset();

                        Socket socket = ee.UserToken as Socket;
                        socket.ReceiveAsync(ee);
                        WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                        mainMessage.MSG2(completeArgs2.Buffer, 0, completeArgs2.BytesTransferred);
                        nB += completeArgs2.BytesTransferred;					
                    }


                    if (completeArgs2.BytesTransferred == 0 || this.TerminateRequest
                        || mainMessage.MessageID == HLConstants.HLM_SERVERSOFT_ERROR
                        || mainMessage.MessageID == HLConstants.HLM_CLIENTLOGINREJECTED_A) {
                        expect = false;
                        return 0;
                    }
                    // An iLookingFor of -1 accepts any message.
                    if (mainMessage.MessageID == iLookingFor || iLookingFor == -1) {
                        this.Messages.Add(mainMessage);
                        return completeArgs2.BytesTransferred;
                    }

                    if (this.TerminateRequest) {
                        return 0;
                    }
                    //if we got something that we were not looking for, wait for the next message
                    Socket nextSocket = ee.UserToken as Socket;
                    nextSocket.ReceiveAsync(ee);
                    WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                }
            }

            return 0;

        }
        #region file transfer

        /// <summary>
        /// Sends a request, then reads header-framed messages until a file transfer completes,
        /// writing the data to filename. Returns 5 when the written data reaches the announced
        /// total; otherwise closes and deletes the file and returns 0. Only when iLookingFor is
        /// 8301 are messages of type 8301 treated as file chunks; all others are read into buf2 and
        /// dropped.
        /// </summary>
        public int ReceiveFile(byte[] sendBuffer, int iLookingFor, string filename) {
            //get ready for the answer
            this.TerminateRequest = false;
            bool expect = true;

            bool fFirst = true;
            int iTotalCount = 0;

            int iTotalBytes = 0;

            int iByteCount = 0;

            // Largest body accepted; a longer declared length throws and lands in the catch below,
            // which deletes the file.
            const int NMAXIMUM = 8097;  // message buffer
            byte[] buf1 = new byte[NMAXIMUM];
            byte[] buf2 = new byte[NMAXIMUM];

            // Created before the connection check, so the not-connected path still creates and
            // then deletes the file.
            BinaryWriter bw = new BinaryWriter(new FileStream(filename, FileMode.Create));
            autoSendReceiveEvents[ReceiveOperation].Reset();
            this.m_iLookingFor = iLookingFor;

            if (this.connected) {

                // Three args objects: completeArgs2 sends the request, completeArgs1 reads headers
                // into buf1, and completeArgs3 reads bodies into buf2; all their handlers signal
                // the SendOperation event.
                SocketAsyncEventArgs completeArgs2 = new SocketAsyncEventArgs();
                completeArgs2.SetBuffer(sendBuffer, 0, sendBuffer.Length);
                completeArgs2.UserToken = this.clientSocket;
                completeArgs2.RemoteEndPoint = this.hostEndPoint;
                completeArgs2.Completed += new EventHandler<SocketAsyncEventArgs>(OnSendWithResponse2);

                SocketAsyncEventArgs completeArgs1 = new SocketAsyncEventArgs();
                completeArgs1.SetBuffer(buf1, 0, 8);
                completeArgs1.UserToken = this.clientSocket;
                completeArgs1.RemoteEndPoint = this.hostEndPoint;
                completeArgs1.Completed += new EventHandler<SocketAsyncEventArgs>(OnReceiveWithResponse);

                SocketAsyncEventArgs completeArgs3 = new SocketAsyncEventArgs();
                completeArgs3.SetBuffer(sendBuffer, 0, sendBuffer.Length);
                completeArgs3.UserToken = this.clientSocket;
                completeArgs3.RemoteEndPoint = this.hostEndPoint;
                completeArgs3.Completed += new EventHandler<SocketAsyncEventArgs>(OnReceiveWithResponse);


                autoSendReceiveEvents[SendOperation].Reset();
                this.clientSocket.SendAsync(completeArgs2);
                // The wait result is not checked; a timeout simply falls through to reading
                // headers.
                WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                Thread.Sleep(10);

                if (this.TerminateRequest) {
                    expect = false;
                }

                int nB = 0;
                while (expect) {
                    try {
                        // prepare to listen
                        autoSendReceiveEvents[SendOperation].Reset();

                        // wait for message header
                        completeArgs1.SetBuffer(buf1, 0, 8);
                        this.clientSocket.ReceiveAsync(completeArgs1);
                        WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                        if (this.TerminateRequest || completeArgs1.BytesTransferred == 0) {
                            expect = false;
                        }
                        nB = completeArgs1.BytesTransferred;
                        // A header may arrive in pieces, so the rest is read into buf1 at offset
                        // nB until 8 bytes are present.
                        while (expect && (nB < 8 &&
                             (this.clientSocket.Connected && nB > 0))) // could get less than 8
                        {
                            completeArgs1.SetBuffer(buf1, nB, (8 - nB));// reset to desired amount
                            this.clientSocket.ReceiveAsync(completeArgs1);
                            WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                            if (this.TerminateRequest || completeArgs1.BytesTransferred == 0) {
                                expect = false;
                            }
                            nB += completeArgs1.BytesTransferred;
                        }
                        // Bytes 2 and 3 of the header hold the message type and bytes 4 to 7 the
                        // body length, both little-endian; for example 6D 20 at offsets 2 and 3
                        // give 0x206D = 8301, and 10 00 00 00 at offsets 4 to 7 give a 16-byte
                        // body.
                        int iMesageType = (int)completeArgs1.Buffer[2] + ((int)completeArgs1.Buffer[3] << 8);
                        if (iLookingFor == 8301 && iMesageType == 8301) {
                            iByteCount = (int)completeArgs1.Buffer[4] + ((int)completeArgs1.Buffer[5] << 8)
                            + ((int)completeArgs1.Buffer[6] << 16) + ((int)completeArgs1.Buffer[7] << 24);
                            if (iByteCount > NMAXIMUM)
                                throw new InvalidDataException(string.Format("Message length {0} exceeds the receive buffer.", iByteCount));
                            if (iByteCount > 0) {
                                completeArgs3.SetBuffer(buf2, 0, iByteCount);// reset to desired amount

                                this.clientSocket.ReceiveAsync(completeArgs3);
                                WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                                if (this.TerminateRequest) {
                                    expect = false;
                                }
                                nB = completeArgs3.BytesTransferred;
                                // Reads the body in pieces into buf2 at offset nB until iByteCount
                                // bytes are held, stopping on a zero-byte read, disconnection or
                                // termination.
                                while (expect && (nB < iByteCount &&
                                     (this.clientSocket.Connected && nB > 0))) {
                                    completeArgs3.SetBuffer(buf2, nB, (iByteCount - nB));// reset to desired amount
                                    this.clientSocket.ReceiveAsync(completeArgs3);
                                    WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                                    if (this.TerminateRequest || completeArgs3.BytesTransferred == 0) {
                                        expect = false;
                                    }
                                    nB += completeArgs3.BytesTransferred;
                                }

                                // The first chunk's body bytes 0 to 3 give the file's total size;
                                // later chunks keep that value.
                                if (fFirst) // first time parameters
                                {
                                    // size
                                    iTotalBytes = (int)buf2[0] + ((int)buf2[1] << 8)
                                         + ((int)buf2[2] << 16) + ((int)buf2[3] << 24);
                                    fFirst = false; // don't allow setting twice
                                }

                                // bytes read counter
                                int iChunkLength = iByteCount;
                                // Body bytes 4 to 7 give the number of file bytes in this chunk,
                                // stored from offset 8; for a 16-byte body carrying 8 data bytes
                                // the limit is min(16, 16) - 8 = 8, so the chunk passes and
                                // buf2[8..15] is written.
                                iByteCount = (int)buf2[4] + ((int)buf2[5] << 8)
                                + ((int)buf2[6] << 16) + ((int)buf2[7] << 24);
                                if (iByteCount < 0 || iByteCount > Math.Min(nB, iChunkLength) - 8)
                                    throw new InvalidDataException(string.Format("Data length {0} exceeds the received message.", iByteCount));
                                iTotalCount += iByteCount;

                                bw.Write(buf2, 8, iByteCount);
                                if (DownloadStatus != null) {
                                    double dTotalCount = iTotalCount, dTotalBytes = iTotalBytes;
                                    try {
                                        // Progress is reported only above 1%; with 250 of 1000
                                        // bytes written the text is "25%". Handler exceptions are
                                        // ignored.
                                        if (dTotalCount / dTotalBytes > 0.01) {
                                            DownloadStatus(FileStatus.Progress, string.Format("{0:d}%", (int)((dTotalCount / dTotalBytes) * 100.0)));
                                        }
                                    }
                                    catch { }
                                }
                            }
                            // A chunk whose data length is under 5000 bytes while the total is
                            // still short is taken as failure: the partial file is deleted, Fail
                            // is reported and 0 returned.
                            if (iByteCount < 5000 && iTotalBytes > iTotalCount) {
                                bw.Close();
                                if (File.Exists(filename)) {
                                    File.Delete(filename);
                                }
                                if (DownloadStatus != null)
                                    DownloadStatus(FileStatus.Fail, "");
                                return 0;
                            }

                            // Once the written count reaches the announced total the file is kept
                            // and 5 returned.
                            if (iTotalBytes <= iTotalCount) {
                                bw.Close();
                                return 5;
                            }

                        } else// read the remainder
                        {
                            // Other messages have their body read and dropped so the stream stays
                            // aligned on the next header.
                            iByteCount = (int)completeArgs1.Buffer[4] + ((int)completeArgs1.Buffer[5] << 8)
                            + ((int)completeArgs1.Buffer[6] << 16) + ((int)completeArgs1.Buffer[7] << 24);
                            if (iByteCount > NMAXIMUM)
                                throw new InvalidDataException(string.Format("Message length {0} exceeds the receive buffer.", iByteCount));
                            if (iByteCount > 0) {
                                completeArgs3.SetBuffer(buf2, 0, iByteCount);// reset to desired amount

                                this.clientSocket.ReceiveAsync(completeArgs3);
                                WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                                if (this.TerminateRequest) {
                                    expect = false;
                                }
                                nB = completeArgs3.BytesTransferred;
                                while (expect && nB < iByteCount) {
                                    completeArgs3.SetBuffer(buf2, nB, (iByteCount - nB));// reset to desired amount
                                    this.clientSocket.ReceiveAsync(completeArgs3);
                                    WaitHandle.WaitAny(autoSendReceiveEvents, 15000);
                                    if (this.TerminateRequest || completeArgs3.BytesTransferred == 0) {
                                        expect = false;
                                    }
                                    nB += completeArgs3.BytesTransferred;
                                }
                            }
                        }
                    }
                    catch {
                        // Any exception in the loop, including the length checks above, closes and
                        // deletes the partial file and returns 0.
                        bw.Close();
                        if (File.Exists(filename)) {
                            try {
                                File.Delete(filename);
                            }
                            catch { }
                        }
                        return 0;
                    }
                }

            }
            // Reached when the loop stops through termination or a zero-byte read, or when not
            // connected; the file is discarded.
            bw.Close();
            if (File.Exists(filename)) {
                File.Delete(filename);
            }
            return 0;
        }
        #endregion
        /// <summary>
        /// Sends the text synchronously as ASCII, where characters outside ASCII become '?';
        /// returns true whenever connected, even if the send threw, since that exception is
        /// swallowed.
        /// </summary>
        public bool Send(string message) {
            if (connected) 
            {
                byte[] sendBuffer = System.Text.Encoding.ASCII.GetBytes(message);
                try
                {
                    clientSocket.Send(sendBuffer);
                } catch
                {}
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the string overload for raw bytes: true means only that the client was
        /// connected.
        /// </summary>
        public bool Send(byte[] sendBuffer) {
            
            if (connected) {
                try
                {
                    clientSocket.Send(sendBuffer);
                }
                catch { }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Synchronous receive bounded by the 10 ms ReceiveTimeout set in Connect; returns the byte
        /// count read and throws SocketException when the timeout expires.
        /// </summary>
        public int Receive(ref byte[] receiveBuffer) {
            
            return clientSocket.Receive(receiveBuffer, receiveBuffer.Length, SocketFlags.None);
        }

        /// <summary>
        /// Lets callers raise DownloadStatus; nothing happens without a handler.
        /// </summary>
        public void StatusMessage(FileStatus status, string message) {

            if (this.DownloadStatus != null) {
                this.DownloadStatus(status, message);
            }
        }

        /// <summary>
        /// Sets TerminateRequest and signals the event that SendReceive and ReceiveFile wait on, so
        /// a blocked wait returns at once and the loop exits at its next check.
        /// </summary>
        public void StopTransfer() {

            this.TerminateRequest = true;
            autoSendReceiveEvents[SendOperation].Set();// recover from waiting state
        }

        public void FlushMessages() {
            Messages.Clear();
        }

        /// <summary>
        /// Begins receiving data asynchronously. Call this method when you are expecting messages from
        ///  someone (or hardware broadcasts), each time they will arrive in the RecMessage event, listen to it to get the
        ///  messages
        /// </summary>
        public void StartReceiving() {
            // Each completion re-posts the next receive from OnReceiveData, so one call keeps
            // receiving until an exception ends the chain.
            this.clientSocket.BeginReceive(this.recData, 0, this.size, SocketFlags.None
                   , new AsyncCallback(OnReceiveData), this.clientSocket);
        }

        /// <summary>
        /// Closes the three wait handles and, if connected, the socket; after this the waits in
        /// Connect, SendReceive and ReceiveFile have no usable events.
        /// </summary>
        public void Dispose() {
            autoConnectEvent.Close();
            autoSendReceiveEvents[SendOperation].Close();
            autoSendReceiveEvents[ReceiveOperation].Close();
            if (clientSocket.Connected) {
                clientSocket.Close();
            }
        }

        #endregion
    }

    /// <summary>
    /// Fixed-layout reply: int32 message ID, int32 IP, int16 port, two type bytes, 28 name chars
    /// and 12 MAC chars, 52 in total, then a description of 128 chars for a 180-byte buffer or 28
    /// otherwise, giving 52 + 128 = 180 and 52 + 28 = 80.
    /// </summary>
    public class HLT_PING51A {
        public static int HLT_PING51A_SIZE_OLD = 80;
        public static int HLT_PING51A_SIZE = 180;

        int iMessageID;
        int iIP;
        short shPort;
        byte byGatewayType, byGatewaySubType;
        char[] cGatewayName;
        char[] cGatewayMAC;
        char[] cDescription;

        public int MessageID { get { return this.iMessageID;}}
        /// <summary>
        /// Formats the little-endian IP field low byte first, so the buffer's byte order becomes
        /// the dotted order; the long mask keeps the top byte positive before shifting.
        /// </summary>
        public string IP { get {return string.Format("{0}.{1}.{2}.{3}", 
            (byte)(iIP & 0xFF),(byte)((iIP & 0xFF00) >> 8),(byte)((iIP & 0xFF0000) >> 16),(byte)((iIP & 0xFF000000L) >> 24));}}
        public short Port { get { return this.shPort; } }
        public byte GatewayType { get { return this.byGatewayType; } }
        public byte GatewaySubType { get { return this.byGatewaySubType;}}
        /// <summary>
        /// Character fields are NUL-padded; trimming removes the padding from both ends.
        /// </summary>
        public string GatewayName { get { return (new string(this.cGatewayName)).Trim('\0'); } }
        public string GatewayMAC { get { return (new string(this.cGatewayMAC)).Trim('\0'); } }
        public string Description { get { return (new string(this.cDescription)).Trim('\0'); } }
        /// <summary>
        /// Returns the same text as GatewayMAC.
        /// </summary>
        public string MAC {
            get {
                string mac = new string(cGatewayMAC);
                mac = mac.Trim('\0');
                return mac;

            }
        }
        /// <summary>
        /// Reads fields with BinaryReader, whose default UTF-8 decoding maps ASCII bytes one per
        /// char; any read failure is rethrown as a plain Exception carrying the original message.
        /// </summary>
        public HLT_PING51A(byte[] buf) {
            try {
                using (MemoryStream ms = new MemoryStream(buf, 0, buf.Length)) {
                    using (BinaryReader br = new BinaryReader(ms)) {
                        this.iMessageID = br.ReadInt32();
                        this.iIP = br.ReadInt32();
                        this.shPort = br.ReadInt16();
                        this.byGatewayType = br.ReadByte();
                        this.byGatewaySubType = br.ReadByte();
                        this.cGatewayName = br.ReadChars(28);
                        this.cGatewayMAC = br.ReadChars(12);
                        // Only an exact 180-byte buffer gets the long description; any other
                        // length reads 28 chars, matching the 80-byte layout.
                        int iLength = (HLT_PING51A.HLT_PING51A_SIZE == buf.Length) ? 128 : 28;
                        this.cDescription = br.ReadChars(iLength);
                    }
                }
            }
            catch (Exception ex) {
                throw new Exception(string.Format("(HLT_PING51A) Message parsing failed. Error: {0}", ex.Message));
            }
        }
    }
}
