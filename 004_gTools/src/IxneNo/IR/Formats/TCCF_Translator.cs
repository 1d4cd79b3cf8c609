/*
 * Parses a raw-format IR code (format ID 0) written as hex words into two arrays of pulse counts,
 * a once-sent part and a repeat part, and turns each count into a duration. FromString reads the
 * four-word header, sizes Signals from it and from the token count, fills the arrays, checks how
 * many slots were filled and then calls ConvertToRawTimes, which rebuilds OncePulses and
 * RepeatPulses with their totals. ToString writes Signals back out as hex words. FreqDivider and
 * CarrierFrequency are two views of one setting, and each setter recomputes the other. Signals
 * holds null arrays until FromString runs, so ToString and ConvertToRawTimes need it to run first.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace IxneNo.IR.Formats
{
    public class TCCF_Translator
    {
        /// <summary>
        /// Divided by either the divider or the carrier frequency to get the other one; integer
        /// division truncates, so a divider of 100 gives a carrier of 41451.
        /// </summary>
        public const int MajorFrequency = 4145146;
        public Int32 FormatID;
        public Int32 _freqDivider;// Carrier Frequency Divider. 
        public Int32 _carrierFreq;

        public ArrayList OncePulses;
        public Double TotalOncePulse;
        public ArrayList RepeatPulses;
        public Double TotalRepeatPulse;
        /// <summary>
        /// Index 0 holds the once-sent counts and index 1 the repeat counts, as flat arrays whose
        /// length is twice the pair count that ToString writes.
        /// </summary>
        public short[][] Signals = new short[2][];

        public Int32 FreqDivider
        {
            get { return _freqDivider; }
            set
            {
                _freqDivider = value;
                // A zero divider sets the carrier to 0 instead of dividing by zero;
                // CarrierFrequency guards a zero carrier the same way.
                if (_freqDivider != 0)
                {
                    _carrierFreq = MajorFrequency / _freqDivider;
                }
                else
                {
                    _carrierFreq = 0;
                }
            }
        }

        public Int32 CarrierFrequency
        {
            get { return _carrierFreq; }
            set
            {
                _carrierFreq = value;
                if (_carrierFreq != 0)
                {
                    _freqDivider = MajorFrequency / _carrierFreq;
                }
                else
                {
                    _freqDivider = 0;
                }
            }
        }

        public String StringDelimiter = " ";

        public TCCF_Translator()
        {
            RepeatPulses = new ArrayList();
            OncePulses = new ArrayList();
        }
        public TCCF_Translator(String ccfIrCode)
        {
            RepeatPulses = new ArrayList();
            OncePulses = new ArrayList();
            // Trims first, because empty tokens from outer whitespace would still count toward
            // splitCode.Length and enlarge the arrays.
            FromString(ccfIrCode.Trim());
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Format(FormatID));
            sb.Append(Format(FreqDivider));
            // Pair counts come from the array lengths rather than the parsed header, so unfilled
            // trailing slots are written out as 0000 words too.
            sb.Append(Format(Signals[0].Length / 2));
            sb.Append(Format(Signals[1].Length / 2));
            for (int i = 0; i < Signals[0].Length; i++)
            {
                // A delimiter follows every word except the very last one, which is the last once
                // word only when there is no repeat data.
                sb.Append(Format(Signals[0][i], (Signals[1].Length > 0 || i < Signals[0].Length - 1)));
            }

            for (int i = 0; i < Signals[1].Length; i++)
            {
                sb.Append(Format(Signals[1][i], (i < Signals[1].Length - 1)));
            }
            return sb.ToString();
        }

        string Format (Int32 thisValue)
        {
            return Format(thisValue, true);
        }
        string Format(Int32 thisValue, Boolean useDelimiter)
        {
            // X4 pads to at least four uppercase hex digits, so 109 becomes 006D; larger values
            // are printed in full.
            return String.Format("{0:X4}{1}", thisValue, (useDelimiter? StringDelimiter : ""));
        }

        public void FromString(String ccfIrCode)
        {
            char[] delimiters = { ' ', ',', '\t', '\n', '\r' };
            // Consecutive delimiters produce empty tokens; they are skipped below but still count
            // in splitCode.Length, which sizes the arrays.
            String[] splitCode = ccfIrCode.Split(delimiters);
            int index = 0;
            string sTemp = "";
            int IRLedFlashIndex = 0;
            int repeatIndex = 0;


            Signals[0] = new short[0];
            Signals[1] = new short[0];
            //Some CCF codes hava an invalid Second Signal Pair Length.
            bool singleSignalOveride = false;

            foreach (string s in splitCode)
            {
                sTemp = s.Replace('\r', ' ');
                sTemp = sTemp.Replace('\n', ' ');
                if (sTemp.Trim().Length != 0)
                {
                    // Each token is read as hex without a prefix; a token that is not hex makes
                    // Int32.Parse throw a FormatException.
                    Int32 val = Int32.Parse(sTemp, System.Globalization.NumberStyles.AllowHexSpecifier);
                    switch (index)
                    {
                        case 0: // ID. 
                            FormatID = val;
                            if (FormatID != 0)
                            {
                                throw new Exception("Invalid CCF format. Only raw formats currently supported.");
                            }
                            break;
                        case 1: //FrequencyDivider;
                            this.FreqDivider = val;
                            break;
                        case 2: // OncePairLength;
                            if (val > 0)
                            {
                                Signals[0] = new short[val * 2];
                                // The repeat array gets every token not claimed by the once part,
                                // header included, so it has four more slots than a tightly
                                // written code needs: 12 tokens with a once length of 2 give 4
                                // once slots and 8 repeat slots for 4 repeat words.
                                Signals[1] = new short[splitCode.Length - (val * 2)];
                            }
                            else
                            {
                                // With no once part, all data goes into Signals[0], sized by the
                                // full token count, and Signals[1] stays empty.
                                Signals[0] = new short[splitCode.Length];
                                singleSignalOveride = true;
                            }
                            break;
                        // The repeat size comes from the token count; a zero repeat pair length
                        // defines a single signal only (a code with no repeat).
                        case 3: // ReapetPairLength
                            singleSignalOveride |= (val == 0);
                            break;
                        default: // Data
                            if (IRLedFlashIndex < Signals[0].Length)
                            {
                                // Once-part values are cast to short, and anything zero or
                                // negative after the cast is stored as 0, whereas repeat values
                                // below are stored as cast.
                                if ((short)val > 0)
                                {
                                    Signals[0][IRLedFlashIndex] = (short)val;
                                }
                                else
                                {
                                    Signals[0][IRLedFlashIndex] = 0;
                                }
                                IRLedFlashIndex++;
                            }
                            else if (repeatIndex < Signals[1].Length)
                            {
                                Signals[1][repeatIndex++] = (short)val;
                            }
                            break;
                    }
                    index++;
                }
            }

            // Fails only if more than four once slots stay unfilled; with a once length of 2 it
            // cannot fire, since 0 + 4 < 4 is false.
            if (IRLedFlashIndex + 4 < Signals[0].Length)
            {
                throw new Exception("Invalid CCF ir format. First signal length too small.");
            }
            // The repeat array has the same four spare slots. If the formats defines a single
            // signal only, then don't use the second signal.
            if (repeatIndex + 4 < Signals[1].Length && !singleSignalOveride)
            {
                throw new Exception("Invalid CCF ir format. Repeat signal length too small.");
            }
            // Durations are rebuilt after each parse so that OncePulses and RepeatPulses match the
            // new Signals.
            ConvertToRawTimes();
        }

        public void ConvertToRawTimes()
        {
            // Clearing the lists and totals first lets this run again, for example after
            // CarrierFrequency changes, without piling up old entries.
            OncePulses.Clear();
            TotalOncePulse = 0;
            RepeatPulses.Clear();
            TotalRepeatPulse = 0;
            Double pulseTime;
            foreach (short pulse in Signals[0])
            {
                // Each count is multiplied by one carrier period, 1/CarrierFrequency; with a
                // carrier of 0 the period is infinite in double arithmetic, so a nonzero count
                // becomes infinity and a zero count NaN.
                pulseTime = ((1.0 / (double)_carrierFreq) * (double)pulse);
                OncePulses.Add(pulseTime);
                TotalOncePulse += pulseTime;
            }
            Double pulselen;
            foreach (short pulse in Signals[1])
            {
                pulselen = ((1.0 / (double)_carrierFreq) * (double)pulse);
                RepeatPulses.Add(pulselen);
                TotalRepeatPulse += pulselen;
            }
        }

    }
}
