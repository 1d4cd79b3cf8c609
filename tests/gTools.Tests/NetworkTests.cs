/*
 * Tests controller discovery and address changes on a LAN that lan.sh brings up before each test
 * and takes down after it. LanFactAttribute uses Run to call id and ip, and skips the tests unless
 * the process is root inside a named network namespace. One test records the found and dropped
 * events of TGatewayFinder while a controller is stopped. The other drives the ConfigureIP form
 * through its private fields and click handler, then scans again for the new address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyroTix;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Runs only inside a named network namespace of the test run's own (test.sh makes one) and as
    /// root, where stubs/Controller/lan.sh can make the stand-in controllers' LAN.
    /// </summary>
    public sealed class LanFactAttribute : FactAttribute
    {
        public LanFactAttribute()
        {
            try
            {
                // Run throws on a nonzero exit, and the catch below turns that into a skip; an
                // empty namespace name means the process is in the default namespace.
                if (NetworkTests.Run("id", "-u").Trim() != "0" || NetworkTests.Run("ip", "netns identify").Trim() == "")
                    Skip = "the stand-in controllers' LAN needs root inside a named network namespace (run through test.sh)";
            }
            catch (Exception e)
            {
                Skip = "the stand-in controllers' LAN cannot be made here: " + e.Message;
            }
        }
    }

    [Collection("Test LAN")]
    public class NetworkTests : IDisposable
    {
        internal static readonly string Lan = RepoFile("stubs/Controller/lan.sh");

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a LAN that was just brought
        /// up, and Dispose takes it down again.
        /// </summary>
        public NetworkTests() { Run("bash", Lan + " up here"); }

        public void Dispose() { Run("bash", Lan + " down here"); }

        [LanFact]
        public void FinderFindsTwoControllersAndDropsOneThatStopsAnswering()
        {
            List<string> found = new List<string>(), dropped = new List<string>();
            using (TGatewayFinder finder = new TGatewayFinder())
            {
                finder.GatewayFound_Event += g => found.Add(g.User + " " + g.IPAddress + ":" + g.Port);
                finder.GatewayDrop_Event += user => dropped.Add(user);
                finder.StartScan();
                Pump(() => found.Count == 2, 5);
                Assert.Equal(new[] { "Livingroom 10.77.0.21:5900", "Poolhouse 10.77.0.22:5900" }, found.OrderBy(s => s));

                Run("bash", Lan + " stop here Poolhouse");
                Pump(() => dropped.Count > 0, 8);
                // A condition that never holds just lets one more period pass, so a second or
                // repeated drop would reach the list before the assertion.
                Pump(() => false, 1);
                Assert.Equal(new[] { "Poolhouse" }, dropped);
                finder.StopScan();
            }
        }

        [LanFact]
        public void ConfigureIPChangesAControllersAddress()
        {
            TGateway row = new TGateway();
            row.User = "Livingroom";
            row.IPAddress = "10.77.0.21";
            using (CNetwork_ConfigureIP form = new CNetwork_ConfigureIP(row, new List<TGateway>(), "10.77.0.XXX"))
            {
                // OK is enabled by the controller's 100-byte record, which also fills mask and MAC.
                Button ok = Field<Button>(form, "button1");
                Pump(() => ok.Enabled, 5);
                Assert.True(ok.Enabled);
                Assert.Equal("255.255.255.0", Field<Control>(form, "tb_IPMask").Text);
                Field<Control>(form, "tb_IPAddress").Text = "10.77.0.31";
                typeof(CNetwork_ConfigureIP).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { ok, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // A fresh scan after the form is disposed shows whether the controller now answers
            // from the new address; address stays null if it is never reported.
            string address = null;
            using (TGatewayFinder finder = new TGatewayFinder())
            {
                finder.GatewayFound_Event += g => { if (g.User == "Livingroom") address = g.IPAddress; };
                finder.StartScan();
                Pump(() => address != null, 5);
            }
            Assert.Equal("10.77.0.31", address);
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, and the
        /// GetValue call then throws a NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static string Run(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Standard output is read to the end before waiting, so a child that fills the
                // pipe cannot block WaitForExit.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception(file + " " + args + " failed (" + p.ExitCode + ")");
                return output;
            }
        }
    }
}
