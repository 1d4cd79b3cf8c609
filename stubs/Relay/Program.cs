// Stand-in for the vendor's relay server (RELAYSERVER_PORT; not part of the project), which joins a
// client to a controller that cannot be reached directly. A client sends 38 bytes: the system name
// (NUL-padded) in bytes 0-31 and the controller's port as a little-endian short in bytes 32-33.
// The relay looks the name up in the controllers file (name and address, the first two columns of
// stubs/Controller/controllers.txt, read at each request), connects to that address and port,
// answers with 32 bytes (the name again) and then passes the bytes both ways until one side closes.
// An unknown name or an unreachable controller closes the connection without an answer.
// Usage: mono Relay.exe PORT CONTROLLERS_FILE; it listens on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Relay
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("relay on 127.0.0.1:{0} for the controllers of {1}", args[0], args[1]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, args[1])) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client, string controllers)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] request = new byte[38];
                    for (int n = 0, got; n < request.Length; n += got)
                        if ((got = stream.Read(request, n, request.Length - n)) == 0)
                            return;
                    string name = Encoding.ASCII.GetString(request, 0, 32).TrimEnd('\0');
                    int port = (ushort)BitConverter.ToInt16(request, 32);
                    string[] line = File.ReadAllLines(controllers).Where(l => !l.StartsWith("#")).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                        .FirstOrDefault(f => f.Length > 1 && f[0] == name);
                    Console.WriteLine("{0:T} {1}:{2} -> {3}", DateTime.Now, name, port, line != null ? line[1] : "unknown");
                    if (line == null)
                        return;
                    using (TcpClient controller = new TcpClient(line[1], port))
                    {
                        stream.Write(request, 0, 32);
                        NetworkStream other = controller.GetStream();
                        Thread back = new Thread(() => { Pass(other, stream); client.Client.Shutdown(SocketShutdown.Send); }) { IsBackground = true };
                        back.Start();
                        Pass(stream, other);
                        controller.Client.Shutdown(SocketShutdown.Send);
                        back.Join();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0:T} {1}", DateTime.Now, e.Message);
                }
            }
        }

        static void Pass(Stream from, Stream to)
        {
            byte[] buffer = new byte[4096];
            try
            {
                for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0; )
                    to.Write(buffer, 0, n);
            }
            catch (IOException) { }
        }
    }
}
