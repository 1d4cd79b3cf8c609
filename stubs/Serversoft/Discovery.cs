// The discovery side of the Serversoft stand-in: the gateway records of the data file's
// "gateway" lines, asked for by name (18003 -> 18004, as CGateway_Connection reads it) or all at
// once as a typed record set (18009 -> 18010, as CHLSevrice_GatewayDefList.Parse reads it).
using System;
using System.Collections.Generic;
using System.IO;
using HLUtilities;

namespace Serversoft
{
    static class Discovery
    {
        const int GETGATEWAYDATA_Q = 18003, GETGATEWAYRECORDSET_Q = 18009;

        // "gateway", id, name, MAC, external address:port, internal address:port, version, port open,
        // relay on, subscription expiry; the relay address and client port are not kept ("", 0).
        public static List<string[]> Gateways = new List<string[]>();
        static readonly DateTime Posted = DateTime.Now;

        static readonly string[] Columns = { "System.Int32", "System.String", "System.String", "System.String", "System.UInt16",
            "System.String", "System.UInt16", "System.String", "System.Byte", "System.Byte", "System.String", "System.UInt16",
            "System.DateTime", "System.Byte", "System.DateTime" };

        /// <summary>The answer to a discovery query, or null for any other message.</summary>
        public static MessageHL Answer(int id, BinaryReader body)
        {
            if (id == GETGATEWAYDATA_Q)
            {
                string name = BinaryBuffer.GetStringHL(body);
                string[] g = Gateways.Find(r => r[2] == name);
                Console.WriteLine("  gateway {0}: {1}", name, g != null ? g[4] : "unknown");
                return new Reply(id + 1, w =>
                {
                    w.Write((byte)(g != null ? 1 : 0));
                    w.Write((byte)1);
                    BinaryBuffer.PutStringHL(g != null ? Host(g[4]) : "", w);
                    w.Write((short)(g != null ? Port(g[4]) : 0));
                    w.Write(byte.Parse(g != null ? g[7] : "0"));
                    w.Write(byte.Parse(g != null ? g[8] : "0"));
                    w.Write(0);
                });
            }
            if (id == GETGATEWAYRECORDSET_Q)
                return new Reply(id + 1, w =>
                {
                    w.Write(Gateways.Count);
                    w.Write(Columns.Length);
                    foreach (string c in Columns)
                        BinaryBuffer.PutStringHL(c, w);
                    foreach (string[] g in Gateways)
                    {
                        w.Write(int.Parse(g[1]));
                        BinaryBuffer.PutStringHL(g[3], w);
                        BinaryBuffer.PutStringHL(g[2], w);
                        BinaryBuffer.PutStringHL(Host(g[4]), w);
                        w.Write(Port(g[4]));
                        BinaryBuffer.PutStringHL(Host(g[5]), w);
                        w.Write(Port(g[5]));
                        BinaryBuffer.PutStringHL(g[6], w);
                        w.Write(byte.Parse(g[7]));
                        w.Write(byte.Parse(g[8]));
                        BinaryBuffer.PutStringHL("", w);
                        w.Write((ushort)0);
                        Time(w, DateTime.Parse(g[9]));
                        w.Write((byte)(DateTime.Parse(g[9]) > DateTime.Now ? 1 : 0));
                        Time(w, Posted);
                    }
                });
            return null;
        }

        static string Host(string address) { return address.Split(':')[0]; }

        static ushort Port(string address) { return ushort.Parse(address.Split(':')[1]); }

        // A short year, then month, day, hour, minute and second bytes.
        static void Time(BinaryWriter w, DateTime t)
        {
            w.Write((short)t.Year);
            w.Write(new[] { (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second });
        }

        class Reply : MessageHL
        {
            readonly Action<BinaryWriter> body;

            public Reply(int id, Action<BinaryWriter> body) : base(0, (HLM_Message)id) { this.body = body; }

            protected override void PackMessageData()
            {
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    body(w);
                    w.Flush();
                    msgData = ms.ToArray();
                }
            }
        }
    }
}
