/*
 * Shows a borderless, top-most, centred start-up form that fades in, lets the user toggle the
 * on-line check box until SetCheck freezes it, and fades out and disposes the form in Fadeout.
 * ShowSplash must run first; before it, and after Fadeout, SetCheck and Fadeout return at once
 * because Splash is null. Check starts true, so GetCheck gives true until SetCheck reads the box.
 * Both fades block their thread with Thread.Sleep, and Fadeout also sleeps out whatever remains of
 * the minimum display time.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// The start-up splash. Its check box chooses the on-line library check: it can be changed
    /// until SetCheck latches it, and GetCheck returns the latched value (true = on-line).
    /// </summary>
    public static class TSplash
    {
        private static Form Splash;
        private static CheckBox cb_Check;
        private static Label lb_Status;
        /// <summary>
        /// Default for the check box and for GetCheck before SetCheck runs.
        /// </summary>
        private static bool Check = true;
        private static int FadeTime;
        private static DateTime ShowUntil;

        /// <summary>
        /// fadeTime is the fade in/out time in ms; the splash stays at least minimumSeconds.
        /// </summary>
        public static void ShowSplash(int fadeTime, int minimumSeconds)
        {
            FadeTime = fadeTime;
            // Counted from the start of the fade-in, so the fade time is part of the minimum.
            ShowUntil = DateTime.Now.AddSeconds(minimumSeconds);
            Splash = new Form();
            Splash.FormBorderStyle = FormBorderStyle.None;
            Splash.StartPosition = FormStartPosition.CenterScreen;
            Splash.ClientSize = new Size(420, 180);
            Splash.BackColor = Color.FromArgb(200, 199, 198);
            Splash.ShowInTaskbar = false;
            Splash.TopMost = true;
            Label title = new Label();
            title.Text = "g!Tools";
            title.Font = new Font("Tahoma", 28f, FontStyle.Bold);
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.SetBounds(0, 20, 420, 60);
            lb_Status = new Label();
            lb_Status.Text = "Starting...";
            lb_Status.TextAlign = ContentAlignment.MiddleCenter;
            lb_Status.SetBounds(0, 90, 420, 24);
            cb_Check = new CheckBox();
            cb_Check.Text = "Check the library status on line";
            cb_Check.Checked = Check;
            cb_Check.SetBounds(110, 130, 240, 24);
            Splash.Controls.AddRange(new Control[] { title, lb_Status, cb_Check });
            // Shown fully transparent so the form does not flash at full opacity before the
            // fade-in.
            Splash.Opacity = 0;
            Splash.Show();
            Fade(0, 1);
        }

        public static void SetCheck()
        {
            if (Splash == null)
            {
                return;
            }
            // Lets a click made while the program was busy reach the check box first.
            Application.DoEvents();
            Check = cb_Check.Checked;
            // Disabled so later clicks cannot change the latched value.
            cb_Check.Enabled = false;
            lb_Status.Text = Check ? "Checking the library status..." : "Loading the libraries...";
            Splash.Refresh();
        }

        public static bool GetCheck()
        {
            return Check;
        }

        public static void Fadeout()
        {
            if (Splash == null)
            {
                return;
            }
            // Invoke waits for the form's thread, so a caller on another thread blocks until the
            // splash is gone.
            if (Splash.InvokeRequired)
            {
                Splash.Invoke(new MethodInvoker(Fadeout));
                return;
            }
            TimeSpan wait = ShowUntil - DateTime.Now;
            if (wait > TimeSpan.Zero)
            {
                Thread.Sleep(wait);
            }
            Fade(1, 0);
            Splash.Close();
            Splash.Dispose();
            // Cleared so repeated Fadeout or SetCheck calls return without touching the disposed
            // form.
            Splash = null;
        }

        private static void Fade(double from, double to)
        {
            for (int step = 1; step <= 10; step++)
            {
                // Ten even steps that end exactly at the target: fading in, step 3 gives 0.3.
                // FadeTime / 10 is integer division, so FadeTime 500 sleeps 50 ms a step and
                // anything below 10 sleeps not at all.
                Splash.Opacity = from + (to - from) * step / 10;
                // Repaints now, since this loop keeps the message queue from painting.
                Splash.Refresh();
                Thread.Sleep(FadeTime / 10);
            }
        }
    }
}
