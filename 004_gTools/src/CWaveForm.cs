/*
 * Holds one IR waveform both as CCF-style hex text and as parsed on/off duration pairs, with a
 * derived carrier and total time. Setting CCF, reading from a file, and converting a captured or
 * TIR command all end by writing the CCF text and calling ExtractCCF. ExtractCCF clears the pairs
 * and rebuilds them from that text, so the text is what the pairs come from. The repeat-editing
 * methods move the once count and patch its four-digit field inside the text directly. Read and
 * Write persist the text and pairs through a CHLFile.
 */
using System;
using System.Collections.Generic;
using SyroTix;

namespace gTools
{
    public class CWaveForm
    {
        /// <summary>
        /// ExtractCCF divides this constant by the CCF frequency divider to get the carrier. The
        /// command converters divide it by their computed carrier value to get that divider.
        /// </summary>
        public const Int32 MajorFrequency = 4145146;
        private List<CWaveFormPair> m_Pairs = new List<CWaveFormPair>();
        private string m_sCCF = "";
        private UInt16 m_wCarrier;
        private UInt32 m_uiTotalTime;
        private Int32 m_iFormatID;
        private Int32 m_iFreqDivider;
        /// <summary>
        /// Once count from the third CCF field. NRepeat and Once both expose it, and the
        /// repeat-editing methods move it.
        /// </summary>
        private Int32 m_iOnce;
        private Int32 m_iRepeat;
        /// <summary>
        /// Transmit repeat count, which CIRDisplay_Test.Start copies when it starts. CopyRepeat and
        /// TransmitRepeatCount set it.
        /// </summary>
        private int repeatCount = 1;

        public int TransmitRepeatCount
        {
            get
            {
                return repeatCount;
            }
            set
            {
                repeatCount = value;
            }
        }

        public Int32 NRepeat
        {
            get
            {
                return m_iOnce;
            }
            set
            {
                m_iOnce = value;
            }
        }

        public UInt32 Carrier
        {
            get
            {
                return m_wCarrier;
            }
            set
            {
                // Only the low 16 bits of the value are kept.
                m_wCarrier = (UInt16)value;
            }
        }

        public string TotalTime
        {
            get
            {
                // Uses integer division by 1000 before adding the suffix, e.g. 123456 gives "123
                // mSec". The setter takes a plain unsigned number string.
                string r = Convert.ToString((Int32)((Double)m_uiTotalTime) / 1000);
                return r + " mSec";
            }
            set
            {
                m_uiTotalTime = Convert.ToUInt32(value);
            }
        }

        public string CCF
        {
            get
            {
                return m_sCCF;
            }
            set
            {
                // Assigning the text reparses it at once, so a malformed string throws here and
                // leaves the pairs cleared or only partly rebuilt.
                m_sCCF = value;
                ExtractCCF();
            }
        }

        public double TotalTimeDouble
        {
            get
            {
                return (double)m_uiTotalTime;
            }
        }

        public Int32 nPairs
        {
            get
            {
                return m_Pairs.Count;
            }
        }

        public int RepeatCount
        {
            get
            {
                // Counts how many back-to-back copies of the total divided by 1000 it takes to
                // reach 120. e.g. a total of 45000 gives 45, 90, 135 and so returns 3. A total
                // under 1000, or one already at 120 or more, returns 1.
                if (m_uiTotalTime > 0)
                {
                    int Length = (int)(m_uiTotalTime / 1000);
                    int OriginalLength = Length;
                    int RepeatCount = 1;
                    while ((Length < (120)) && (OriginalLength > 0))
                    {
                        Length += OriginalLength;
                        RepeatCount++;
                    }
                    return RepeatCount;
                }
                return 1;
            }
        }

        public Int32 Once
        {
            get
            {
                return m_iOnce;
            }
        }

        public CWaveForm()
        {
        }

        private void Reset()
        {
            m_Pairs.Clear();
            m_wCarrier = 0;
            m_uiTotalTime = 0;
        }

