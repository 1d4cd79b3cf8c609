// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// TabControl is a Control with a row of painted tabs along its top and its pages (Panels) docked
// in the rest; only the selected page is visible. HideTabsModes.HideAlways removes the tab row, so
// the page is chosen by code alone.

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>Look of the tabs. Only the tabbed-document look is used.</summary>
    public enum VisualAppearance
    {
        MultiDocument = 0,
    }

    /// <summary>
    /// The library also has modes that hide the tab row by its own logic (for example when only one
    /// page is present) or while the mouse is away; this stub has only these two fixed modes.
    /// </summary>
    public enum HideTabsModes
    {
        /// <summary>The tabs are shown (the default).</summary>
        ShowAlways = 0,
        /// <summary>The tabs are never shown.</summary>
        HideAlways = 1,
    }

    public delegate void SelectTabHandler(TabControl sender, TabPage oldPage, TabPage newPage);

    public class TabPage : Panel
    {
        private string title = "";

        public TabPage()
        {
            Dock = DockStyle.Fill;
            Visible = false;
        }

        /// <summary>Text of the page's tab.</summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value ?? "";
                Owner?.Invalidate();
            }
        }

        /// <summary>Shown over the tab when the control's TextTips is on.</summary>
        public string ToolTip { get; set; } = "";

        // Tab colours; Color.Empty means the default colour.
        public Color SelectBackColor { get; set; }

        public Color SelectTextColor { get; set; }

        public Color SelectTextBackColor { get; set; }

        public Color InactiveBackColor { get; set; }

        public Color InactiveTextColor { get; set; }

        public Color InactiveTextBackColor { get; set; }

        /// <summary>Whether this is the selected page of its TabControl; setting true selects it.</summary>
        public bool Selected
        {
            get { return Owner != null && Owner.SelectedTab == this; }
            set
            {
                if (value && Owner != null)
                {
                    Owner.SelectedIndex = Owner.TabPages.IndexOf(this);
                }
            }
        }

        internal TabControl Owner { get; set; }
    }

    public class TabControl : Control
    {
        private readonly ToolTip toolTip = new ToolTip();
        private TabPage selected;
        private HideTabsModes hideTabsMode;
        private VisualAppearance appearance;
        private TabPage tipPage;

        public TabControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            TabPages = new TabPageCollection(this);
        }

        /// <summary>Raised when the selected page changes.</summary>
        public event SelectTabHandler SelectionChanged;

        public TabPageCollection TabPages { get; }

        public VisualAppearance Appearance
        {
            get { return appearance; }
            set
            {
                appearance = value;
                Invalidate();
            }
        }

        public HideTabsModes HideTabsMode
        {
            get { return hideTabsMode; }
            set
            {
                hideTabsMode = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>Shows the page's ToolTip over its tab.</summary>
        public bool TextTips { get; set; }

        // Kept only: there is no docking frame and no page drop-down list.
        public bool OfficeDockSides { get; set; }

        public bool ShowDropSelect { get; set; }

        /// <summary>Index of the selected page, -1 when there is none. Out-of-range values are ignored.</summary>
        public int SelectedIndex
        {
            get { return selected == null ? -1 : TabPages.IndexOf(selected); }
            set
            {
                if (value >= 0 && value < TabPages.Count)
                {
                    SelectPage(TabPages[value]);
                }
            }
        }

        internal TabPage SelectedTab => selected;

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                int h = TabRowHeight;
                return new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h));
            }
        }

        protected override Size DefaultSize => new Size(200, 100);

        private int TabRowHeight => hideTabsMode == HideTabsModes.HideAlways ? 0 : Font.Height + 8;

        internal void SelectPage(TabPage page)
        {
            if (page == selected)
            {
                return;
            }
            TabPage old = selected;
            selected = page;
            if (page != null)
            {
                if (!page.SelectBackColor.IsEmpty)
                {
                    page.BackColor = page.SelectBackColor;
                }
                page.Visible = true;
            }
            if (old != null)
            {
                old.Visible = false;
            }
            Invalidate();
            SelectionChanged?.Invoke(this, old, page);
        }

        internal void PageAdded(TabPage page)
        {
            page.Owner = this;
            page.Visible = false;
            Controls.Add(page);
            if (selected == null)
            {
                SelectPage(page);
            }
            Invalidate();
        }

        internal void PageRemoved(TabPage page)
        {
            page.Owner = null;
            Controls.Remove(page);
            if (page == selected)
            {
                selected = null;
                SelectPage(TabPages.Count > 0 ? TabPages[0] : null);
            }
            Invalidate();
        }

        private Rectangle TabBounds(Graphics g, int index)
        {
            int x = 2;
            for (int i = 0; ; i++)
            {
                int w = TextRenderer.MeasureText(g, TabPages[i].Title, Font).Width + 16;
                if (i == index)
                {
                    return new Rectangle(x, 2, w, TabRowHeight - 2);
                }
                x += w;
            }
        }

        private TabPage TabAt(Point p)
        {
            if (TabRowHeight == 0 || p.Y >= TabRowHeight)
            {
                return null;
            }
            using (Graphics g = CreateGraphics())
            {
                for (int i = 0; i < TabPages.Count; i++)
                {
                    if (TabBounds(g, i).Contains(p))
                    {
                        return TabPages[i];
                    }
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TabPage page = e.Button == MouseButtons.Left ? TabAt(e.Location) : null;
            if (page != null)
            {
                SelectPage(page);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TabPage page = TextTips ? TabAt(e.Location) : null;
            if (page != tipPage)
            {
                tipPage = page;
                toolTip.SetToolTip(this, page?.ToolTip ?? "");
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int h = TabRowHeight;
            if (h == 0)
            {
                return;
            }
            e.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, Width, h);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, h - 1, Width, h - 1);
            for (int i = 0; i < TabPages.Count; i++)
            {
                TabPage page = TabPages[i];
                bool isSelected = page == selected;
                Rectangle r = TabBounds(e.Graphics, i);
                Color back = isSelected ? Or(page.SelectTextBackColor, SystemColors.Window) : Or(page.InactiveTextBackColor, SystemColors.Control);
                Color fore = isSelected ? Or(page.SelectTextColor, SystemColors.ControlText) : Or(page.InactiveTextColor, SystemColors.GrayText);
                using (var brush = new SolidBrush(back))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - (isSelected ? 0 : 1));
                TextRenderer.DrawText(e.Graphics, page.Title, Font, r, fore,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        private static Color Or(Color color, Color fallback) => color.IsEmpty ? fallback : color;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        public class TabPageCollection : Collection<TabPage>
        {
            private readonly TabControl owner;

            internal TabPageCollection(TabControl owner)
            {
                this.owner = owner;
            }

            public void AddRange(TabPage[] pages)
            {
                foreach (TabPage page in pages)
                {
                    Add(page);
                }
            }

            protected override void InsertItem(int index, TabPage item)
            {
                base.InsertItem(index, item);
                owner.PageAdded(item);
            }

            protected override void RemoveItem(int index)
            {
                TabPage page = this[index];
                base.RemoveItem(index);
                owner.PageRemoved(page);
            }

            protected override void ClearItems()
            {
                while (Count > 0)
                {
                    RemoveItem(Count - 1);
                }
            }

            protected override void SetItem(int index, TabPage item)
            {
                RemoveItem(index);
                InsertItem(index, item);
            }
        }
    }
}
