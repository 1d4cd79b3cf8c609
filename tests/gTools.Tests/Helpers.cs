using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace gTools.Tests
{
    /// <summary>What the window and database tests share: finding and pressing controls, waiting
    /// with the message loop running, and SQL on the resources database.</summary>
    internal static class Helpers
    {
        /// <summary>Every control below parent, each before its own children.</summary>
        internal static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>The one control of that name below parent.</summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        /// <summary>Clicks the first button below parent that shows the text.</summary>
        internal static void Press(Control parent, string text)
        {
            All(parent).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>Runs the message loop until done or the time is up.</summary>
        internal static bool Pump(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            bool ok;
            while (!(ok = done()) && (DateTime.Now < end))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return ok;
        }

        /// <summary>As Pump, and fails the test when the time is up.</summary>
        internal static void WaitFor(Func<bool> done, int seconds)
        {
            Assert.True(Pump(done, seconds), "timed out");
        }

        /// <summary>The path of a file of the checkout, such as a stand-in's data.</summary>
        internal static string RepoFile(string relative)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return Path.Combine(root, relative);
        }

        /// <summary>Runs the statements on the resources database; a select's column "v" is returned, row by row.</summary>
        internal static List<string> Sql(CConfigData config, params string[] statements)
        {
            List<string> rows = new List<string>();
            config.Resources_Open();
            foreach (string sql in statements)
            {
                if (!sql.StartsWith("select")) { config.Resources_CreateCommand(sql).ExecuteNonQuery(); continue; }
                using (var dr = config.Resources_CreateCommand(sql).ExecuteReader())
                {
                    while (dr.Read()) rows.Add(dr.GetValue("v").ToString());
                }
            }
            config.Resources_Close();
            return rows;
        }
    }
}