        private void ExtractCCF()
        {
            Reset();
            // Tokens may be separated by spaces, commas, tabs or line breaks. Empty tokens from
            // repeated separators are skipped.
            char[] Separators = { ' ', ',', '\t', '\n', '\r' };
            string[] Splits = m_sCCF.Split(Separators);

            Int32 Count = 0;
            string StrHex = "";

            CWaveFormPair NewPair = new CWaveFormPair();

            foreach (string Split in Splits)
            {
                StrHex = Split.Replace('\r', ' ');
                StrHex = StrHex.Replace('\n', ' ');
                if (StrHex.Trim().Length == 0)
                {
                    continue;
                }

                // Every token is parsed as hex, so a non-hex token throws after any earlier pairs
                // have already been added.
                Int32 Value = Int32.Parse(StrHex, System.Globalization.NumberStyles.AllowHexSpecifier);
                switch (Count)
                {
                    // Only format 0 is accepted.
                    case 0:
                        m_iFormatID = Value;
                        if (m_iFormatID != 0)
                        {
                            throw (new Exception("Invalid CCF format. Only raw formats currently supported."));
                        }
                        break;

                    case 1:
                        m_iFreqDivider = Value;
                        if (m_iFreqDivider != 0)
                        {
                            // e.g. divider 0x6D (109) gives 4145146 / 109 = 38028, stored
                            // truncated to 16 bits.
                            m_wCarrier = (UInt16)(MajorFrequency / m_iFreqDivider);
                        }
                        else
                        {
                            m_wCarrier = 0;
                        }
                        break;

                    case 2:
                        m_iOnce = Value;
                        break;

                    case 3:
                        m_iRepeat = Value;
                        break;

                    // From the fifth token on, even positions start a new pair with its on time,
                    // and odd positions fill its off time and add the pair. A final on time with
                    // no off time after it is counted in the total but never added. Each duration
                    // is value / carrier × 1000000, e.g. 0x10 at carrier 38028 gives 420.
                    default:
                        if ((Count & 0x01) > 0)
                        {
                            NewPair.Off = (UInt32)(((1.0 / m_wCarrier) * (UInt32)Value) * 1000000);
                            m_Pairs.Add(NewPair);
                            m_uiTotalTime += NewPair.Off;
                        }
                        else
                        {
                            NewPair = new CWaveFormPair();
                            NewPair.On = (UInt32)(((1.0 / m_wCarrier) * (UInt32)Value) * 1000000);
                            m_uiTotalTime += NewPair.On;
                        }
                        break;
                }

                Count++;
            }
        }

        public void ExtractIRCommand(TIRCommand_Captured irCommand)
        {
            Reset();
            if (irCommand.Carrier > 0)
            {
                // Here m_wCarrier only holds the ratio used to derive the divider; ExtractCCF at
                // the end resets it and recomputes the carrier from that divider. e.g. carrier 48
                // gives 38400, a divider of 4145146 / 38400 = 107 (006b), and a final carrier of
                // 38739.
                m_wCarrier = (ushort)(1843200 / irCommand.Carrier);
            }
            else
            {
                m_wCarrier = 1; // there really should not be a 0 carrier, but this is done to avoid divide by zero
            }

            // Durations are scaled by this factor before they go into the text, e.g. an on time of
            // 600 at ratio 38400 becomes 100.
            double carrierMultiplier = m_wCarrier / 230400.0;

            m_iOnce = irCommand.RepeatPoint;
            // The repeat field counts the segments that follow the repeat point.
            m_iRepeat = irCommand.TimeSeg.Count - m_iOnce;
            m_iFreqDivider = MajorFrequency / m_wCarrier;

            // Header fields are lowercase four-digit hex separated by single spaces. This keeps
            // the once count at characters 10 to 13, where the repeat-editing methods expect it.
            m_sCCF = string.Format("0000 {0:x4} {1:x4} {2:x4}", m_iFreqDivider, m_iOnce, m_iRepeat);
            CWaveFormPair C;
            foreach (TTimeSegments_Captured t in irCommand.TimeSeg)
            {
                C = new CWaveFormPair();
                C.Off = (UInt32)(((double)(t.OffTime) * carrierMultiplier));
                C.On = (UInt32)(((double)(t.OnTime) * carrierMultiplier));

                m_sCCF += string.Format(" {0:x4} {1:x4}", C.On, C.Off);
            }

            ExtractCCF();
        }

        public void ExtractIRCommand(TIRCommand irCommand)
        {
            Reset();
            if (irCommand.Carrier > 0)
            {
                m_wCarrier = (ushort)( 1843200.0 / irCommand.Carrier);
            }
            else
            {
                m_wCarrier = 1; // there really should not be a 0 carrier, but this is done to avoid divide by zero
            }

            double carrierMultiplier = m_wCarrier / 230400.0;

            // The once count comes from RepeatOffset. m_iRepeat is not assigned in this overload,
            // so the header's fourth field uses its current value.
            m_iOnce = irCommand.RepeatOffset;
            m_iFreqDivider = MajorFrequency / m_wCarrier;

            m_sCCF = string.Format("0000 {0:x4} {1:x4} {2:x4}", m_iFreqDivider, m_iOnce, m_iRepeat);

            // TimesString begins with ':', so the first split element is skipped. Each entry holds
            // a seven-digit on time followed by a seven-digit off time, as written by
            // Convert_To_TIR_Command.
            string[] Times = irCommand.TimesString.Split(':');
            int[] Ons = new int[Times.Length - 1];
            int[] Offs = new int[Times.Length - 1];

            int i;
            for (i = 0; i < Times.Length - 1; i++)
            {
                Ons[i] = Convert.ToInt32(Times[i + 1].Substring(0, 7));
                Offs[i] = Convert.ToInt32(Times[i + 1].Substring(7, 7));
                Ons[i] = (int)(Ons[i] * carrierMultiplier);
                Offs[i] = (int)(Offs[i] * carrierMultiplier);
            }

            // Each segment number indexes the times table. Durations that scale to 0 are written
            // as 8.
            string[] Segments = irCommand.SegmentsString.Split(':');
            int ts;
            for (i = 1; i < Segments.Length; i++)
            {
                ts = Convert.ToInt32(Segments[i].Trim());
                int TimeOn = Ons[ts]; 
                int TimeOff = Offs[ts];
                if (TimeOn == 0)
                    TimeOn = 8;
                if (TimeOff == 0)
                    TimeOff = 8;

                m_sCCF += string.Format(" {0:x4} {1:x4}", TimeOn, TimeOff);
            }

            ExtractCCF();
        }

