// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// TitleBar is a caption strip: a Control that paints its Text on its BackColor. The callers set
// only BackColor (dark grey), Text, TextAlignment, MouseOverColor and Font, so the text is white
// unless ForeColor is set.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public class TitleBar : Control
    {
        private StringAlignment textAlignment = StringAlignment.Near;
        private Color mouseOverColor = Color.Empty;
        private bool mouseOver;

        public TitleBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            ForeColor = Color.White;
        }

        /// <summary>Horizontal placement of the text; it is always centred vertically.</summary>
        public StringAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                Invalidate();
            }
        }

        /// <summary>Background while the mouse is over the bar; Color.Empty keeps BackColor.</summary>
        public Color MouseOverColor
        {
            get { return mouseOverColor; }
            set
            {
                mouseOverColor = value;
                Invalidate();
            }
        }

        protected override Size DefaultSize => new Size(150, 23);

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOver = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = mouseOver && !mouseOverColor.IsEmpty ? mouseOverColor : BackColor;
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            var format = new StringFormat
            {
                Alignment = textAlignment,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.NoWrap,
            };
            Rectangle text = Rectangle.Inflate(ClientRectangle, -4, 0);
            using (format)
            using (var brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, brush, text, format);
            }
            base.OnPaint(e);
        }
    }
}
