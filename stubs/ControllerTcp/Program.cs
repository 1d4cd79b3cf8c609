// Stand-in for the TCP side of one g! controller (the device; not part of the project), next to
// stubs/Controller/controller.py, which answers its UDP side. It listens on the port of its line of
// the controllers file (stubs/Controller/controllers.txt) and serves what the program asks of a
// controller: the "CONNECTSERVERHOST" line, the login (challenge 14 -> 15, client login 27 -> 28,
// or 13 when the encrypted challenge does not match the line's password, or the trace key for the
// service login), system info 8058 -> 8059, and the trace server: producers 9975 -> 9976, set
// producers 9977 (count, then id and on/off), add trace client 9979. A trace client then gets the
// lines of the enabled producers as message 22 (producer id, text): the controller's uptime, its
// connections and logins, and the messages it handles.
// Usage: mono ControllerTcp.exe DATAFILE NAME
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using HLUtilities;
using SyroTix;

namespace ControllerTcp
{
    static class Program
    {
        // The key CGateway_Connection.TraceConnection logs in with, as written there.
        const string TraceKey = "TRACE_LOGIN_KEY_PLACEHOLDER";
        static readonly string[] Fields = "name address mask gateway dns mac port type protocol baud version password description".Split(' ');
        static readonly string[] Producers = { "System", "Connections", "Messages" };
        static readonly bool[] Enabled = { true, true, false };
        static readonly List<Stream> TraceClients = new List<Stream>();
        static readonly DateTime Started = DateTime.Now;
        static Dictionary<string, string> me;

