// Stand-in for the desktop's document viewers, which g!Tools reaches through xdg-open (manuals)
// and MONO_HELP_VIEWER (help files, F1); not part of the project. Started as "Viewer.exe FILE" or
// "Viewer.exe FILE::/TOPIC" (Mono's help call), it appends the call to viewed.txt beside itself,
// reads the file and shows a window with what it found: a PDF's pages (drawn blank, at the page
// size of its MediaBox), a compiled help file, or else the file's size; and the topic asked.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Viewer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string call = string.Join(" ", args);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "viewed.txt"), DateTime.Now.ToString("s") + " " + call + Environment.NewLine);
            int t = call.IndexOf("::");
            string file = t < 0 ? call : call.Substring(0, t), topic = t < 0 ? "" : call.Substring(t + 2);
            // Latin-1 keeps one char per byte, so a binary file reads whole.
            string data = File.Exists(file) ? File.ReadAllText(file, Encoding.GetEncoding(28591)) : null;
            FlowLayoutPanel pages = new FlowLayoutPanel() { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.DimGray };
            string found;
            if (data == null)
                found = "The file does not exist.";
            else if (data.StartsWith("%PDF-"))
            {
                int count = Regex.Matches(data, @"/Type\s*/Page\b").Count;
                Match box = Regex.Match(data, @"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)");
                double[] v = new double[4];
                for (int i = 0; i < 4; i++) v[i] = box.Success ? double.Parse(box.Groups[i + 1].Value, CultureInfo.InvariantCulture) : (i < 2 ? 0 : i == 2 ? 612 : 792);
                found = string.Format(CultureInfo.InvariantCulture, "PDF document, {0} page(s) of {1} x {2} pt", count, v[2] - v[0], v[3] - v[1]);
                for (int i = 0; i < count; i++)
                    pages.Controls.Add(new Panel() { BackColor = Color.White, Margin = new Padding(12), Size = new Size((int)(400 * (v[2] - v[0]) / (v[3] - v[1])), 400) });
            }
            else if (data.StartsWith("ITSF"))
                found = "Compiled HTML Help file";
            else
                found = data.Length + " bytes, neither a PDF nor a compiled help (ITSF) file";
            Form form = new Form() { Text = Path.GetFileName(file) + " - Viewer", Size = new Size(640, 560) };
            form.Controls.Add(pages);
            form.Controls.Add(new Label() { Text = file + "\n" + found + (topic != "" ? "\nTopic: " + topic : ""), Dock = DockStyle.Top, Height = 60, Padding = new Padding(6) });
            Application.Run(form);
        }
    }
}
