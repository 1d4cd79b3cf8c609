/*
 * Sends a stored IR waveform to an attached learner over a serial port on a BackgroundWorker
 * thread. Start stores the waveform and its repeat count, then starts the worker. DoWork turns the
 * waveform's CCF text into a captured command, builds one "&IRL2,DLD" line and sends it only if
 * the port finds a learner. When no learner is found, DoWork sets the result to false and the
 * completion handler shows the failure dialog. Stop closes the shared port and resets its rate.
 */
using System;
using SyroTix;
using IxneNo.IR.Formats;

namespace gTools
{
    public class CIRDisplay_Test
    {
        private System.ComponentModel.BackgroundWorker bw_TransmitWorker;
        private CHLSerialPort ComPort;
        int _RepeatCount;

        public int RepeatCount
        {
            get { return _RepeatCount; }
            set { _RepeatCount = value; }
        }

        private CWaveForm WaveForm;

        public bool Transmitting
        {
            get { return bw_TransmitWorker.IsBusy; }
        }

        public CIRDisplay_Test(CHLSerialPort cp)
        {
            ComPort = cp;
            bw_TransmitWorker = new System.ComponentModel.BackgroundWorker();
            bw_TransmitWorker.DoWork += bw_TransmitWorker_DoWork;
            bw_TransmitWorker.ProgressChanged += bw_TransmitWorker_ProgressChanged;
            bw_TransmitWorker.RunWorkerCompleted += bw_TransmitWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Returns false without restarting while the worker is busy. Otherwise it stores the
        /// repeat count and waveform in fields that DoWork reads on the worker thread.
        /// </summary>
        public bool Start(CWaveForm waveForm)
        {
            if (!Transmitting)
            {
                RepeatCount = waveForm.TransmitRepeatCount;
                WaveForm = waveForm;
                bw_TransmitWorker.RunWorkerAsync();

                return true;
            }
            return false;
        }

        public void Stop()
        {
            ComPort.Close();
            ComPort.Buad = 9600;
        }

        void bw_TransmitWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Result stays null after a successful send, and Error is set if DoWork throws, so the
            // dialog appears only for the explicit false.
            if (e.Error == null && e.Result is bool && !(bool)e.Result)
            {
                CIRDisplay_Test_Fail fail = new CIRDisplay_Test_Fail();
                // A modal dialog is shown on completion when no learner is found.
                fail.ShowDialog();
            }
        }

        void bw_TransmitWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }

        void bw_TransmitWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string Command = "";
            
            TCCF_Translator CCF_Learn = new TCCF_Translator(WaveForm.CCF);
            TIRCommand_Captured InCommand = new TIRCommand_Captured();
            InCommand.Convert_From_CCF_Command(CCF_Learn);
            double TotalTime = 0;
            foreach (TTimeSegments_Captured t in InCommand.TimeSeg)
            {
                // Each pair is appended as two four-digit hex fields, e.g. on 0x10 and off 0x20
                // give ",0010,0020". The header is prefixed afterwards, once the pair list is
                // complete.
                Command += string.Format(",{0:X4},{1:X4}", t.OnTime, t.OffTime);
                TotalTime += t.OnTime;
                TotalTime += t.OffTime;
            }
            Command += "\r";
            TotalTime = TotalTime * 4.3403 / 1000;
            
            int Length = 0;
            for (double calclen = TotalTime; ((calclen < 120) && (calclen > 0)); calclen += TotalTime)
                Length++;

            int Preamble = InCommand.RepeatPoint;
            // A repeat point at or past the pair count, such as the 0xff marker, is sent as 0.
            if (Preamble >= InCommand.TimeSeg.Count)
            {
                Preamble = 0;
                Length = 0;
            }
            // Only the low byte of the carrier is sent. e.g. carrier 0x12A, two pairs, preamble 1
            // and repeat 3 finally give "&IRL2,DLD,2A,02,01,03,0010,0020,0030,0040\r".
            Command = string.Format("{0:X2},{1:X2},{2:X2},{3:X2}", (0x00ff & InCommand.Carrier), InCommand.TimeSeg.Count, Preamble, RepeatCount) + Command;

            Command = "&IRL2,DLD," + Command;


            // After a successful send the port is closed. When FindLearner_IR2 returns null
            // nothing is sent, and this method does not close the port.
            string f = ComPort.FindLearner_IR2();
            if (f != null)
            {
                ComPort.Send(Command);
                ComPort.Close();
                return;
            }
            else
            {
                // No learner found; the completion handler reports it.
                e.Result = false;
            }            
        }
    }
}
