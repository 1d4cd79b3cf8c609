using System.Windows.Forms;
using System.Drawing;

namespace HLUtilities
{
    /// <summary>
    /// Static class needed for MESSAGE BOX display in a Windows session (e.g. when called from a SERVICE)
    /// It creates a temporary Form and immediately moves it offscreen.
    /// MessageBox is then shown from that Form.
    /// After the Message Box is dismissed, the temporary Form is disposed of.
    /// </summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            return Show(message, title, buttons, MessageBoxIcon.None);
        }

        /// <summary>
        /// The host form is disposed only on the normal path; if MessageBox.Show throws, it is left
        /// open.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Create a host form that is a TopMost window which will be the 
            // parent of the MessageBox.
            Form topmostForm = new Form();
            // We do not want anyone to see our Host Form so 
            // we make it tiny and move it off screen.
            topmostForm.Size = new System.Drawing.Size(1, 1);
            // Manual start position is needed, or Windows places the form itself and ignores the
            // Location set below.
            topmostForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Rectangle rect = SystemInformation.VirtualScreen;
            // X is taken from the screen's bottom and Y from its right, so the host form lands
            // past the far corner of the virtual screen on both axes.
            topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
            topmostForm.Show();
            // Make sure this is the topmost form and that
            // the window will Focus in the current thread.
            topmostForm.Focus();
            // Show, Focus, BringToFront and TopMost come before MessageBox.Show, so the box opens
            // owned by a window already above the others.
            topmostForm.BringToFront();
            topmostForm.TopMost = true;
            // Show our MessageBox, assigning our Host Form as its owner.
            DialogResult result = MessageBox.Show(topmostForm, message, title, buttons, icon);
            // Clean up our Host Form.
            topmostForm.Dispose();
            // Pass the results back to the caller.
            return result;
        }
    }    
}
