using System;
using System.Collections.Generic;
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
    /// Capture and Transmit IR on the IR page with the stand-in IRL2 learner (stubs/irl2-learner),
    /// which test.sh puts on COM8 of the working folder (COM7 holds the serial stand-in device).
    /// </summary>
    [Collection("UI")]
    public class IRLearnerTests
    {
        private HIR_Display Page;
        private string File0;

        /// <summary>Runs a test with a user file of one code on the IR page.</summary>
        private void OnPage(Action test)
        {
            string root = Path.Combine(Path.GetTempPath(), "gt-irl-" + Guid.NewGuid().ToString("N")) + "/";
            CConfigData config = new CConfigData(new CListTree());
            config.LocalIRFolder = root + "IRLibrary\\";
            try
            {
                using (Form window = new Form())
                {
                    Page = new HIR_Display(new CUniversalCommands(), config);
                    Page.Dock = DockStyle.Fill;
                    window.Controls.Add(Page);
                    window.Show();
                    CIRDevice device = new CIRDevice();
                    CIRCode code = new CIRCode();
                    code.Name = "Power";
                    code.WaveForm0.CCF = "0000 006d 0002 0002 0157 00ac 0015 0041 0157 0056 0015 0e4b";
                    code.WaveForm1.CCF = code.WaveForm0.CCF;
                    device.Codes.Add(code);
                    File0 = config.LocalIRFolder + "Acme\\TV\\Den.HIR";
                    config.MakeSureFoldersExist(File0);
                    Assert.True(device.Write(File0));
                    Assert.True(Page.SetFile(File0, true));
                    test();
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>The pulses of a file in the learner's format: carrier first, then on/off pairs in µs.</summary>
        private static List<int[]> Pulses(string text)
        {
            return text.Split('\n').Select(l => l.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(w => w.Length == 2).Select(w => new[] { (w[0] == "carrier") ? 0 : int.Parse(w[0]), int.Parse(w[1]) }).ToList();
        }

        /// <summary>What the learner wrote to its SENT file after the first <paramref name="before"/> bytes.</summary>
        private static string SentSince(string sent, long before)
        {
            using (FileStream f = File.OpenRead(sent))
            {
                f.Seek(before, SeekOrigin.Begin);
                return new StreamReader(f).ReadToEnd();
            }
        }

        private static void Near(double expected, double actual)
        {
            Assert.InRange(actual, expected * 0.99 - 30, expected * 1.01 + 30);
        }

        /// <summary>Presses Capture IR Code and waits until the capture has ended.</summary>
        private void Capture()
        {
            Button capture = Find<Button>(Page, "bt_Capture");
            capture.PerformClick();
            Assert.Equal("Cancel Capture", capture.Text);
            WaitFor(() => capture.Text == "Capture IR Code", 30);
        }

        /// <summary>Presses Transmit IR of part A and waits until its worker has ended.</summary>
        private void Transmit(Func<bool> whileSending)
        {
            CIRDisplay_Command partA = Find<CIRDisplay_Command>(Page, "uc_WaveForm0");
            CIRDisplay_Test test = (CIRDisplay_Test)typeof(CIRDisplay_Command).GetField("IR_Test", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(partA);
            Find<Button>(partA, "bt_Test").PerformClick();
            WaitFor(whileSending, 15);
            WaitFor(() => !test.Transmitting, 15);
        }

        [Fact]
        public void CapturesACodeFromTheLearner()
        {
            CIRDevice read = new CIRDevice();
            OnPage(() =>
            {
                Capture();
                Assert.False(Find<CIRCapture>(Page, "uc_IRCapture").Visible);
                Page.SafetyCheck();
                Assert.True(read.Read(File0));
            });

            CWaveForm wave = read.Codes[0].WaveForm0;
            List<int[]> pulses = Pulses(File.ReadAllText(RepoFile("stubs/irl2-learner/pulses.txt")));
            Near(pulses[0][1], wave.Carrier);
            // The held button's repeat codes fold into one: the 34 pulses of the frame, then one
            // repeat code, repeated from pair 34.
            Assert.Equal(34, wave.NRepeat);
            Assert.Equal(36, wave.nPairs);
            for (int i = 0; i < wave.nPairs; i++)
            {
                Near(pulses[i + 1][0], wave.Pairs[i].On);
                Near(pulses[i + 1][1], wave.Pairs[i].Off);
            }
            Assert.Equal(0, read.Codes[0].WaveForm1.nPairs);
        }

        [Fact]
        public void TransmitsACodeThroughTheLearner()
        {
            string sent = Environment.GetEnvironmentVariable("GTOOLS_IRL2_SENT");
            long before = new FileInfo(sent).Length;
            CWaveForm wave = null;
            OnPage(() =>
            {
                Find<NumericUpDown>(Page, "nud_Repeat").Value = 3;
                wave = Find<CIRDisplay_Command>(Page, "uc_WaveForm0").GetWaveForm();
                Transmit(() => new FileInfo(sent).Length > before);
            });

            string text = SentSince(sent, before);
            Assert.StartsWith("# sent: ", text);
            Assert.Contains("preamble 2, repeats 3", text);
            List<int[]> pulses = Pulses(text);
            Near(wave.Carrier, pulses[0][1]);
            for (int i = 0; i < wave.nPairs; i++)
            {
                Near(wave.Pairs[i].On, pulses[i + 1][0]);
                Near(wave.Pairs[i].Off, pulses[i + 1][1]);
            }
        }

        [Fact]
        public void CapturesAndTransmitsACodeWithoutRepeat()
        {
            // One frame and no repeat code: all its pairs are sent once, none repeated.
            string pulsesFile = Environment.GetEnvironmentVariable("GTOOLS_IRL2_PULSES");
            string sent = Environment.GetEnvironmentVariable("GTOOLS_IRL2_SENT");
            string original = File.ReadAllText(pulsesFile);
            string frame = "carrier 40000\n" + string.Join("\n", Enumerable.Range(1, 7).Select(i => (500 + 250 * i) + " " + (2500 - 250 * i)));
            File.WriteAllText(pulsesFile, frame);
            long before = new FileInfo(sent).Length;
            try
            {
                OnPage(() =>
                {
                    Capture();
                    Assert.Equal("7", Find<Label>(Page, "lb_Preamble").Text);
                    Transmit(() => new FileInfo(sent).Length > before);
                });
            }
            finally
            {
                File.WriteAllText(pulsesFile, original);
            }

            string text = SentSince(sent, before);
            Assert.Contains("preamble 7,", text);
            List<int[]> expected = Pulses(frame), pulses = Pulses(text);
            // After the carrier line, the frame's pulses.
            for (int i = 1; i < expected.Count; i++)
            {
                Near(expected[i][0], pulses[i][0]);
                Near(expected[i][1], pulses[i][1]);
            }
        }

        [Fact]
        public void ACcfCodeWithOneRepeatPairIsRead()
        {
            IxneNo.IR.Formats.TCCF_Translator ccf = new IxneNo.IR.Formats.TCCF_Translator("0000 006d 0002 0001 0157 00ac 0015 0041 0015 0e4b");
            Assert.Equal(new short[] { 0x15, 0xe4b }, ccf.Signals[1].Take(2));
        }

        [Fact]
        public void WithoutALearnerCaptureAndTransmitFail()
        {
            // The learner is unplugged: its port is gone, and the serial device on COM7 answers
            // something else.
            File.Delete("COM8.unplugged");
            File.Move("COM8", "COM8.unplugged");
            try
            {
                OnPage(() =>
                {
                    string ccf = Find<CIRDisplay_Command>(Page, "uc_WaveForm0").GetWaveForm().CCF;
                    Capture();
                    Assert.Contains("IRL2 not found", Find<Label>(Find<CIRCapture>(Page, "uc_IRCapture"), "label3").Text);
                    Assert.Equal(ccf, Find<CIRDisplay_Command>(Page, "uc_WaveForm0").GetWaveForm().CCF);

                    // The notice is shown modally on the UI thread when the worker ends; a timer closes it.
                    Form fail = null;
                    System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 100 };
                    close.Tick += (s, e) =>
                    {
                        Form shown = Application.OpenForms.OfType<CIRDisplay_Test_Fail>().FirstOrDefault(f => f.Visible);
                        if (shown != null) { fail = shown; close.Stop(); shown.Close(); }
                    };
                    close.Start();
                    Transmit(() => fail != null);
                    close.Dispose();
                    Assert.Equal("Learner Not Found", fail.Text);
                });
            }
            finally
            {
                File.Move("COM8.unplugged", "COM8");
            }
        }
    }
}
