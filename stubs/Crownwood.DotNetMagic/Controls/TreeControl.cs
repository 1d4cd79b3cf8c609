// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// TreeControl is a Control hosting a docked System.Windows.Forms.TreeView. Node images go into an
// ImageList owned by the tree (equal pictures share one entry). Check boxes are drawn as state
// images, so each node can have one or not, as its CheckStates says. The selected node's text is
// drawn by the tree itself (OwnerDrawText) in SelectedBackColor / SelectedNoFocusBackColor.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>How nodes may be selected. The WinForms tree selects one node at a time, so
    /// Multiple and Alone behave like Single; LeafOnly refuses nodes that have child nodes.</summary>
    public enum SelectMode
    {
        Single = 0,
        Multiple = 1,
        LeafOnly = 2,
        Alone = 3,
    }

    public class TreeControl : Control
    {
        internal readonly TreeView TreeView;
        private readonly NodeCollection nodes;
        private readonly Dictionary<string, int> imageIndexes = new Dictionary<string, int>();
        private ImageList images;
        private bool expandingByCode;
        private Color selectedNoFocusBackColor = SystemColors.Control;
        private Color selectedBackColor = Color.Empty;

        public TreeControl()
        {
            TreeView = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = true,
                DrawMode = TreeViewDrawMode.OwnerDrawText,
                StateImageList = CreateCheckImages(),
            };
            nodes = new NodeCollection(null, this);

            TreeView.BeforeSelect += OnTreeBeforeSelect;
            TreeView.AfterSelect += OnTreeAfterSelect;
            TreeView.BeforeExpand += OnTreeBeforeExpandCollapse;
            TreeView.BeforeCollapse += OnTreeBeforeExpandCollapse;
            TreeView.NodeMouseClick += OnTreeNodeMouseClick;
            TreeView.KeyDown += OnTreeKeyDown;
            TreeView.MouseDown += OnTreeMouseDown;
            TreeView.DrawNode += OnTreeDrawNode;
            TreeView.GotFocus += (s, e) => TreeView.Invalidate();
            TreeView.LostFocus += (s, e) => TreeView.Invalidate();
            Controls.Add(TreeView);
        }

        public event CancelNodeEventHandler BeforeSelect;

        public event NodeEventHandler AfterSelect;

        /// <summary>Raised when the check state of a node in this tree changes.</summary>
        public event NodeEventHandler AfterCheck;

        public NodeCollection Nodes => nodes;

        public Node SelectedNode
        {
            get { return TreeView.SelectedNode?.Tag as Node; }
            set
            {
                // Selecting expands the node's parents; that is not the user expanding.
                expandingByCode = true;
                try
                {
                    TreeView.SelectedNode = value?.TreeNode;
                }
                finally
                {
                    expandingByCode = false;
                }
            }
        }

        /// <summary>With one selected node at a time, the focused node is the selected node.</summary>
        public Node FocusNode
        {
            get { return SelectedNode; }
            set { SelectedNode = value; }
        }

        /// <summary>Lets the user edit a node's text in place by clicking the selected node.</summary>
        public bool AutoEdit
        {
            get { return TreeView.LabelEdit; }
            set { TreeView.LabelEdit = value; }
        }

        /// <summary>When false, only code (Node.Expand) expands or collapses nodes.</summary>
        public bool CanUserExpandCollapse { get; set; } = true;

        public SelectMode SelectMode { get; set; } = SelectMode.Single;

        /// <summary>Background of the selected node while the tree has the focus; Color.Empty
        /// means the system highlight colour.</summary>
        public Color SelectedBackColor
        {
            get { return selectedBackColor; }
            set
            {
                selectedBackColor = value;
                TreeView.Invalidate();
            }
        }

        /// <summary>Background of the selected node while the tree does not have the focus;
        /// Color.Empty draws it like the other nodes.</summary>
        public Color SelectedNoFocusBackColor
        {
            get { return selectedNoFocusBackColor; }
            set
            {
                selectedNoFocusBackColor = value;
                TreeView.Invalidate();
            }
        }

        // Kept only: there is no hot tracking. Every caller sets these to Color.Empty (none).
        public Color HotBackColor { get; set; }

        public Color HotForeColor { get; set; }

        protected override Size DefaultSize => new Size(150, 150);

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            TreeView.Focus();
        }

        internal void RaiseAfterCheck(Node node)
        {
            AfterCheck?.Invoke(this, new NodeEventArgs(node));
        }

        internal void ExpandByCode(TreeNode tn)
        {
            expandingByCode = true;
            try
            {
                tn.Expand();
            }
            finally
            {
                expandingByCode = false;
            }
        }

        internal void BeginUpdateTree() => TreeView.BeginUpdate();

        internal void EndUpdateTree() => TreeView.EndUpdate();

        /// <summary>Shows the images of a node just added to this tree and of all nodes below it.</summary>
        internal void Attach(Node node)
        {
            ShowImage(node);
            foreach (Node child in node.Nodes)
            {
                Attach(child);
            }
        }

        internal void ShowImage(Node node)
        {
            int index = -1;
            if (node.Image != null)
            {
                index = ImageIndexOf(node.Image);
            }
            else if (images != null)
            {
                index = 0; // the blank image
            }
            node.TreeNode.ImageIndex = index;
            node.TreeNode.SelectedImageIndex = index;
        }

        private int ImageIndexOf(Image image)
        {
            if (images == null)
            {
                images = new ImageList
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    ImageSize = new Size(Math.Min(Math.Max(image.Width, 1), 256), Math.Min(Math.Max(image.Height, 1), 256)),
                };
                // Index 0 is blank, for nodes without an image.
                images.Images.Add(new Bitmap(images.ImageSize.Width, images.ImageSize.Height, PixelFormat.Format32bppArgb));
                TreeView.ImageList = images;
                TreeView.ImageIndex = 0;
                TreeView.SelectedImageIndex = 0;
            }
            string key = ImageKey(image);
            int index;
            if (!imageIndexes.TryGetValue(key, out index))
            {
                images.Images.Add(image);
                index = images.Images.Count - 1;
                imageIndexes.Add(key, index);
            }
            return index;
        }

        /// <summary>Size and pixels of an image. ImageList.Images[i] returns a new Bitmap on every
        /// call, so equal pictures are recognised by content, not by reference.</summary>
        private static string ImageKey(Image image)
        {
            Bitmap bmp = image as Bitmap;
            bool own = bmp == null;
            if (own)
            {
                bmp = new Bitmap(image);
            }
            try
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    byte[] pixels = new byte[Math.Abs(data.Stride) * data.Height];
                    Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                    return bmp.Width + "x" + bmp.Height + ":" + Convert.ToBase64String(pixels);
                }
                finally
                {
                    bmp.UnlockBits(data);
                }
            }
            finally
            {
                if (own)
                {
                    bmp.Dispose();
                }
            }
        }

        /// <summary>State images: 0 unchecked, 1 checked, 2 mixed (the CheckState values).</summary>
        private static ImageList CreateCheckImages()
        {
            var list = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            foreach (ButtonState state in new[] { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive })
            {
                var bmp = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    ControlPaint.DrawCheckBox(g, new Rectangle(1, 1, 13, 13), state | ButtonState.Flat);
                }
                list.Images.Add(bmp);
            }
            return list;
        }

        private void OnTreeBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            Node node = e.Node?.Tag as Node;
            if (node == null)
            {
                return;
            }
            if (SelectMode == SelectMode.LeafOnly && node.Nodes.Count > 0)
            {
                e.Cancel = true;
                return;
            }
            var args = new CancelNodeEventArgs(node);
            BeforeSelect?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            Node node = e.Node?.Tag as Node;
            if (node != null)
            {
                AfterSelect?.Invoke(this, new NodeEventArgs(node));
            }
        }

        private void OnTreeDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            bool focused = TreeView.Focused;
            Color back = focused ? (selectedBackColor.IsEmpty ? SystemColors.Highlight : selectedBackColor) : selectedNoFocusBackColor;
            if (!e.Node.IsSelected || back.IsEmpty || e.Bounds.Width <= 0 || e.Bounds.Height <= 0)
            {
                e.DrawDefault = true;
                return;
            }
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            Color fore = focused ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? TreeView.ForeColor : e.Node.ForeColor);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? TreeView.Font, e.Bounds, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
        }

        private void OnTreeBeforeExpandCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (!CanUserExpandCollapse && !expandingByCode)
            {
                e.Cancel = true;
            }
        }

        private void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left &&
                TreeView.HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage)
            {
                (e.Node?.Tag as Node)?.ToggleCheck();
            }
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            Node node = SelectedNode;
            if (e.KeyCode == Keys.Space && node != null && node.CheckStates != NodeCheckStates.None)
            {
                node.ToggleCheck();
                e.Handled = true;
            }
        }

        /// <summary>A right click selects the node under the mouse first (callers open context
        /// menus for SelectedNode), then MouseDown is raised on this control.</summary>
        private void OnTreeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode hit = TreeView.GetNodeAt(e.Location);
                if (hit != null)
                {
                    TreeView.SelectedNode = hit;
                }
            }
            OnMouseDown(e);
        }
    }
}
