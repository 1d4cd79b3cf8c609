/*
 * Checks how the service grid reads stored systems and refreshes them, and how a gateway
 * connection traces a controller, on the test LAN. Config builds a bare configuration in its own
 * temp folder and writes one stored system file per name. Find selects a system by name in the
 * grid and returns it. TestLan brings the LAN up, points the static relay settings at the local
 * relay and waits for both controllers to accept TCP before a test runs. Dispose takes the LAN
 * down again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using SyroTix;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// My Systems and HL Service against the stand-ins: the controllers of the test LAN
    /// (stubs/Controller/lan.sh, with their TCP side), the discovery server of the Serversoft
    /// stand-in on 127.0.0.1:5800 and the relay stand-in on 127.0.0.1:6176 that test.sh starts.
    /// </summary>
    [Collection("Test LAN")]
    public class SystemsTests
    {
        static CConfigData Config(params string[] systems)
        {
            // GetUninitializedObject skips the constructor, so only the fields set below hold
            // values and every other field keeps its default of null or zero.
            CConfigData config = (CConfigData)FormatterServices.GetUninitializedObject(typeof(CConfigData));
            // A GUID-named folder gives each call its own tree; the trailing slash lets callers
            // append subpaths directly.
            config.LocalgToolsFolder = Path.Combine(Path.GetTempPath(), "systems-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(config.LocalgToolsFolder + "MySystems");
            foreach (string name in systems)
            {
                // Each system goes to name + "_MS.XML", e.g. "Poolhouse" gives
                // MySystems/Poolhouse_MS.XML.
                CUserSystem us = new CUserSystem(config.LocalgToolsFolder + "MySystems/" + name + "_MS.XML");
                us.User = name;
                // The password is derived from the name, e.g. "Poolhouse" gives "poolhouse-pw",
                // which the parse test expects back.
                us.Password = name.ToLower() + "-pw";
                us.Save2("");
            }
            return config;
        }

        static CUserSystem Find(CHLServiceGrid grid, string name)
        {
            // The assertion fails the test on an unknown name, so a null gateway is never returned
            // silently.
            Assert.True(grid.SetSelectedGateway(name));
            return grid.GetSelectedGateway();
        }

        [Fact]
        public void ParseUserSystemsReadsTheStoredSystemsWithTheirPasswords()
        {
            CConfigData config = Config("Livingroom", "Poolhouse");
            // A file that is not a system; a count of 2 shows parsing skips it.
            File.WriteAllText(config.LocalgToolsFolder + "MySystems/notes.txt", "not a system");
            string stored = File.ReadAllText(config.LocalgToolsFolder + "MySystems/Poolhouse_MS.XML");
            // The stored file lacks the plain password, yet the parsed system returns it, so
            // parsing recovers it from its stored form.
            Assert.DoesNotContain("poolhouse-pw", stored);

            CHLServiceGrid grid = new CHLServiceGrid() { ConfigData = config };
            grid.ParseUserSystems();
            Assert.Equal(2, grid.Count);
            Assert.Equal("poolhouse-pw", Find(grid, "Poolhouse").Password);
            Directory.Delete(config.LocalgToolsFolder, true);
        }

        sealed class TestLan : IDisposable
        {
            public TestLan()
            {
                NetworkTests.Run("bash", NetworkTests.Lan + " up here");
                // These settings are static and are not restored by Dispose, so they hold for
                // every later CHLServer use.
                CHLServer.RelayServer = "127.0.0.1";
                CHLServer.RelayPort = 6176;
                // Pump polls until a connection to port 5900 on each controller opens.
                foreach (string controller in new[] { "10.77.0.21", "10.77.0.22" })
                    Pump(() => { try { new TcpClient(controller, 5900).Close(); return true; } catch { return false; } }, 10);
            }

            public void Dispose() { NetworkTests.Run("bash", NetworkTests.Lan + " down here"); }
        }

        [LanFact]
        public void RefreshReachesOneSystemDirectlyAndOneThroughTheRelay()
        {
            using (new TestLan())
            {
                // "Nowhere" has no controller on the LAN, so it ends as NotActive with
                // ConnectionType "None".
                CConfigData config = Config("Livingroom", "Poolhouse", "Nowhere");
                CHLServiceGrid grid = new CHLServiceGrid();
                List<ServiceStatus> stages = new List<ServiceStatus>();
                grid.SerivceStatusResoults_Event += stages.Add;
                // With 1 the grid probes each stored system in turn: direct for Livingroom, relay
                // for Poolhouse, and neither for Nowhere.
                grid.RefreshMySystems(config, 1);
                Assert.Equal(new[] { ServiceStatus.DiscoveryStart, ServiceStatus.DiscoveryPass, ServiceStatus.DirectStart, ServiceStatus.DirectPass,
                    ServiceStatus.Relay1Start, ServiceStatus.Relay1Pass, ServiceStatus.NotActive }, stages.ToArray());
                Assert.Equal("Direct 10.77.0.21:5900", Find(grid, "Livingroom").ConnectionType + " " + Find(grid, "Livingroom").ExtAddr);
                Assert.Equal("Relay 10.77.0.1:5900", Find(grid, "Poolhouse").ConnectionType + " " + Find(grid, "Poolhouse").ExtAddr);
                Assert.Equal("None", Find(grid, "Nowhere").ConnectionType);

                // HL Service lists what the discovery server knows.
                grid.RefreshMySystems(config, 0);
                // Only the two systems the discovery server knows are listed, so "Nowhere" drops
                // out.
                Assert.Equal(2, grid.Count);
                Assert.Equal("Relay", Find(grid, "Poolhouse").ConnectionType);
                Directory.Delete(config.LocalgToolsFolder, true);
            }
        }

        [LanFact]
        public void TraceGetsTheProducersAndLinesOfTheController()
        {
            using (new TestLan())
            using (CGateway_Connection connection = new CGateway_Connection())
            {
                // The handler keeps only HLM_DEBUG_TRACE messages; GetInt and GetString read the
                // producer and text in order, and the text is read only if the producer was read,
                // then cut by its first nine characters.
                List<string> producers = new List<string>(), lines = new List<string>();
                connection.TraceProducers_Event += (id, name, on) => producers.Add(id + " " + name + " " + on);
                connection.RecMessage += m =>
                {
                    int producer = 0;
                    string line = "";
                    if (m.MessageID == HLConstants.HLM_DEBUG_TRACE && m.GetInt(ref producer) && m.GetString(ref line))
                        lock (lines) lines.Add(line.Substring(9));
                };
                // A system the discovery server does not know fails, and leaves the connection free.
                Assert.False(connection.TraceConnection("Nowhere", ""));
                // Poolhouse is given its relay address explicitly.
                Assert.True(connection.TraceConnection("Poolhouse", "10.77.0.1:5900"));
                // Each producer event gives its ID, name and on state, in the order the controller
                // reports them.
                Assert.Equal(new[] { "1 System True", "2 Connections True", "3 Messages False" }, producers);
                Pump(() => lines.Any(l => l.StartsWith("System: up")), 5);
                Assert.Contains(lines, l => l.StartsWith("Connections: trace client 10.77.0.1:"));

                // The arrays pair up: producer 1 goes off and producer 3 goes on, while 2 keeps
                // its state, as the expected line shows.
                Assert.True(connection.SetProducers(new[] { 1, 3 }, new[] { false, true }));
                Pump(() => lines.Contains("producers set: System off, Connections on, Messages on"), 5);
                Assert.Contains("producers set: System off, Connections on, Messages on", lines);
                // The server is disconnected before the using block disposes the connection.
                connection.DisconectServer();
            }
        }
    }
}
