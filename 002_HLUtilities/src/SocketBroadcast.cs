using System;
using System.Net;
using System.Net.Sockets;

namespace HLUtilities
{
    /// <summary>
    /// UDP broadcast socket, bound to an ephemeral local port; replies to broadcasts come back to
    /// that port.
    /// </summary>
    public class SocketBroadcast
    {
        Socket socket;
        /// <summary>
        /// One lock guards send, receive and Available, so the class may be used from several
        /// threads.
        /// </summary>
        object lockSocket = new object();
        short shBroadcastPort;
        byte[] receiveBuffer;

        /// <summary>
        /// Returns count of available bytes in the network stack
        /// </summary>
        public int Available
        {
            get
            {
                int iAvailable = 0;
                lock (lockSocket)
                {
                    iAvailable = socket.Available;
                }
                return iAvailable;
            }
        }

        /// <summary>
        /// Constructs the brodcast UDP class using supplied broadcast port and receive buffer size
        /// </summary>
        /// <param name="shBroadcastPort">UDP port number used for broadcast</param>
        /// <param name="receiveBufferSize">Size of the receive buffer used for receiving udp packet</param>
        public SocketBroadcast(short shBroadcastPort, int receiveBufferSize)
        {
            this.shBroadcastPort = shBroadcastPort;
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            socket.Bind(new IPEndPoint(IPAddress.Any, 0));
            // With a size of 0 or less no receive buffer exists, and any datagram that arrives
            // makes CheckReceive throw.
            if (receiveBufferSize > 0)
            {
                receiveBuffer = new byte[receiveBufferSize];
            }
        }

        /// <summary>
        /// Sends UDP packet. Broad cast mode is used, so all computer using the same UDP port will receive
        /// the message.
        /// </summary>
        /// <param name="ByteToSend">Raw message data</param>
        /// <returns>Number of bytes sent</returns>
        public int Send(byte[] ByteToSend)
        {
            int iSent = 0;
            try
            {
                lock (lockSocket)
                {
                    // Always sent to the limited broadcast address on the configured port.
                    iSent = socket.SendTo(ByteToSend, new IPEndPoint(IPAddress.Broadcast, shBroadcastPort));                    
                }
            }
            catch (SocketException ex)
            {
                throw new Exception(string.Format("(Send) Socket error ({0}): {1}", ex.ErrorCode.ToString(), ex.Message));
            }

            return iSent;
        }

        /// <summary>
        /// Reads data from UDP buffer. 
        /// </summary>
        /// <returns>Returns a byte array containing the bytes read from the data in the network stack</returns>
        /// <remarks>Works in non blocking mode</remarks>
        public byte[] CheckReceive() // such as GET_SYSTEM_ID_A etc.
        {
            byte[] receivedMessage = null;
            // Available is checked again under the receive lock, so a datagram taken by another
            // thread in between does not leave ReceiveFrom to block.
            if (Available > 0)
            {
                // we've got something to read
                int bytesRead;
                lock (lockSocket)
                {
                    EndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        bytesRead = socket.Available > 0 ? socket.ReceiveFrom(receiveBuffer, receiveBuffer.Length, SocketFlags.None, ref endPoint) : 0;
                    }
                    catch
                    {
                        // Receive errors are turned into "nothing received" instead of being
                        // thrown.
                        bytesRead = 0;
                    }

                    if (bytesRead > 0)
                    {
                        // Copies only the received bytes, under the lock, so the next receive
                        // cannot overwrite them.
                        receivedMessage = new byte[bytesRead];
                        for (int i = 0; i < bytesRead; i++)
                        {
                            receivedMessage[i] = receiveBuffer[i];
                        }
                    }
                }
            }
            return receivedMessage;
        }
    }
}
