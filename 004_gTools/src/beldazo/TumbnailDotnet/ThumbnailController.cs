using System;
using System.ComponentModel;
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
    /// order), then OnEnd. A new AddFolder stops a scan still running.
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
                if (!Raise(id, OnStart, null))
                {
                    return;
                }
                string[] files = Directory.GetFiles(folder);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    if (Array.IndexOf(Extensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    {
                        // Image.FromFile hands the name to native code, which on Unix knows only '/'.
                        if (!Raise(id, OnAdd, (Path.DirectorySeparatorChar == '/') ? file.Replace('\\', '/') : file))
                        {
                            return;
                        }
                    }
                }
                Raise(id, OnEnd, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// False, and nothing raised, when a newer AddFolder has replaced scan id. A handler on a
        /// control is called on the control's thread and the check is made there, so no image of
        /// an old scan reaches a panel that thread has cleared for a new folder.
        /// </summary>
        private bool Raise(int id, ThumbnailControllerEventHandler handler, string imageFilename)
        {
            bool current = (Thread.VolatileRead(ref ScanID) == id);
            foreach (ThumbnailControllerEventHandler one in (handler == null) ? new Delegate[0] : handler.GetInvocationList())
            {
                MethodInvoker call = delegate
                {
                    current = (Thread.VolatileRead(ref ScanID) == id);
                    if (current)
                    {
                        one(this, new ThumbnailControllerEventArgs(imageFilename));
                    }
                };
                ISynchronizeInvoke control = one.Target as ISynchronizeInvoke;
                if ((control != null) && control.InvokeRequired)
                {
                    control.Invoke(call, null);
                }
                else
                {
                    call();
                }
            }
            return current;
        }
    }
}
