using System.Windows.Forms;

namespace beldazo.TumbnailDotnet
{
    /// <summary>
    /// Follows the usual event shape of a sender plus an event-args object.
    /// </summary>
    public delegate void ThumbnailControllerEventHandler(object sender, ThumbnailControllerEventArgs e);
}
