/*
 * Holds one public integer field, Segment, with no methods or other state.
 */
using System.Windows.Forms;

namespace gTools
{
    public class TIRData_Entry
    {
        public int Segment;
    }
}
