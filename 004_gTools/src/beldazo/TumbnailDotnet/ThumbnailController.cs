using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace beldazo.TumbnailDotnet
{
    /// <summary>
    /// Follows the usual event shape of a sender plus an event-args object.
    /// </summary>
    public delegate void ThumbnailControllerEventHandler(object sender, ThumbnailControllerEventArgs e);

    /// <summary>
    /// Scans a folder for image files on a background thread: OnStart, OnAdd per image (in name
    /// order), then OnEnd. A new AddFolder stops a scan still running before its next image.
    /// </summary>
    public class ThumbnailController
    {
        private static readonly string[] Extensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif" };
        private int ScanID = 0;

        public event ThumbnailControllerEventHandler OnStart;
        public event ThumbnailControllerEventHandler OnAdd;
        public event ThumbnailControllerEventHandler OnEnd;

        public void AddFolder(string folder)
        {
            int id = Interlocked.Increment(ref ScanID);
            Thread thread = new Thread(delegate() { Scan(folder, id); });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Scan(string folder, int id)
        {
            // A handler that throws (its control is gone) ends the scan.
            try
            {
                Raise(OnStart, null);
                string[] files = Directory.GetFiles(folder);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    if (Thread.VolatileRead(ref ScanID) != id)
                    {
                        return;
                    }
                    if (Array.IndexOf(Extensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    {
                        // Image.FromFile hands the name to native code, which on Unix knows only '/'.
                        Raise(OnAdd, (Path.DirectorySeparatorChar == '/') ? file.Replace('\\', '/') : file);
                    }
                }
                Raise(OnEnd, null);
            }
            catch
            {
            }
        }

        private void Raise(ThumbnailControllerEventHandler handler, string imageFilename)
        {
            if (handler != null)
            {
                handler(this, new ThumbnailControllerEventArgs(imageFilename));
            }
        }
    }
}
