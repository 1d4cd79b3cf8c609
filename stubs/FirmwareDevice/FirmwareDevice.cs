// Stand-in for a device that takes firmware from the g!Tools Firmware page (the maker's firmware
// updater control sends it; the repo holds no device protocol). It listens on TCP, loopback only,
// and stores each file it receives in its folder.
// Protocol: the sender sends a line with the file name, a line with the length in bytes, then the
// bytes. The device answers "OK <bytes stored>" or "ERR <reason>", one line.
// Run: mono FirmwareDevice.exe [port (5750)] [folder (./received)]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace FirmwareDevice
{
    public static class Device
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5750;
            string folder = args.Length > 1 ? args[1] : "received";
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Firmware device on 127.0.0.1:" + port + ", storing in " + Path.GetFullPath(folder));
            Serve(listener, folder);
        }

        /// <summary>Takes one transfer after another until the listener is stopped.</summary>
        public static void Serve(TcpListener listener, string folder)
        {
            Directory.CreateDirectory(folder);
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    string reply = Receive(stream, folder);
                    Console.WriteLine(reply);
                    byte[] bytes = Encoding.UTF8.GetBytes(reply + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private static string Receive(Stream stream, string folder)
        {
            string name = Path.GetFileName(ReadLine(stream) ?? "");
            long length;
            if (name.Length == 0 || !long.TryParse(ReadLine(stream), out length) || length < 0) return "ERR bad header";
            string path = Path.Combine(folder, name);
            long stored = 0;
            using (FileStream file = File.Create(path))
            {
                byte[] buffer = new byte[8192];
                int n;
                while (stored < length && (n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, length - stored))) > 0)
                {
                    file.Write(buffer, 0, n);
                    stored += n;
                }
            }
            if (stored < length)
            {
                File.Delete(path);
                return "ERR incomplete: " + stored + " of " + length + " bytes";
            }
            return "OK " + stored;
        }

        private static string ReadLine(Stream stream)
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n') line.WriteByte((byte)b);
            return (b < 0 && line.Length == 0) ? null : Encoding.UTF8.GetString(line.ToArray());
        }
    }
}