        public Boolean Read(CHLFile File)
        {
            // A failed read closes the file and returns false. On success the file is left open
            // for the caller.
            if (!File.ReadString(ref m_sCCF))
            {
                File.Close();
                return false;
            }

            Reset();

            Int32 cPairs = 0;
            if (!File.ReadInt(ref cPairs))
            {
                File.Close();
                return false;
            }

            // The pairs read here are added and then dropped, because ExtractCCF clears m_Pairs
            // and rebuilds them from the CCF text. The loop still reads through the file's pair
            // data.
            for (Int32 nPair = 0; nPair < cPairs; nPair++)
            {
                UInt32 On = 0;
                UInt32 Off = 0;

                if (!File.ReadDWORD(ref On))
                {
                    File.Close();
                    return false;
                }

                if (!File.ReadDWORD(ref Off))
                {
                    File.Close();
                    return false;
                }

                CWaveFormPair NewPair = new CWaveFormPair(On, Off);
                m_Pairs.Add(NewPair);
            }
            ExtractCCF();
            return true;
        }

        public Boolean Write(CHLFile File)
        {
            // An empty waveform is saved as a header with no pairs.
            if (m_sCCF == null || m_sCCF == "")
            {
                m_sCCF = "0000 0065 0000 0000";
            }

            if (!File.WriteString(m_sCCF))
            {
                File.Close();
                return false;
            }

            Int32 tPairs = m_Pairs.Count;
            if (!File.WriteInt(tPairs))
            {
                File.Close();
                return false;
            }

            foreach (CWaveFormPair wfPair in m_Pairs)
            {
                if (!File.WriteDWORD(wfPair.On))
                {
                    File.Close();
                    return false;
                }

                if (!File.WriteDWORD(wfPair.Off))
                {
                    File.Close();
                    return false;
                }
            }

            return true;
        }

        public List<CWaveFormPair> Pairs
        {
            get
            {
                return m_Pairs;
            }
        }

        public void IncrementRepeat()
        {
            // A once count at or past the pair count restarts at 0. It then grows only while it
            // stays below the pair count minus one, e.g. with 5 pairs it stops at 4.
            if (m_Pairs.Count <= m_iOnce)
                m_iOnce = 0;
            if (m_Pairs.Count > (m_iOnce + 1))
                m_iOnce++;

            // The length check ensures the third header field exists before characters 10 to 13
            // are replaced.
            if (m_sCCF.Length > 14)
            {
                string b = string.Format("{0:x4}", m_iOnce);
                m_sCCF = m_sCCF.Remove(10, 4);
                m_sCCF = m_sCCF.Insert(10, b);
            }
        }

        public void DecrementRepeat()
        {
            // Applies the same clamp as IncrementRepeat, then stops at 0.
            if (m_Pairs.Count <= m_iOnce)
                m_iOnce = 0;
            if (m_iOnce > 0)
                m_iOnce--;

            if (m_sCCF.Length > 14)
            {
                string b = string.Format("{0:x4}", m_iOnce);
                m_sCCF = m_sCCF.Remove(10, 4);
                m_sCCF = m_sCCF.Insert(10, b);
            }
        }

        public void CopyPreamble(int preamble)
        {
            // A preamble that is not below the pair count minus one leaves the once count
            // unchanged, though the text field is still rewritten.
            if (m_Pairs.Count > (preamble + 1))
                m_iOnce = preamble;

            if (m_sCCF.Length > 14)
            {
                string b = string.Format("{0:x4}", m_iOnce);
                m_sCCF = m_sCCF.Remove(10, 4);
                m_sCCF = m_sCCF.Insert(10, b);
            }
        }

        public void CopyRepeat(int repeat)
        {
            // Only the transmit repeat count changes; the CCF text is untouched.
            repeatCount = repeat;
        }

    }
}
