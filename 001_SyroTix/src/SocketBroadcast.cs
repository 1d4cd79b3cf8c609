/*
 * Sends UDP datagrams to the broadcast address on a fixed port and polls for replies without
 * blocking. The socket is bound to any local address on port 0, so the OS picks the local port
 * that replies come back to. One lock object guards every use of the socket. The two receive
 * methods poll the socket: each returns null when nothing is waiting, or else a new array holding
 * exactly one datagram.
 */
using System;

using System.Net;
using System.Net.Sockets;

namespace SyroTix 
{
    public class SocketBroadcast
    {
        /// <summary>
        /// Held around every socket call, so Available, Send and the receive methods never touch
        /// the socket at the same time.
        /// </summary>
        private object lockSocket = new object();

        /// <summary>
        /// Reads the bytes queued on the socket under the lock; the receive methods use it as a
        /// cheap check before taking the lock to read.
        /// </summary>
        public int Available
        {
            get
            {
                int available = 0;
                lock (lockSocket)
                {
                    available = socket.Available;
                }
                return available;
            }
        }

        private Socket socket;
        private short shBroadcastPort;
        private byte[] receiveBuffer;

        public SocketBroadcast(short shBroadcastPort, int receiveBufferSize)
        {
            this.shBroadcastPort = shBroadcastPort;

            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true); //for MONO

            // Bind
            socket.Bind(new IPEndPoint(IPAddress.Any, 0));

            // A size of zero or less allocates no buffer. The receive methods then throw inside
            // their try, so they always return null.
            if (receiveBufferSize > 0)
            {
                receiveBuffer = new byte[receiveBufferSize];
            }
        }

        /// <summary>
        /// Sends the whole array to the broadcast address on the port given to the constructor and
        /// returns the byte count from SendTo. A SocketException is rethrown as a plain Exception
        /// carrying its error code and message.
        /// </summary>
        public int Send(byte[] ByteToSend)
        {
            int rv;
            try
            {
                lock (lockSocket)
                {
                    rv = socket.SendTo(ByteToSend, new IPEndPoint(IPAddress.Broadcast, shBroadcastPort));
                }
            }
            catch (SocketException e)
            {
                throw new Exception(String.Format("(Send) Socket error ({0}): {1}", e.ErrorCode.ToString(), e.Message));
            }
            return rv;
        }
        /// <summary>
        /// Any receive error is swallowed and treated as no data. A datagram is copied out of the
        /// shared buffer while the lock is still held, so a later receive cannot overwrite it
        /// first.
        /// </summary>
        public byte[] CheckReceive()
        {
            byte[] FinalBytes = null;

            // Available is checked again under the receive lock, so a datagram taken by another
            // thread in between does not leave ReceiveFrom to block.
            if (this.Available > 0)
            {
                int recv;

                lock (lockSocket)
                {
                    EndPoint tmpRemote = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        recv = socket.Available > 0 ? socket.ReceiveFrom(this.receiveBuffer, ref tmpRemote) : 0;
                    }
                    catch
                    {
                        recv = 0;
                    }
                    if (recv > 0)
                    {
                        FinalBytes = new byte[recv];
                        for (int i = 0; i < recv; i++)
                        {
                            FinalBytes[i] = this.receiveBuffer[i];
                        }
                    }
                }
            }
            return FinalBytes;
        }

        /// <summary>
        /// Behaves the same as CheckReceive: it returns null or a copy of exactly one datagram.
        /// </summary>
        public byte[] CheckReceive2()
        {
            byte[] FinalBytes = null;;

            if (this.Available > 0)
            {
                int recv;

                lock (lockSocket)
                {
                    EndPoint tmpRemote = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        recv = socket.Available > 0 ? socket.ReceiveFrom(this.receiveBuffer, ref tmpRemote) : 0;
                    }
                    catch
                    {
                        recv = 0;
                    }
                    if (recv > 0)
                    {
                        FinalBytes = new byte[recv];
                        for (int i = 0; i < recv; i++)
                        {
                            FinalBytes[i] = this.receiveBuffer[i];
                        }
                    }
                }
            }
            return FinalBytes;
        }
    }
}
