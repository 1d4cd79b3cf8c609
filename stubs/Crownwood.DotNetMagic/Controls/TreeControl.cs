// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// TreeControl is a Control hosting a docked System.Windows.Forms.TreeView. Node images go into an
// ImageList owned by the tree (equal pictures share one entry). Check boxes are drawn as state
// images, so each node can have one or not, as its CheckStates says.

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
        private Node lastSelected;
        private Color selectedNoFocusBackColor = SystemColors.Control;

        public TreeControl()
        {
            TreeView = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = true,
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
            set { TreeView.SelectedNode = value?.TreeNode; }
        }

        /// <summary>With one selected node at a time, the focused node is the selected node.</summary>
        public Node FocusNode
        {
            get { return SelectedNode; }
            set { SelectedNode = value; }
        }

        /// <summary>Lets the user edit a node's text in place (click a selected node, or F2).</summary>
        public bool AutoEdit
        {
            get { return TreeView.LabelEdit; }
            set { TreeView.LabelEdit = value; }
        }

        /// <summary>When false, only code (Node.Expand) expands or collapses nodes.</summary>
        public bool CanUserExpandCollapse { get; set; } = true;

        public SelectMode SelectMode { get; set; } = SelectMode.Single;

        /// <summary>Background of the selected node while the tree does not have the focus.</summary>
        public Color SelectedNoFocusBackColor
        {
            get { return selectedNoFocusBackColor; }
            set
            {
                selectedNoFocusBackColor = value;
                if (lastSelected != null)
                {
                    lastSelected.TreeNode.BackColor = value;
                }
            }
        }

        // Kept only: the WinForms tree draws the focused selection and hot tracking in the system
        // colours. Every caller sets the hot colours to Color.Empty (no hot tracking).
        public Color SelectedBackColor { get; set; }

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
            if (lastSelected != null)
            {
                lastSelected.TreeNode.BackColor = Color.Empty;
            }
            lastSelected = node;
            if (node == null)
            {
                return;
            }
            // The TreeView paints the focused selection itself and this colour when unfocused.
            node.TreeNode.BackColor = selectedNoFocusBackColor;
            AfterSelect?.Invoke(this, new NodeEventArgs(node));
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