        static void Main(string[] args)
        {
            me = File.ReadAllLines(args[0]).Where(l => l.Trim() != "" && !l.StartsWith("#"))
                .Select(l => Fields.Zip(l.Split((char[])null, Fields.Length, StringSplitOptions.RemoveEmptyEntries), (k, v) => new { k, v }).ToDictionary(p => p.k, p => p.v))
                .First(r => r["name"] == args[1]);
            TcpListener listener = new TcpListener(IPAddress.Any, int.Parse(me["port"]));
            listener.Start();
            Console.WriteLine("controller {0} on port {1}", me["name"], me["port"]);
            new Thread(() => { while (true) { Thread.Sleep(2000); Trace(0, "up " + (DateTime.Now - Started).ToString(@"hh\:mm\:ss") + ", " + TraceClients.Count + " trace clients"); } }) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            EndPoint from = client.Client.RemoteEndPoint;
            NetworkStream stream = client.GetStream();
            string challenge = null;
            bool loggedIn = false;
            Trace(1, "connection from " + from);
            try
            {
                byte[] header;
                while ((header = Read(stream, 8)) != null)
                {
                    // The "CONNECTSERVERHOST\r\n\r\n" line that comes before the messages.
                    for (string text = Encoding.ASCII.GetString(header); text.StartsWith("CONNECT") && !text.EndsWith("\r\n\r\n"); )
                        text += (char)Read(stream, 1)[0];
                    if (header[0] == 'C')
                        continue;
                    byte[] body = Read(stream, BitConverter.ToInt32(header, 4));
                    CHLMSG m = new CHLMSG();
                    m.SetHeader(header);
                    m.MSG(body, 0, body.Length);
                    Trace(2, "message " + m.MessageID + " from " + from);
                    if (m.MessageID == HLConstants.HLM_CHALLENGESTRING_Q)
                    {
                        challenge = Guid.NewGuid().ToString("N");
                        Send(stream, Message(HLConstants.HLM_CHALLENGESTRING_A, r => r.PutString(challenge)));
                    }
                    else if (m.MessageID == HLConstants.HLM_CLIENTLOGIN_Q)
                    {
                        BinaryReader br = new BinaryReader(new MemoryStream(body));
                        br.ReadInt32();
                        br.ReadInt32();
                        string login = BinaryBuffer.GetStringHL(br);
                        byte[] answer = br.ReadBytes(br.ReadInt32());
                        byte[] expected = new RijndaelHL(login == HLConstants.SERVICE_LOGIN ? TraceKey : me["password"]).EncryptString(challenge ?? "");
                        loggedIn = challenge != null && answer.SequenceEqual(expected);
                        Trace(1, login + (loggedIn ? " logged in from " : " refused from ") + from);
                        Send(stream, loggedIn ? Message(HLConstants.HLM_CLIENTLOGIN_A, r => r.PutData(new byte[] { 0 }.Concat(answer).ToArray()))
                            : Message(HLConstants.HLM_CLIENTLOGINREJECTED_A, r => { }));
                    }
                    else if (!loggedIn)
                        Send(stream, Message(HLConstants.HLM_CLIENTLOGINREJECTED_A, r => { }));
                    else if (m.MessageID == HLConstants.HLM_SYSCONFIG_GETUSERINFOQ)
                        Send(stream, Message(HLConstants.HLM_SYSCONFIG_GETUSERINFOA, SystemInfo));
                    else if (m.MessageID == HLConstants.HLM_TRACESERVER_GETCONFIGQ)
                        Send(stream, Message(HLConstants.HLM_TRACESERVER_GETCONFIGA, r =>
                        {
                            r.PutInt(Producers.Length);
                            for (int i = 0; i < Producers.Length; i++)
                            {
                                r.PutInt(i + 1);
                                r.PutString(Producers[i]);
                                r.PutInt(Enabled[i] ? 1 : 0);
                            }
                        }));
                    else if (m.MessageID == HLConstants.HLM_TRACESERVER_SETCONFIGQ)
                    {
                        int n = 0, id = 0, on = 0;
                        m.GetInt(ref n);
                        for (int i = 0; i < n && m.GetInt(ref id) && m.GetInt(ref on); i++)
                            if (id >= 1 && id <= Producers.Length)
                                Enabled[id - 1] = on != 0;
                        Trace(-1, "producers set: " + string.Join(", ", Producers.Select((p, i) => p + (Enabled[i] ? " on" : " off"))));
                    }
                    else if (m.MessageID == HLConstants.HLM_TRACESERVER_ADDCLIENTQ)
                    {
                        lock (TraceClients)
                            TraceClients.Add(stream);
                        Trace(1, "trace client " + from + " added");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0}: {1}", from, e.Message);
            }
            lock (TraceClients)
                TraceClients.Remove(stream);
            client.Close();
            Trace(1, "connection from " + from + " closed");
        }

        // Read by CGateway_Connection.GetSystemInfo by position: the version is the eighth field and
        // the description the last.
        static void SystemInfo(CHLMSG r)
        {
            r.PutInt(1);
            r.PutInt(int.Parse(me["type"]));
            r.PutString(me["name"]);
            r.PutString(me["mac"]);
            r.PutInt(int.Parse(me["port"]));
            r.PutInt(int.Parse(me["protocol"]));
            r.PutInt(int.Parse(me["baud"]));
            r.PutString(me["version"]);
            r.PutInt(0);
            r.PutInt(0);
            r.PutString(me["address"]);
            r.PutString(me["mask"]);
            r.PutInt(0);
            r.PutString(me["gateway"]);
            r.PutInt(0);
            r.PutString(me["dns"]);
            r.PutString(me.ContainsKey("description") ? me["description"].Trim() : "");
        }

        // A line of producer i (0-based) to every trace client when the producer is on; -1 always.
        static void Trace(int i, string text)
        {
            if (i >= 0 && !Enabled[i])
                return;
            byte[] line = Message(HLConstants.HLM_DEBUG_TRACE, r =>
            {
                r.PutInt(i + 1);
                r.PutString(DateTime.Now.ToString("HH:mm:ss ") + (i >= 0 ? Producers[i] + ": " : "") + text);
            });
            lock (TraceClients)
                foreach (Stream s in TraceClients.ToArray())
                    try { Send(s, line); }
                    catch { TraceClients.Remove(s); }
        }

        static byte[] Message(int id, Action<CHLMSG> body)
        {
            CHLMSG m = new CHLMSG(0, id);
            body(m);
            return m.MSG();
        }

        static void Send(Stream s, byte[] data)
        {
            lock (s)
                s.Write(data, 0, data.Length);
        }

        static byte[] Read(Stream stream, int count)
        {
            if (count < 0 || count > 65536)
                return null;
            byte[] data = new byte[count];
            for (int n = 0, got; n < count; n += got)
                if ((got = stream.Read(data, n, count - n)) == 0)
                    return null;
            return data;
        }
    }
}
