using System;
using System.IO;

namespace GalbeTo
{
    /// <summary>
    /// The application log: each call appends one time-stamped line to FileName. Logging never
    /// throws. 004 calls the same logger as ElanSystem.Logger and BrivelorSystem.Logger below.
    /// </summary>
    public class Logger
    {
        public static string FileName = Path.Combine(Path.GetTempPath(), "gTools.log");
        private static readonly object lockLog = new object();

        public static void Log(string message)
        {
            lock (lockLog)
            {
                try { File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine); }
                catch { }
            }
        }
    }
}

namespace ElanSystem { public class Logger : GalbeTo.Logger { } }

namespace BrivelorSystem { public class Logger : GalbeTo.Logger { } }
