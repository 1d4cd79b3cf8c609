namespace gTools
{
    /// <summary>
    /// One on/off pair of an IR waveform, both times in microseconds.
    /// </summary>
    public class CWaveFormPair
    {
        public uint On;
        public uint Off;

        public CWaveFormPair()
        {
        }

        public CWaveFormPair(uint on, uint off)
        {
            On = on;
            Off = off;
        }
    }
}
