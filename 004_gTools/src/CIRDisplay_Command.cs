/*
 * Draws a waveform's on/off pairs across a panel, scaled to the panel width, and lets the user
 * drag over it to mark a run of pairs. Each paint recounts the pairs before the marked run and
 * inside it, and the CCF Code button passes those counts with the waveform to
 * CIRDisplay_Command_Edit. The preamble buttons change the waveform's repeat, and Transmit sends
 * it through a CIRDisplay_Test built from the serial port given to SetComPort. Edits raise
 * HIR_FileChange_Event. SetupControls must supply a config before mouse selection does anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SyroTix;

namespace gTools
{
    public partial class CIRDisplay_Command : UserControl
    {
        /// <summary>
        /// Raised after the CCF edit dialog returns OK and after each preamble change, so the owner
        /// can treat the waveform as modified.
        /// </summary>
        public event HIR_FileChange_Delegate HIR_FileChange_Event;

        CConfigData ConfigData;
        bool _partA = true;
        /// <summary>
        /// Null until SetComPort runs; until then Transmit does nothing.
        /// </summary>
        CIRDisplay_Test IR_Test;

        public bool PartA
        {
            get { return _partA; }
            set { _partA = value; }
        }
        CWaveForm SelectedWaveForm;
        public bool IsEmpty
        {
            get
            {
                if (SelectedWaveForm == null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Drawing surface recreated on each paint; the previous one is disposed first.
        /// </summary>
        Graphics g_pulse = null;
        Pen redPen = new Pen(Color.Red, 1);
        Pen blackPen = new Pen(Color.Black, 1);
        Pen greenPen = new Pen(Color.Green, 4);
        Pen bluePen = new Pen(Color.Blue, 1);
        Pen lightBluePen = new Pen(Color.LightBlue, 1);
        /// <summary>
        /// Mouse x positions of the drag, shifted by 5; -1 in both means no selection. Either may
        /// be the larger one, since a drag can go leftwards.
        /// </summary>
        int CCF_Start = -1;
        int CCF_End = -1;
        /// <summary>
        /// Computed by each paint: the number of pairs before the first selected pair, and the
        /// number of selected pairs.
        /// </summary>
        int CCF_Start_Pos = -1;
        int CCF_End_Pos = -1;
        SyroTix.CHLSerialPort ComPort;
        public CIRDisplay_Command()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each width is the duration's share of TotalTimeDouble times the drawable width, which is
        /// the panel width minus 15. On parts are filled blocks between y 25 and 50 with their edge
        /// at y 25; Off parts are lines at y 50.
        /// </summary>
        private void pl_DisplayWindow_Paint(object sender, PaintEventArgs e)
        {
            if (SelectedWaveForm != null)
            {
                CCF_Start_Pos = 0;
                CCF_End_Pos = 0;
                if (g_pulse != null)
                {
                    g_pulse.Dispose();
                }
                g_pulse = pl_DisplayWindow.CreateGraphics();

                double StartX = 5;
                double EndX = (double)pl_DisplayWindow.Width - 10;
                double totalTicks = SelectedWaveForm.TotalTimeDouble;

                double TotalWidth = EndX - StartX;
                double StartLineX = StartX;
                double EndLineX = StartX;
                int top = 50;
                int bottom = 25;
                int indexCount = 0;
                int repeatLineX = 0;
                int count = 0;
                foreach (CWaveFormPair pair in SelectedWaveForm.Pairs)
                {
                    // Once NRepeat pairs have been drawn, the x where the next pair starts is
                    // saved. From there on, unselected pairs turn black instead of blue, and a
                    // green bar at y 55 runs from that point to EndX. With NRepeat 0 this starts
                    // at the first pair, since that x is 5.
                    if (count == SelectedWaveForm.NRepeat)
                    {
                        repeatLineX = (int)EndLineX;
                    }
                    count++;

                    double widthPercent = ((double)pair.On / totalTicks);
                    double width = TotalWidth * widthPercent;
                    StartLineX = EndLineX;
                    EndLineX += width;
                    Pen usingPen = null;
                    SolidBrush fillBrush = null;
                    int selStart = 0;
                    int selEnd = 0;
                    // Normalizes a right-to-left drag.
                    if (CCF_Start > CCF_End)
                    {
                        selStart = CCF_End;
                        selEnd = CCF_Start;
                    }
                    else
                    {
                        selStart = CCF_Start;
                        selEnd = CCF_End;
                    }
                    // A pair counts as selected when the end of its On part lies inside the range.
                    // Example: On parts ending at x 20, 40, 60 and 80 with a selection of 30 to 65
                    // leave the first pair unselected (Start_Pos 1) and select the next two
                    // (End_Pos 2). The last pair is not counted, since CCF_End_Pos is no longer 0,
                    // giving "1 - 2". With no selection (-1 to -1) no pair matches, so Start_Pos
                    // equals the pair count.
                    if (selStart <= EndLineX && selEnd >= EndLineX)
                    {
                        usingPen = lightBluePen;
                        fillBrush = new SolidBrush(Color.Green);
                        CCF_End_Pos++;
                    }
                    else
                    {
                        if (CCF_End_Pos == 0)
                        {
                            CCF_Start_Pos++;
                        }
                        if (repeatLineX > 0)
                        {
                            usingPen = blackPen;
                            fillBrush = new SolidBrush(Color.Black);
                        }
                        else
                        {
                            usingPen = bluePen;
                            fillBrush = new SolidBrush(Color.Blue);
                        }
                    }
                    double rightSide = EndLineX;
                    // An On part narrower than 2 pixels is widened by 1 so it stays visible.
                    if (EndLineX - StartLineX < 2)
                    {
                        rightSide = EndLineX + 1;
                    }
                    g_pulse.FillRectangle(fillBrush, (int)StartLineX, bottom, (int)rightSide - (int)StartLineX, top - bottom);
                    g_pulse.DrawLine(usingPen, (int)StartLineX, top, (int)StartLineX, bottom);
                    g_pulse.DrawLine(usingPen, (int)StartLineX, bottom, (int)rightSide, bottom);

                    widthPercent = ((double)pair.Off / totalTicks);
                    width = TotalWidth * widthPercent;
                    StartLineX = EndLineX;
                    EndLineX += width;
                    g_pulse.DrawLine(usingPen, (int)StartLineX, bottom, (int)StartLineX, top);
                    g_pulse.DrawLine(usingPen, (int)StartLineX, top, (int)EndLineX, top);

                    indexCount++;
                    indexCount++;
                }
                if (repeatLineX > 0)
                {
                    g_pulse.DrawLine(greenPen, repeatLineX, top + 5, (int)EndX, (int)top + 5);
                }

                // label2 is hidden by the designer, so these counts are written but not shown by
                // default.
                DisplayStatus(this.CCF_Start_Pos.ToString() + "  -  " + this.CCF_End_Pos.ToString());

            }
        }

        /// <summary>
        /// Replaces the transmit helper on each call.
        /// </summary>
        public void SetComPort(CHLSerialPort cp)
        {
            ComPort = cp;
            IR_Test = new CIRDisplay_Test(ComPort);
        }

        /// <summary>
        /// Uses the counts from the most recent paint, so the selection must have been painted
        /// first. After the dialog, the selection is cleared whether or not it was accepted.
        /// Invalidating only a 1-pixel strip still runs the paint handler, which draws on its own
        /// CreateGraphics surface instead of e.Graphics, so the pairs are redrawn without the
        /// selection colours.
        /// </summary>
        private void bt_EditCCF_Click(object sender, EventArgs e)
        {
            DisplayStatus(this.CCF_Start_Pos.ToString() + "  -  " + this.CCF_End_Pos.ToString());

            if (SelectedWaveForm != null)
            {
                CIRDisplay_Command_Edit dlg = new CIRDisplay_Command_Edit(SelectedWaveForm, CCF_Start_Pos, CCF_End_Pos);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (HIR_FileChange_Event != null)
                    {
                        HIR_FileChange_Event();
                    }
                    this.Refresh();
                }
            }
            CCF_Start = -1;
            CCF_End = -1;
            Rectangle r = new System.Drawing.Rectangle(0, 0, pl_DisplayWindow.Width, 1);
            pl_DisplayWindow.Invalidate(r);
            pl_DisplayWindow.Update();
        }

        public CWaveForm GetWaveForm()
        {
            return SelectedWaveForm;
        }

        /// <summary>
        /// Transmit stays visible whatever editable is; the edit and preamble buttons follow it.
        /// </summary>
        public void SetControlState(bool editable)
        {
            bt_EditCCF.Visible = editable;
            bt_Test.Visible = true;
            bt_PreambleRight.Visible = editable;
            bt_PreambleLeft.Visible = editable;
        }

        /// <summary>
        /// Mode 0 hides every button and greys the control, panel and time label; mode 1 hides the
        /// buttons only. Modes 2, 3 and any other value leave them as they are. The config is
        /// stored in every case, and a non-null one enables mouse selection.
        /// </summary>
        public void SetupControls(int mode, CConfigData c)
        {
            ConfigData = c;
            switch (mode)
            {
                case 0:
                    {
                        bt_EditCCF.Visible = false;
                        bt_PreambleRight.Visible = false;
                        bt_PreambleLeft.Visible = false;
                        bt_Test.Visible = false;

                        this.BackColor = Color.FromArgb(230, 230, 230);
                        pl_DisplayWindow.BackColor = this.BackColor;
                        lb_TotalTime.BackColor = this.BackColor;
                    }
                    break;
                case 1:
                    {
                        bt_EditCCF.Visible = false;
                        bt_PreambleRight.Visible = false;
                        bt_PreambleLeft.Visible = false;
                        bt_Test.Visible = false;
                        break;
                    }
                case 2:
                case 3:
                    break;
            }
        }

        delegate void SetWaveForm_Callback(CWaveForm form);
        /// <summary>
        /// Callable from any thread: off the UI thread it re-invokes itself through Invoke, which
        /// blocks until the UI thread has run it. Clears the selection and repaints synchronously.
        /// A null form stops drawing, while the total-time label keeps its previous text.
        /// </summary>
        public void SetWaveForm(CWaveForm form)
        {
            if (lb_TotalTime.InvokeRequired)
            {
                SetWaveForm_Callback d = new SetWaveForm_Callback(SetWaveForm);
                this.Invoke(d, new object[] { form });
            }
            else
            {
                CCF_Start = -1;
                CCF_End = -1;
                SelectedWaveForm = form;
                if (SelectedWaveForm != null)
                {
                    this.lb_TotalTime.Text = SelectedWaveForm.TotalTime;
                }
                pl_DisplayWindow.Refresh();
            }
        }
        delegate void SetWaveForm1_Callback(CWaveForm form, bool partA);
        /// <summary>
        /// Same as SetWaveForm, and also stores the PartA flag.
        /// </summary>
        public void SetWaveForm1(CWaveForm form, bool partA)
        {
            if (lb_TotalTime.InvokeRequired)
            {
                SetWaveForm1_Callback d = new SetWaveForm1_Callback(SetWaveForm1);
                this.Invoke(d, new object[] { form, partA });
            }
            else
            {
                CCF_Start = -1;
                CCF_End = -1;
                SelectedWaveForm = form;
                PartA = partA;
                if (SelectedWaveForm != null)
                {
                    this.lb_TotalTime.Text = SelectedWaveForm.TotalTime;
                }
                pl_DisplayWindow.Refresh();
            }
        }

        private void bt_Test_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void bt_Test_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing without a waveform or before SetComPort.
        /// </summary>
        private void bt_Test_Click(object sender, EventArgs e)
        {
            if (SelectedWaveForm != null)
            {
                if (IR_Test != null)
                {
                    IR_Test.Start(SelectedWaveForm);
                }
            }
        }

        delegate void DisplayStatus_Callback(string message);
        /// <summary>
        /// Marshals to the UI thread when called from another thread, the same way SetWaveForm
        /// does.
        /// </summary>
        private void DisplayStatus(string message)
        {
            if (label2.InvokeRequired)
            {
                DisplayStatus_Callback d = new DisplayStatus_Callback(DisplayStatus);
                this.Invoke(d, new object[] { message });
            }
            else
            {
                label2.Text = message;
            }
        }

        /// <summary>
        /// Pair widths scale with the panel width, so a resize needs a full redraw.
        /// </summary>
        private void CIRDisplay_Command_Resize(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// The next paint redraws the black/blue boundary from the waveform's NRepeat after the
        /// change. Invalidate only queues that paint, so the owner receives HIR_FileChange_Event
        /// before the redraw happens.
        /// </summary>
        private void bt_PreambleLeft_Click(object sender, EventArgs e)
        {
            if (SelectedWaveForm != null)
            {
                SelectedWaveForm.DecrementRepeat();
                pl_DisplayWindow.Invalidate();
                if (HIR_FileChange_Event != null)
                {
                    HIR_FileChange_Event();
                }
            }
        }

        private void bt_PreambleRight_Click(object sender, EventArgs e)
        {
            if (SelectedWaveForm != null)
            {
                SelectedWaveForm.IncrementRepeat();
                pl_DisplayWindow.Invalidate();
                if (HIR_FileChange_Event != null)
                {
                    HIR_FileChange_Event();
                }
            }
        }

        /// <summary>
        /// True between mouse down and mouse up, so moves only extend the selection while a button
        /// is held.
        /// </summary>
        bool CCF_Set = false;
        /// <summary>
        /// Nothing happens until SetupControls has stored a config. Start and end both take the
        /// click x, shifted left by the 5-pixel margin Paint uses for StartX, and Paint compares
        /// these values directly with its panel x positions. The 1-pixel invalidate followed by
        /// Update repaints immediately.
        /// </summary>
        private void pl_DisplayWindow_MouseDown(object sender, MouseEventArgs e)
        {
            if (ConfigData != null)
            {
                CCF_Start = e.X - 5;
                CCF_End = e.X - 5;
                CCF_Set = true;
                Rectangle r = new System.Drawing.Rectangle(0, 0, pl_DisplayWindow.Width, 1);
                pl_DisplayWindow.Invalidate(r);
                pl_DisplayWindow.Update();
            }
        }

        /// <summary>
        /// Fixes the end of the range and ends the drag. A click without movement leaves a
        /// zero-width range at one x.
        /// </summary>
        private void pl_DisplayWindow_MouseUp(object sender, MouseEventArgs e)
        {
            if (ConfigData != null)
            {
                CCF_End = e.X - 5;
                CCF_Set = false;

                Rectangle r = new System.Drawing.Rectangle(0, 0, pl_DisplayWindow.Width, 1);
                pl_DisplayWindow.Invalidate(r);
                pl_DisplayWindow.Update();
            }
        }

        /// <summary>
        /// Redraws after every move during a drag, so the selection colours follow the pointer.
        /// </summary>
        private void pl_DisplayWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (ConfigData != null)
            {
                if (CCF_Set)
                {
                    CCF_End = e.X - 5;
                    Rectangle r = new System.Drawing.Rectangle(0, 0, pl_DisplayWindow.Width, 1);
                    pl_DisplayWindow.Invalidate(r);
                    pl_DisplayWindow.Update();
                }
            }
        }
    }
}
