/*
 * Shows a waveform's CCF text in a dialog, highlights the chosen pairs once the dialog appears,
 * and lets the user cut those pairs or edit the text by hand. SelectPairs, the cut and OK all
 * split the text with Words and join it again with single spaces, so a word's index maps directly
 * to a character offset. The index arithmetic expects four header words followed by two words per
 * pair. OK writes the text back only when its words differ from the stored code, and keeps the
 * dialog open when storing throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Edits the CCF text of a waveform. The pairs selected on the waveform (pairsBefore pairs
    /// precede them) are highlighted, and Cut removes them. OK stores the text when it changed
    /// and parses; a text that does not parse is refused.
    /// </summary>
    public class CIRDisplay_Command_Edit : Form
    {
        /// <summary>
        /// The waveform whose CCF property is read when the dialog opens and written on OK.
        /// </summary>
        private CWaveForm WaveForm;
        /// <summary>
        /// Number of pairs that come before the selection; the selection starts at pair index
        /// PairsBefore.
        /// </summary>
        private int PairsBefore;
        /// <summary>
        /// Number of selected pairs. A cut sets it to 0, so a later SelectPairs call would select
        /// nothing.
        /// </summary>
        private int PairCount;
        private TextBox tb_CCF;

        public CIRDisplay_Command_Edit(CWaveForm wf, int pairsBefore, int pairCount)
        {
            WaveForm = wf;
            PairsBefore = pairsBefore;
            PairCount = pairCount;
            tb_CCF = new TextBox();
            tb_CCF.Multiline = true;
            tb_CCF.ScrollBars = ScrollBars.Vertical;
            // Keeps the highlight visible while focus is on a button.
            tb_CCF.HideSelection = false;
            tb_CCF.Font = new Font(FontFamily.GenericMonospace, 9f);
            tb_CCF.Text = wf.CCF;
            tb_CCF.SetBounds(12, 12, 456, 180);
            Button bt_Cut = new Button();
            bt_Cut.Text = "Cut Selected Pairs";
            bt_Cut.Enabled = pairCount > 0;
            bt_Cut.SetBounds(12, 202, 130, 25);
            bt_Cut.Click += new EventHandler(bt_Cut_Click);
            Button bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.SetBounds(302, 202, 80, 25);
            bt_OK.Click += new EventHandler(bt_OK_Click);
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(388, 202, 80, 25);
            this.Controls.AddRange(new Control[] { tb_CCF, bt_Cut, bt_OK, bt_Cancel });
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(480, 238);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit CCF Code";
            // Deferred to Shown so that Select and ScrollToCaret act on a text box that is already
            // laid out.
            this.Shown += delegate { SelectPairs(); };
        }

        /// <summary>
        /// Word 4 + 2n is the on time of pair n, so the selection runs from word 4 + 2 * PairsBefore
        /// for 2 * PairCount words.
        /// </summary>
        private void SelectPairs()
        {
            List<string> words = Words(tb_CCF.Text);
            // Returns without selecting when no pair is chosen or the text has too few words.
            // Example: PairsBefore 2 and PairCount 3 need at least 4 + 2 * 5 = 14 words.
            if ((PairCount < 1) || (words.Count < 4 + 2 * (PairsBefore + PairCount)))
            {
                return;
            }
            string before = String.Join(" ", words.GetRange(0, 4 + 2 * PairsBefore).ToArray());
            string selected = String.Join(" ", words.GetRange(4 + 2 * PairsBefore, 2 * PairCount).ToArray());
            // The text is reflowed to single spaces first, so the lengths of the joined strings
            // match the offsets in the box.
            tb_CCF.Text = String.Join(" ", words.ToArray());
            // The + 1 skips the space that follows the last word before the selection.
            tb_CCF.Select(before.Length + 1, selected.Length);
            tb_CCF.ScrollToCaret();
        }

        private static List<string> Words(string text)
        {
            // Commas and all whitespace count as separators, and empty entries are dropped, so
            // runs of separators collapse.
            return new List<string>(text.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Removes the selected pairs; the once count (word 2) loses those that lay inside it.
        /// </summary>
        private void bt_Cut_Click(object sender, EventArgs e)
        {
            List<string> words = Words(tb_CCF.Text);
            // Leaves the text unchanged when it no longer holds the selected pairs.
            if (words.Count < 4 + 2 * (PairsBefore + PairCount))
            {
                return;
            }
            words.RemoveRange(4 + 2 * PairsBefore, 2 * PairCount);
            int once;
            // Word 2 is read as hexadecimal. If it does not parse, the cut is dropped and the box
            // keeps its old text.
            if (!int.TryParse(words[2], System.Globalization.NumberStyles.HexNumber, null, out once))
            {
                return;
            }
            // Only selected pairs that lie below the once count are removed from it. Example: once
            // 8, PairsBefore 6, PairCount 4 gives min(8, 10) - 6 = 2, so once becomes 6. With
            // PairsBefore 8 the result is max(0, 8 - 8) = 0, so nothing is removed.
            once -= Math.Max(0, Math.Min(once, PairsBefore + PairCount) - PairsBefore);
            // Written back as four lowercase hex digits.
            words[2] = once.ToString("x4");
            tb_CCF.Text = String.Join(" ", words.ToArray());
            PairCount = 0;
            ((Button)sender).Enabled = false;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            string original = WaveForm.CCF;
            string text = String.Join(" ", Words(tb_CCF.Text).ToArray());
            // Both sides are normalized, so changes in spacing or separators alone close the
            // dialog as Cancel. A null stored code compares as empty.
            if (text == String.Join(" ", Words(original ?? "").ToArray()))
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            try
            {
                // A text that does not parse is rejected by this setter throwing.
                WaveForm.CCF = text;
            }
            catch
            {
                try
                {
                    // Puts the previous code back. A failure while doing so is ignored, so the
                    // error message still appears.
                    WaveForm.CCF = original;
                }
                catch
                {
                }
                MessageBox.Show("The CCF code is not valid.", "Edit CCF Code", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Returns without setting DialogResult, so the dialog stays open for another try.
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
