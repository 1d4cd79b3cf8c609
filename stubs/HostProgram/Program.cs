// Stand-in for the host programs g!Tools starts from LocalgToolsFolder\Exe\ (the viewer and
// configurator g!ConnectPro.exe, HLRDISP.exe, HLTRACE.exe; not part of the project). Copied there
// under those names, it appends one line to launches.txt in its folder: the time, the name it was
// started as, and its arguments, so a launch can be checked.
using System;
using System.IO;

namespace HostProgram
{
    static class Program
    {
        static void Main(string[] args)
        {
            // Started from a Windows-style path ("...\Exe\g!ConnectPro.exe", with MONO_IOMAP), its
            // folder ends at the last separator of either kind.
            string path = Environment.GetCommandLineArgs()[0];
            int i = path.LastIndexOfAny(new[] { '/', '\\' });
            File.AppendAllText(path.Substring(0, i + 1) + "launches.txt",
                DateTime.Now.ToString("s") + " " + path.Substring(i + 1) + " " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
