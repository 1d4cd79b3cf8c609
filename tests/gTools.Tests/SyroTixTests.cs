using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SyroTix;
using Xunit;

namespace gTools.Tests
{
    public class SyroTixTests
    {
        [Fact]
        public void ChlmsgRoundTripsEachKindAndStopsAtTheEnd()
        {
            CHLMSG m = new CHLMSG(3, 8059);
            m.PutInt(-7);
            m.PutString("café");
            m.PutData(new byte[] { 0x34, 0x12, 0xFE, 0xFF, 9, 8 });
            m.PutInt(unchecked((int)0x80000004));
            m.PutData(Encoding.Unicode.GetBytes("Aé"));
            byte[] wire = m.MSG();
            Assert.Equal(new byte[] { 3, 0, 0x7B, 0x1F, 28, 0, 0, 0 }, wire.Take(8));

            // The next message's bytes follow in the buffer; reads stop at the header's length.
            byte[] buf = wire.Concat(new byte[] { 1, 0, 0, 0 }).ToArray();
            CHLMSG r = new CHLMSG();
            r.SetHeader(buf);
            r.MSG(buf, 8, buf.Length);
            Assert.Equal(8059, r.MessageID);
            Assert.Equal(28, r.NBytes);
            int i = 0; string s = ""; short sh = 0; ushort w = 0; byte b = 0;
            Assert.True(r.GetInt(ref i)); Assert.Equal(-7, i);
            Assert.True(r.GetString(ref s)); Assert.Equal("café", s);
            Assert.True(r.GetShort(ref sh)); Assert.Equal(0x1234, sh);
            Assert.True(r.GetWORD(ref w)); Assert.Equal(0xFFFE, w);
            Assert.True(r.GetBYTE(ref b)); Assert.Equal(9, b);
            Assert.True(r.GetBYTE(ref b)); Assert.Equal(8, b);
            Assert.True(r.GetShort(ref sh)); Assert.Equal(0, sh);
            Assert.True(r.GetString(ref s)); Assert.Equal("Aé", s);
            Assert.False(r.GetInt(ref i));
            Assert.False(r.GetBYTE(ref b));
            Assert.False(r.GetString(ref s));
            Assert.Equal("Aé", s);

            // A string longer than the data left fails without moving the cursor.
            CHLMSG t = new CHLMSG(0, 1);
            t.PutInt(10);
            t.PutData(Encoding.ASCII.GetBytes("ab"));
            Assert.False(t.GetString(ref s));
            Assert.True(t.GetInt(ref i)); Assert.Equal(10, i);
        }

        [Fact]
        public void TGatewayDecodesThe40And100ByteReplies()
        {
            byte[] d40 = new byte[40];
            new byte[] { 2, 0, 0, 0, 192, 168, 1, 20, 0xBC, 0x01, 2, 1 }.CopyTo(d40, 0);
            Encoding.ASCII.GetBytes("Kitchen").CopyTo(d40, 12);
            TGateway g = new TGateway(d40, 40);
            Assert.Equal("Kitchen", g.User);
            Assert.Equal("192.168.1.20", g.IPAddress);
            Assert.Equal(444, g.Port);
            Assert.Equal(2, g.GatewayType);
            Assert.Equal(1, g.SubGatewayType);
            d40[0] = 5;
            Assert.Equal("", new TGateway(d40, 40).User);

            byte[] d100 = new byte[100];
            new byte[] { 20, 1, 168, 192, 0, 255, 255, 255, 1, 1, 168, 192, 8, 8, 8, 8, 0x55, 0x44, 0x33, 0x22, 0x11, 0x00 }.CopyTo(d100, 0);
            Encoding.ASCII.GetBytes("Brick1").CopyTo(d100, 22);
            new byte[] { 0xBC, 0x01 }.CopyTo(d100, 50);
            Encoding.ASCII.GetBytes("5.2.567").CopyTo(d100, 54);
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

            new byte[4].CopyTo(d100, 0);
            Assert.Equal("10.0.0.9", new TGateway(d100, 100, new IPEndPoint(IPAddress.Parse("10.0.0.9"), 444)).IPAddress);
        }

        [Fact]
        public async Task ChlServerLoginAnswersTheChallenge()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                foreach (bool right in new[] { true, false })
                {
                    string seen = null;
                    Task gateway = Task.Run(() =>
                    {
                        using (TcpClient c = listener.AcceptTcpClient())
                        {
                            NetworkStream ns = c.GetStream();
                            seen = Encoding.ASCII.GetString(ReadBytes(ns, 21));
                            Assert.Equal(14, ReadMessage(ns).MessageID);
                            CHLMSG a = new CHLMSG(0, 15);
                            a.PutString("c0ffee");
                            Send(ns, a);
                            CHLMSG login = ReadMessage(ns);
                            int version = 0, type = 0, n = 0, proc = 0; string name = "";
                            login.GetInt(ref version); login.GetInt(ref type); login.GetString(ref name); login.GetInt(ref n);
                            byte[] key = new byte[n];
                            for (int k = 0; k < n; k++) login.GetBYTE(ref key[k]);
                            login.GetInt(ref proc);
                            seen += version + "," + type + "," + name + "," + proc;
                            bool ok = key.SequenceEqual(new RijndaelHL("secret").EncryptString("c0ffee"));
                            CHLMSG reply = new CHLMSG(0, ok ? 28 : 13);
                            reply.PutData(new byte[17]);
                            Send(ns, reply);
                            if (ok)
                            {
                                Assert.Equal(9979, ReadMessage(ns).MessageID);
                                CHLMSG trace = new CHLMSG(0, 22);
                                trace.PutString("trace line");
                                Send(ns, trace);
                            }
                            ReadBytes(ns, 1);
                        }
                    });
                    CHLServer server = new CHLServer();
                    Assert.True(server.Connect("127.0.0.1", port));
                    Assert.Equal(right, server.Login(right ? "secret" : "wrong"));
                    if (right)
                    {
                        // A received message is handed on as soon as its last byte is in.
                        TaskCompletionSource<CHLMSG> got = new TaskCompletionSource<CHLMSG>();
                        server.RecMessage += delegate(CHLMSG m) { got.TrySetResult(m); };
                        server.StartReceiving();
                        server.GatewayConnection.Send(new CHLMSG(0, 9979).MSG());
                        Assert.Same(got.Task, await Task.WhenAny(got.Task, Task.Delay(5000)));
                        string line = "";
                        Assert.True((await got.Task).GetString(ref line));
                        Assert.Equal("trace line", line);
                    }
                    server.Disconnect();
                    Assert.Same(gateway, await Task.WhenAny(gateway, Task.Delay(20000)));
                    await gateway;
                    Assert.Equal("CONNECTSERVERHOST\r\n\r\n495,3,TelneLor Service,2", seen);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        private static byte[] ReadBytes(Stream s, int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(buf, got, n - got)) == 0)
                    return buf;
            return buf;
        }

        private static CHLMSG ReadMessage(Stream s)
        {
            CHLMSG m = new CHLMSG();
            m.SetHeader(ReadBytes(s, 8));
            m.MSG(ReadBytes(s, m.NBytes), 0, m.NBytes);
            return m;
        }

        private static void Send(Stream s, CHLMSG m)
        {
            byte[] b = m.MSG();
            s.Write(b, 0, b.Length);
        }
    }
}
