namespace gTools
{
    /// <summary>
    /// One learned pulse in learner ticks (1/230400 s). A class, because the compression code
    /// changes the segments through foreach variables. average marks the segments that fall in the
    /// cluster being averaged.
    /// </summary>
    public class TTimeSegments_Captured
    {
        public int OnTime;
        public int OffTime;
        public bool average;
    }
}
