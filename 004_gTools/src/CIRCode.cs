/*
 * Holds one infrared command and moves it to and from a CHLFile. The command has an ID, a name, a
 * proprietary value, a repeat count, a carrier, a function code and two waveforms. Read loads the
 * fields in a fixed order, and the file's schema number decides which fields are present and how
 * wide they are. Write saves the same fields in the order Read expects for schema 495 or later.
 * Both methods close the file and return false on the first failed step. The repeat count is
 * mirrored into both waveforms whenever it is loaded or set.
 */
using SyroTix;

namespace gTools
{
    // remote control or device IR code
    // note: there may be a second IR channel   for l2
    public class CIRCode
    {
        
        public CIRCode()
        {
        }

        // init the class w/a override from the provided struct
        public CIRCode(TIRCommand command)
        {
            // Only WaveForm0 is filled from the command, and WaveForm1 keeps its default instance.
            Name = command.Name;

            // extract base waveform
            WaveForm0.ExtractIRCommand(command);
        }

		/// <summary>
		/// Fields are read in the same order Write emits them. If a step fails, the file is closed
		/// and false is returned, but the fields read before that step keep their new values.
		/// </summary>
		public bool Read(CHLFile file, int iSchema)
        {
			if (!file.ReadInt(ref m_iID)) 
			{
				// read error
				file.Close();
				return false;
            }
			    
			if (!file.ReadString(ref m_sName))
			{
				// read error
				file.Close();
				return false;
			}

            // Schemas older than 495 have no proprietary field, so it is reset to 0 and does not
            // keep a value from an earlier read.
            if(iSchema >= 495)
            {
                if(!file.ReadInt(ref m_iProprietary))
                {
                    file.Close();
                    return false;
                }
            }
            else
                m_iProprietary = 0;

            if (!file.ReadWORD(ref m_wNRepeat))
            {
	            // read error
	            file.Close();
	            return false;
            }
		    
            // From schema 354 the carrier is stored as an int. Older files store it as a 16-bit
            // word, which is widened here; for example, a stored word of 38000 gives m_iCarrier =
            // 38000.
            if (iSchema >= 354)
            {
                if (!file.ReadInt(ref m_iCarrier))
                {
                    // read error
                    file.Close();
                    return false;
                }
            }
            else
            {
                ushort w = 0;

                if (!file.ReadWORD(ref w))
                {
                    // read error
                    file.Close();
                    return false;
                }

                m_iCarrier = w;
            }

            if (!file.ReadWORD(ref m_wFunction))
            {
	            // read error
	            file.Close();
	            return false;
            }
		    
            if (!m_pWaveForm0.Read(file))
            {
	            // read error
	            file.Close();
	            return false;
            }

            if (!m_pWaveForm1.Read(file))
            {
	            // read error
	            file.Close();
	            return false;
            }
		    		    
            // copy to waveforms
		    m_pWaveForm0.TransmitRepeatCount = m_wNRepeat;
		    m_pWaveForm1.TransmitRepeatCount = m_wNRepeat;

		    return true;
        }

        public bool Write(CHLFile file) 
        {
            // write everything out including waveforms
            if (!file.WriteInt(m_iID))
            {
                // write error
                file.Close();
                return false;
            }

            if (!file.WriteString(m_sName))
            {
                // write error
                file.Close();
                return false;
            }

            if (!file.WriteInt(m_iProprietary))
            {
                // write error
                file.Close();
                return false;
            }

            // The repeat count is taken from WaveForm0 rather than m_wNRepeat and cast to 16 bits
            // to match the word that Read expects.
            if (!file.WriteWORD((ushort)m_pWaveForm0.TransmitRepeatCount))
            {
                // write error
                file.Close();
                return false;
            }

            if (!file.WriteInt(m_iCarrier))
            {
                // write error
                file.Close();
                return false;
            }

            if (!file.WriteWORD(m_wFunction))
            {
                // write error
                file.Close();
                return false;
            }

            if (!m_pWaveForm0.Write(file))
            {
                // write error
                file.Close();
                return false;
            }

            if (!m_pWaveForm1.Write(file))
            {
                // write error
                file.Close();
                return false;
            }

            return true;

        }
        private string m_sName = "???";
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public ushort Function
        {
            get { return m_wFunction; }
            set { m_wFunction = value; }
        }

        public int Carrier
        {
            get { return m_iCarrier; }
        }

        public ushort NRepeat
        {
            get { return m_wNRepeat; }
            // Keeps both waveforms' transmit counts in step with the stored repeat count.
            set
            {
                m_wNRepeat = value;
                m_pWaveForm0.TransmitRepeatCount = value;
                m_pWaveForm1.TransmitRepeatCount = value;
            }
        }

        public CWaveForm WaveForm0
        {
            get { return m_pWaveForm0; }
        }

        public CWaveForm WaveForm1
        {
            get { return m_pWaveForm1; }
        }

        /// <summary>
        /// Reports toggling whenever the second waveform has at least one pair.
        /// </summary>
        public bool IR_Toggling
        {
            get
            {
                if (m_pWaveForm1.nPairs > 0) return true;
                else return false;
            }
        }

        bool m_bCodeEditable = true;

        public bool GetCodeEditable
        {
            get { return m_bCodeEditable; }
        }

        public void SetCodeEditable(bool bEditable)
        {
            m_bCodeEditable = bEditable;
        }

        #region member data

        private int m_iID;

        private int m_iProprietary;

        public int Proprietary
        {
            get { return m_iProprietary; }
        }

        /// <summary>
        /// Stays 32767 until it is set through Function or replaced by Read.
        /// </summary>
        private ushort m_wFunction = 32767;

        private ushort m_wNRepeat;

        private int m_iCarrier;

        private CWaveForm m_pWaveForm0 = new CWaveForm();

        private CWaveForm m_pWaveForm1 = new CWaveForm();

        #endregion

    }
}
