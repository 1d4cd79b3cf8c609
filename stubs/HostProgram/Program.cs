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
            string path = Environment.GetCommandLineArgs()[0];
            string name = path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "launches.txt"),
                DateTime.Now.ToString("s") + " " + name + " " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
