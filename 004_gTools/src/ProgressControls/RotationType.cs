using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ProgressControls
{
    /// <summary>
    /// The values are +1 and -1, so casting to int gives the direction as a sign.
    /// </summary>
    public enum RotationType
    {
        // Summary:
        //     Rotates clockwise
        Clockwise = 1,
        //
        // Summary:
        //     Rotates counter-clockwise
        CounterClockwise = -1,
    }
}
