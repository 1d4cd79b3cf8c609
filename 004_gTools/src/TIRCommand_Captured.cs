/*
 * Holds a captured IR command as a carrier value, a repeat point and a list of on/off time
 * segments, and converts it between several sources and shapes. Each loader (XML file, TIR
 * strings, CCF translator, learner text lines, or ElanCommObject tokens) clears the segments,
 * refills them and sets TotalPulses. It then calls CalculateTotalTime, which sums only the first
 * TotalPulses segments, so TotalPulses must be set first. Convert_To_TIR_Command goes the other
 * way, building a table of distinct pairs plus indexes into it. CompressCommand cuts a detected
 * repeating block down to one copy, and Average pulls near-equal durations to their mean, both in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IxneNo.IR.Formats;
using SyroTix;
using ElanCommunicationSystem;

namespace gTools
{
    public class TIRCommand_Captured
    {
        /// <summary>
        /// Pause in milliseconds after each successful version poll, before the reply token is
        /// read.
        /// </summary>
        int SleetTime = 250;
        /// <summary>
        /// Relative band of ±15% used when comparing on+off sums in the repeat search.
        /// </summary>
        double TOLERANCE = .15;
        public int TotalTime;
        public int Carrier;
        public int RepeatPoint;
        public int TotalPulses;
        public List<TTimeSegments_Captured> TimeSeg;
        public string FirmwareVersion;
        public string ROMVersion;

        public TIRCommand_Captured()
        {
            TimeSeg = new List<TTimeSegments_Captured>();
            ResetIRCommand();
        }

        private void ResetIRCommand()
        {
            TimeSeg.Clear();
            Carrier = 0;
            TotalPulses = 0;
            // 0xff marks "no repeat point yet"; the CCF and compression paths set it.
            RepeatPoint = 0xff;
        }

        public void LoadCommand(string fn)
        {
            ResetIRCommand();
            DataSet myDataSet = new DataSet();

            try
            {
                myDataSet.ReadXml(fn);

                // Expects a table IRCommand with Carrier, TotalPulses and columns On0/Off0 up to
                // the pulse count. Each row appends its segments, while its Carrier and
                // TotalPulses replace the previous row's values.
                foreach (DataRow r in myDataSet.Tables["IRCommand"].Rows)
                {
                    Carrier = Convert.ToInt32(r["Carrier"].ToString());
                    TotalPulses = Convert.ToInt32(r["TotalPulses"].ToString());
                    for (int i = 0; i < TotalPulses; i++)
                    {
                        TTimeSegments_Captured T = new TTimeSegments_Captured();
                        T.OnTime = Convert.ToInt32(r["On" + i].ToString());
                        T.OffTime = Convert.ToInt32(r["Off" + i].ToString());
                        TimeSeg.Add(T);
                    }
                }
            }
            catch
            {
                // Any failure, such as a missing file, table or column, leaves an empty command,
                // so TotalTime comes out 0.
                ResetIRCommand();
            }

            CalculateTotalTime();
        }

        public TIRCommand Convert_To_TIR_Command()
        {
            List<TIRTime_Entry> times = new List<TIRTime_Entry>();
            List<TIRData_Entry> segments = new List<TIRData_Entry>();
            TIRCommand RetVal;

            RetVal = new TIRCommand();

            bool found;
            // Only exact on/off matches count, with no tolerance. Distinct pairs are listed in
            // first-seen order, each written as ':' plus seven-digit on and off times and two
            // spaces.
            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                found = false;
                foreach (TIRTime_Entry t2 in times)
                {
                    if (t2.OnTime == t.OnTime && t2.OffTime == t.OffTime)
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    TIRTime_Entry newTime = new TIRTime_Entry();
                    newTime.OnTime = t.OnTime;
                    newTime.OffTime = t.OffTime;
                    times.Add(newTime);
                    RetVal.TimesString += string.Format(":{0:d7}{1:d7}  ", newTime.OnTime, newTime.OffTime);
                }
            }

            int i;
            // Each segment then records the index of its pair in that table. e.g. segments
            // (10,20), (30,40), (10,20) give times ":00000100000020  :00000300000040  " and
            // segments ":00 :01 :00 ".
            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                i = 0;
                foreach (TIRTime_Entry t2 in times)
                {
                    if (t2.OnTime == t.OnTime && t2.OffTime == t.OffTime)
                    {
                        TIRData_Entry newSegment = new TIRData_Entry();
                        newSegment.Segment = i;
                        segments.Add(newSegment);
                        RetVal.SegmentsString += string.Format(":{0:d2} ", i);
                        break;
                    }
                    i++;
                }
            }

            RetVal.Carrier = Carrier;
            RetVal.Repeat = RepeatPoint;

            return RetVal;
        }

        public void Convert_From_TIR_Command(TIRCommand command)
        {
            ResetIRCommand();

            // Without both strings the command stays empty, with TotalPulses 0.
            if (command.SegmentsString == null || command.TimesString == null)
                return;

            string[] segs = command.SegmentsString.Split(':');
            string[] times = command.TimesString.Split(':');
            int segnum;
            TTimeSegments_Captured t;

            foreach (string s in segs)
            {
                try
                {
                    // The text before the first ':' is empty and throws, so the catch skips it;
                    // the +1 steps over the empty first times element. Malformed or out-of-range
                    // entries are skipped the same way, and zero durations become 1.
                    segnum = Convert.ToInt32(s.Trim()) + 1;
                    t = new TTimeSegments_Captured();
                    t.OnTime = Convert.ToInt32(times[segnum].Substring(0, 7));
                    t.OffTime = Convert.ToInt32(times[segnum].Substring(7, 7));
                    if (t.OnTime == 0)
                        t.OnTime = 1;
                    if (t.OffTime == 0)
                        t.OffTime = 1;
                    TimeSeg.Add(t);
                }
                catch { }
            }

            TotalPulses = TimeSeg.Count;
            Carrier = command.Carrier;
            // The repeat point comes from RepeatOffset, the same field CWaveForm reads.
            RepeatPoint = command.RepeatOffset;

            CalculateTotalTime();
        }


        public void Convert_From_CCF_Command(TCCF_Translator CCF_Translator)
        {
            // Only the segments are cleared here; Carrier, RepeatPoint and TotalPulses are all set
            // below.
            TimeSeg.Clear();

            Carrier = Convert_From_CCF_Command_Carrier(CCF_Translator.CarrierFrequency);
            // The once part's pulse count is halved to give its pair count. That is where the
            // repeat part starts in the combined list.
            RepeatPoint = CCF_Translator.OncePulses.Count / 2;

            int i = 0;
            TTimeSegments_Captured t;
            // Each signal array is read two values at a time, on then off. The once part comes
            // first and the repeat part is appended after it.
            while (i < CCF_Translator.Signals[0].Length)
            {
                t = new TTimeSegments_Captured();
                t.OnTime = CCF_Translator.Signals[0][i++];
                t.OffTime = CCF_Translator.Signals[0][i++];
                TimeSeg.Add(t);
            }

            i = 0;
            while (i < CCF_Translator.Signals[1].Length)
            {
                t = new TTimeSegments_Captured();
                t.OnTime = CCF_Translator.Signals[1][i++];
                t.OffTime = CCF_Translator.Signals[1][i++];
                TimeSeg.Add(t);
            }

            // With no repeat part the repeat point is 0.
            if (CCF_Translator.Signals[1].Length == 0)
            {
                RepeatPoint = 0x00;
            }

            TotalPulses = TimeSeg.Count;
            Convert_From_CCF_Command_NormalizeTime(CCF_Translator._freqDivider);
            CalculateTotalTime();
        }


        /// <summary>
        /// Returns 0xff when there are no off times, 0 when every off time is within 5% of its on
        /// time, and otherwise the number of on times.
        /// </summary>
        private int Convert_From_CCF_Command_DetermineRepeatPoint(short[] onTimes, short[] offTimes)
        {
            if (offTimes.Length < 1)
            {
                return 0xff;
            }

            if (Convert_From_CCF_Command_DetermineRepeatPoint_Identical(onTimes, offTimes))
            {
                return 0x00;
            }

            return onTimes.Length;
        }

        private bool Convert_From_CCF_Command_DetermineRepeatPoint_Identical(short[] onTimes, short[] offTimes)
        {
            if (onTimes.Length != offTimes.Length)
            {
                return false;
            }

            for (int i = 0; i < onTimes.Length; i++)
            {
                // The band is truncated, e.g. an on time of 200 accepts off times 190 to 210
                // inclusive. Arrays of different lengths never match.
                int offset = (int)(onTimes[i] * 0.05);
                int hi = onTimes[i] + offset;
                int lo = onTimes[i] - offset;
                if ((offTimes[i] < lo) || (offTimes[i] > hi))
                {
                    return false;
                }
            }
            return true;
        }

        private int Convert_From_CCF_Command_Carrier(int ccfCarrier)
        {
            // e.g. 38000 gives 1 / (38000 × 5.425347e-07) ≈ 48.5, truncated to 48.
            float Wave1KTime = (float)(1 / (ccfCarrier * 5.425347222222222e-07));
            return (int)Wave1KTime;
        }

        private void Convert_From_CCF_Command_NormalizeTime(int carrierValue)
        {
            // The divider first divides 4145146 with integer division, so a divider of 0 throws
            // DivideByZeroException. e.g. divider 109 gives 38028, and an on time of 16 becomes 16
            // / 38028 × 1000000 / 4.3403 ≈ 96.9, truncated to 96.
            double Square = 1.0f / (4145146 / carrierValue);
            double calc;
            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                calc = t.OnTime * Square;
                calc *= 1000000;
                t.OnTime = (int)(calc / 4.3403);

                calc = t.OffTime * Square;
                calc *= 1000000;
                t.OffTime = (int)(calc / 4.3403);
            }
        }



        /// <summary>
        /// Finds a repeated block and keeps only the timing pairs before its second occurrence,
        /// setting RepeatPoint to where the block begins; with no block it is the pair count.
        /// </summary>
        public void CompressCommand()
        {
            int r0 = 0;
            int rx = 0;

            // With no repeated block every pair is sent once: the once part holds them all.
            if (AltCompress(ref r0, ref rx) == false)
            {
                RepeatPoint = TimeSeg.Count;
                return;
            }

            // A match end at or past the pair count leaves the segments untouched.
            if (TimeSeg.Count <= rx)
                return;

            // e.g. one pair A followed by B, C repeated seven times (15 pairs) yields start 1 and
            // end 3. The list is cut to A, B, C with RepeatPoint 1.
            int Removal = TimeSeg.Count - rx;

            TimeSeg.RemoveRange(rx, Removal);
            TotalPulses = TimeSeg.Count;
            RepeatPoint = r0;

            CalculateTotalTime();
        }

        /// <summary>
        /// Tries each start r0 in turn. For each start it walks candidate block ends rx found by
        /// AltNextMatch, beginning two pairs after r0 and resuming two pairs past a failed
        /// candidate, until AltFindMatch reports enough repeats. The ref arguments are written only
        /// on success.
        /// </summary>
        public bool AltCompress(ref int StartRep, ref int EndRep)
        {
            int r0 = 0;
            int rx = 0;
            int j = 0;

            while ((j == 0) && (r0 < TimeSeg.Count))
            {
                // AltNextMatch returns 65535 when nothing matches, which ends the inner loop for
                // any list shorter than that.
                rx = AltNextMatch(r0, r0 + 2, TOLERANCE);
                while ((j == 0) && (rx < TimeSeg.Count))
                {
                    j = AltFindMatch(r0, rx, TOLERANCE, TimeSeg.Count);
                    if (j == 0)
                        rx = AltNextMatch(r0, rx + 2, TOLERANCE);
                }
                if (j == 0)
                    r0++;
            }
            if (j > 0)
            {
                StartRep = r0;
                EndRep = rx;
                return true;
            }
            else
            {
                return false;
            }
        }



        /**
        * Find the next on/off pair
        */
        private int AltNextMatch(int r0, int rx, double Tolerance)
        {
            // Looks from rx onward for the first pair whose on+off sum lies strictly within
            // ±Tolerance of the sum at r0. e.g. a sum of 1000 at 0.15 accepts 851 to 1149.
            TTimeSegments_Captured ts = TimeSeg[r0];
            int t1 = ts.OnTime + ts.OffTime;
            int t2;
            int lt = (int)(t1 - t1 * Tolerance);
            int ht = (int)(t1 + t1 * Tolerance);
            int pi = rx;
            while (rx < TimeSeg.Count)
            {
                ts = TimeSeg[pi];
                t2 = ts.OffTime + ts.OnTime;
                if ((t2 > lt) && (t2 < ht))
                {
                    return rx;
                }
                rx++;
                pi++;
            }
            return 65535;
        }

        private int AltFindMatch(int r0, int rx, double Tolerance, int TotalPulses)
        {
            // Compares the block from r0 up to rx, pair by pair on on+off sums with an inclusive
            // band, against each following block of the same length. A pass counts even when none
            // of its pairs could be compared, and pairs in the last two positions are never
            // compared.
            int Dist = rx - r0;
            rx = r0;
            int NumMatches = 0;
            bool Match = true;
            while (((rx + Dist) < TotalPulses) && (Match != false))
            {
                rx += Dist;
                for (int j = 0; (j < Dist) && (Match) && (rx + j < TotalPulses - 2); j++)
                {
                    TTimeSegments_Captured tsOld = TimeSeg[r0 + j];
                    TTimeSegments_Captured tsNew = TimeSeg[rx + j];
                    int d1 = tsOld.OnTime + tsOld.OffTime;
                    int d2 = tsNew.OnTime + tsNew.OffTime;
                    int lt = (int)(d1 - d1 * Tolerance);
                    int ht = (int)(d1 + d1 * Tolerance);
                    if ((d2 < lt) || (d2 > ht))
                    {
                        Match = false;
                    }
                }
                NumMatches++;
            }
            // Needs more than five passes with no mismatch, and then returns the pass count;
            // otherwise it returns 0.
            if (NumMatches > 5)
            {
                if (Match)
                {
                    return NumMatches;
                }
            }
            return 0;
        }

        /// <summary>
        /// Narrow mode uses bands of 10% for on times and 2% for off times; otherwise both use 5%.
        /// The return value is always 1.
        /// </summary>
        public int Average(bool NarrowTolerance)
        {
            if (NarrowTolerance)
            {
                Average(0.90, 0.98);
            }
            else
            {
                Average(0.95, 0.95);
            }
            return 1;
        }

        private void Average(double ToleranceOn, double ToleranceOff)
        {
            // Each segment in turn serves as the reference, using its current, possibly already
            // averaged, values.
            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                AverageOn(t.OnTime, ToleranceOn);
                AverageOff(t.OffTime, ToleranceOff);
            }
        }

        private void AverageOn(int time, double Tolerance)
        {
            double average = 0;
            int Count = 0;
            // The band mirrors below and above the reference, e.g. time 100 at 0.90 gives 90 to
            // 110. Every on time in that band, the reference included, becomes the truncated mean.
            // Each segment's average flag is scratch state that every call overwrites.
            int Lo = (int)(time * Tolerance);
            int Hi = (int)(time + (time - Lo));

            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                if ((t.OnTime >= Lo) && (t.OnTime <= Hi))
                {
                    Count++;
                    t.average = true;
                    average += t.OnTime;
                }
                else
                {
                    t.average = false;
                }
            }
            average /= Count;

            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                if (t.average)
                {
                    t.OnTime = (int)average;
                }
            }
        }

        private void AverageOff(int time, double Tolerance)
        {
            double average = 0;
            int Count = 0;
            // Applies the same band and averaging as AverageOn to off times.
            int Lo = (int)(time * Tolerance);
            int Hi = (int)(time + (time - Lo));

            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                if ((t.OffTime >= Lo) && (t.OffTime <= Hi))
                {
                    Count++;
                    t.average = true;
                    average += t.OffTime;
                }
                else
                {
                    t.average = false;
                }
            }
            average /= Count;

            foreach (TTimeSegments_Captured t in TimeSeg)
            {
                if (t.average)
                {
                    t.OffTime = (int)average;
                }
            }
        }

        public void CalculateTotalTime()
        {
            TotalTime = 0;
            TTimeSegments_Captured t;
            // Only the first TotalPulses segments are summed, so a TotalPulses above the list
            // count throws.
            for (int p = 0; p < TotalPulses; p++)
            {
                t = TimeSeg[p];
                TotalTime += t.OnTime;
                TotalTime += t.OffTime;
            }
            
        }

        public void GetLearnerVersion(ref ElanCommObject eco)
        {
            VnMessage vn;
            // After each successful poll the code pauses, then reads the first token as the reply.
            // A failed poll leaves that version string unchanged.
            if (eco.FlashVersionPoll((uint)SerialDefines.VN_ADDRESS_DRCT, (uint)1, 2000))
            {
                System.Threading.Thread.Sleep(SleetTime);
                vn = (VnMessage)eco.CommCodec.Tokens[0];
                FirmwareVersion = "Flash Version = " + (int)vn.VnData;
            }

            if (eco.RomVersionPoll((uint)SerialDefines.VN_ADDRESS_DRCT, (uint)1, 2000))
            {
                System.Threading.Thread.Sleep(SleetTime);
                vn = (VnMessage)eco.CommCodec.Tokens[0];
                ROMVersion = "ROM Version = " + (int)vn.VnData;            
            }
        }

        public void ExtractIRCommand(List<string> segments)
        {
            ResetIRCommand();
            foreach(string s in segments)
            {
                string[] seg = s.Split(',');
                // Uses only lines with exactly five comma fields that start "&IRL2,LRN", reading
                // their numbers as hex. e.g. "&IRL2,LRN,30,0064,00C8" adds on 100 and off 200 with
                // carrier 48. The last accepted line sets the carrier.
                if (seg.Length == 5 && seg[0] == "&IRL2" && seg[1] == "LRN")
                {
                    Carrier = Int32.Parse(seg[2], System.Globalization.NumberStyles.AllowHexSpecifier);
                    TTimeSegments_Captured time = new TTimeSegments_Captured();
                    time.OnTime = Int32.Parse(seg[3], System.Globalization.NumberStyles.AllowHexSpecifier);
                    time.OffTime = Int32.Parse(seg[4], System.Globalization.NumberStyles.AllowHexSpecifier);
                    TimeSeg.Add(time);
                }
            }
            TotalPulses = TimeSeg.Count;
            CalculateTotalTime();
        }

        public void ExtractIRCommand(ref ElanCommObject eco)
        {
            ResetIRCommand();

            int i;
            VnMessage vn;
            TTimeSegments_Captured t;

            // Pair data starts at token 4, with four tokens per pair: the loop's own increment
            // plus the three inside it step i by four. Each time is the low byte plus the high
            // byte × 256, e.g. 0x10 and 0x02 give 528, and a zero time becomes 1.
            for (i = 4; i < eco.CommCodec.Tokens.Count; i++)
            {
                vn = (VnMessage)eco.CommCodec.Tokens[i];
                t = new TTimeSegments_Captured();
                t.OnTime = vn.VnData;

                i++;
                vn = (VnMessage)eco.CommCodec.Tokens[i];
                t.OnTime += (vn.VnData * 256);

                i++;
                
                if (t.OnTime == 0)
                    t.OnTime = 1;
                vn = (VnMessage)eco.CommCodec.Tokens[i];
                t.OffTime = vn.VnData;

                i++;
                vn = (VnMessage)eco.CommCodec.Tokens[i];
                t.OffTime += (vn.VnData * 256);
                if (t.OffTime == 0)
                    t.OffTime = 1;

                TimeSeg.Add(t);
            }

            // The carrier is taken from token 0; tokens 1 to 3 are not read.
            vn = (VnMessage)eco.CommCodec.Tokens[0];
            Carrier = vn.VnData;
            
            TotalPulses = TimeSeg.Count;
            CalculateTotalTime();
        }
    }
}
