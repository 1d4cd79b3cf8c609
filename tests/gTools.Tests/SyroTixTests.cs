/*
 * Tests the SyroTix gateway classes: TGateway parsing 40- and 100-byte records and re-encoding the
 * 100-byte one, and the connection classes reaching, or failing to reach, a loopback port. The
 * connection tests use fixed loopback ports and stop any listener in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SyroTix;
using Xunit;

namespace gTools.Tests
{
    public class SyroTixTests
    {
        [Fact]
        public void TGatewayDecodesThe40And100ByteReplies()
        {
            byte[] d40 = new byte[40];
            // The port bytes are little-endian, so 0xBC, 0x01 give 0x01BC = 444; the name starts
            // at byte 12.
            new byte[] { 2, 0, 0, 0, 192, 168, 1, 20, 0xBC, 0x01, 2, 1 }.CopyTo(d40, 0);
            Encoding.ASCII.GetBytes("Kitchen").CopyTo(d40, 12);
            TGateway g = new TGateway(d40, 40);
            Assert.Equal("Kitchen", g.User);
            Assert.Equal("192.168.1.20", g.IPAddress);
            Assert.Equal(444, g.Port);
            Assert.Equal(2, g.GatewayType);
            Assert.Equal(1, g.SubGatewayType);
            // With 5 instead of 2 in the first byte, the name is no longer read.
            d40[0] = 5;
            Assert.Equal("", new TGateway(d40, 40).User);

            byte[] d100 = new byte[100];
            new byte[] { 20, 1, 168, 192, 0, 255, 255, 255, 1, 1, 168, 192, 8, 8, 8, 8, 0x55, 0x44, 0x33, 0x22, 0x11, 0x00 }.CopyTo(d100, 0);
            Encoding.ASCII.GetBytes("Brick1").CopyTo(d100, 22);
            new byte[] { 0xBC, 0x01 }.CopyTo(d100, 50);
            Encoding.ASCII.GetBytes("5.2.567").CopyTo(d100, 54);
            // The baud rate at byte 94 is little-endian: 0x2580 = 9600.
            d100[90] = 5; d100[92] = 1; d100[94] = 0x80; d100[95] = 0x25;
            g = new TGateway(d100, 100);
            Assert.Equal("Brick1", g.User);
            Assert.Equal("192.168.1.20", g.IPAddress);
            Assert.Equal("255.255.255.0", g.IPMask);
            Assert.Equal("192.168.1.1", g.IPGateway);
            Assert.Equal("8.8.8.8", g.IPDNS);
            Assert.Equal("00:11:22:33:44:55", g.Mac);
            Assert.Equal(444, g.Port);
            Assert.Equal("5.2.567", g.GatewayVersion);
            Assert.Equal(5, g.GatewayType);
            Assert.Equal(1, g.GatewayProtocol);
            Assert.Equal(9600, g.PassthroughBaudRate);
            // The set-IP packet echoes the record after its 07 00 00 00 header.
            Assert.Equal(d100, g.EncodeGateway_100(g.IPAddress, g.IPMask, g.IPGateway, g.IPDNS).Skip(4));

            // With the stored address zeroed, the address comes from the endpoint passed in.
            new byte[4].CopyTo(d100, 0);
            Assert.Equal("10.0.0.9", new TGateway(d100, 100, new IPEndPoint(IPAddress.Parse("10.0.0.9"), 444)).IPAddress);
        }

        [Fact]
        public void TestConnectionPassesForAnAddressThatAnswersOnAPortAbove32767()
        {
            // 40000 is above 32767, the largest signed 16-bit value, so the port must be handled
            // without that limit; the listener only has to complete the TCP handshake.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 40000);
            listener.Start();
            try
            {
                using (CGateway_Connection connection = new CGateway_Connection())
                {
                    Assert.True(connection.TestConnection("127.0.0.1:40000", "127.0.0.1:40000", "", false));
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AClientConnectsAfterAnotherIsDisposed()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 40001);
            listener.Start();
            try
            {
                CHLServer first = new CHLServer();
                Assert.True(first.Connect("127.0.0.1", 40001));
                // Only the first object's connection is disposed; a new server object must still
                // connect.
                first.GatewayConnection.Dispose();
                Assert.True(new CHLServer().Connect("127.0.0.1", 40001));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ALoginToAPortWhereNothingListensReportsDisconnected()
        {
            ManualResetEvent disconnected = new ManualResetEvent(false);
            CgServer server = new CgServer();
            server.ConnectionStatus_Event += s => { if (s == "Disconnected") disconnected.Set(); };
            // Nothing listens on 40002, so the login must report Disconnected within five seconds.
            server.GatewayLogin("127.0.0.1", "secret", 40002);
            Assert.True(disconnected.WaitOne(5000));
        }
    }
}
