// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// A Node wraps one System.Windows.Forms.TreeNode (whose Tag points back to the Node). A
// NodeCollection keeps the Node list and mirrors it into the TreeNodeCollection of its owner: the
// owner node's TreeNode or the TreeControl's TreeView. Nodes can be built up before they are
// added to a tree.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>Check box mode of a node. Callers name the two-state check box in several ways;
    /// all of those names are the same mode.</summary>
    public enum NodeCheckStates
    {
        /// <summary>No check box (the default).</summary>
        None = 0,
        /// <summary>A check box that toggles between Unchecked and Checked.</summary>
        TwoStateCheck = 1,
        TwoStates = TwoStateCheck,
        OnlyCheckbox = TwoStateCheck,
        Checkbox = TwoStateCheck,
    }

    /// <summary>Check state of a node. The values index the tree's check box images.</summary>
    public enum CheckState
    {
        Unchecked = 0,
        Checked = 1,
        Mixed = 2,
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(Node node) { Node = node; }

        public Node Node { get; }
    }

    public class CancelNodeEventArgs : CancelEventArgs
    {
        public CancelNodeEventArgs(Node node) { Node = node; }

        public Node Node { get; }
    }

    public delegate void NodeEventHandler(TreeControl tc, NodeEventArgs e);

    public delegate void CancelNodeEventHandler(TreeControl tc, CancelNodeEventArgs e);

    public class Node
    {
        internal readonly TreeNode TreeNode;
        internal NodeCollection Owner;
        private readonly NodeCollection nodes;
        private Image image;
        private NodeCheckStates checkStates;
        private CheckState checkState;
        private bool visible = true;

        public Node(string text)
        {
            TreeNode = new TreeNode(text) { Tag = this };
            nodes = new NodeCollection(this, null);
        }

        /// <summary>Raised whenever CheckState changes, by the user or by code.</summary>
        public event EventHandler CheckStateChanged;

        public string Text
        {
            get { return TreeNode.Text; }
            set { TreeNode.Text = value; }
        }

        public object Tag { get; set; }

        public NodeCollection Nodes => nodes;

        /// <summary>The node whose Nodes holds this one; null at the top level or when detached.</summary>
        public Node Parent => Owner?.OwnerNode;

        /// <summary>The texts from the top-level node down to this one, joined with "\".</summary>
        public string FullPath
        {
            get
            {
                var sb = new StringBuilder(Text);
                for (Node n = Parent; n != null; n = n.Parent)
                {
                    sb.Insert(0, n.Text + "\\");
                }
                return sb.ToString();
            }
        }

        public Color ForeColor
        {
            get { return TreeNode.ForeColor; }
            set { TreeNode.ForeColor = value; }
        }

        public Font NodeFont
        {
            get { return TreeNode.NodeFont; }
            set { TreeNode.NodeFont = value; }
        }

        /// <summary>Icon drawn before the text. The Image object itself is kept (callers store a
        /// status in Image.Tag); the tree shows it through an ImageList of its own.</summary>
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Tree?.ShowImage(this);
            }
        }

        public NodeCheckStates CheckStates
        {
            get { return checkStates; }
            set
            {
                checkStates = value;
                UpdateStateImage();
            }
        }

        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                if (checkState == value)
                {
                    return;
                }
                checkState = value;
                UpdateStateImage();
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
                Tree?.RaiseAfterCheck(this);
            }
        }

        public bool Checked
        {
            get { return checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>A hidden node stays in its NodeCollection but is not shown in the tree.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                {
                    return;
                }
                visible = value;
                Owner?.UpdateShown(this);
            }
        }

        public void Expand()
        {
            TreeControl tree = Tree;
            if (tree != null)
            {
                tree.ExpandByCode(TreeNode);
            }
            else
            {
                TreeNode.Expand();
            }
        }

        /// <summary>Makes this the selected node of its tree (raising the selection events).</summary>
        public void Select()
        {
            TreeControl tree = Tree;
            if (tree != null && visible)
            {
                tree.SelectedNode = this;
            }
        }

        /// <summary>The tree this node is (indirectly) in, or null.</summary>
        internal TreeControl Tree
        {
            get
            {
                Node top = this;
                while (top.Parent != null)
                {
                    top = top.Parent;
                }
                return top.Owner?.OwnerTree;
            }
        }

        /// <summary>Clicking the check box, or Space on the selected node, toggles it.</summary>
        internal void ToggleCheck()
        {
            if (checkStates != NodeCheckStates.None)
            {
                Checked = !Checked;
            }
        }

        private void UpdateStateImage()
        {
            TreeNode.StateImageIndex = checkStates == NodeCheckStates.None ? -1 : (int)checkState;
        }
    }

    public class NodeCollection : IEnumerable
    {
        private readonly List<Node> list = new List<Node>();

        internal NodeCollection(Node ownerNode, TreeControl ownerTree)
        {
            OwnerNode = ownerNode;
            OwnerTree = ownerTree;
        }

        internal Node OwnerNode { get; }

        internal TreeControl OwnerTree { get; }

        public int Count => list.Count;

        public Node this[int index] => list[index];

        /// <summary>Appends the node, taking it out of any collection it was in. Returns its index.</summary>
        public int Add(Node node)
        {
            Insert(list.Count, node);
            return list.Count - 1;
        }

        /// <summary>Inserts the node at index, taking it out of any collection it was in.</summary>
        public void Insert(int index, Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }
            if (node.Owner != null)
            {
                int old = node.Owner == this ? list.IndexOf(node) : -1;
                node.Owner.Remove(node);
                if (old >= 0 && old < index)
                {
                    index--;
                }
            }
            list.Insert(Math.Min(Math.Max(index, 0), list.Count), node);
            node.Owner = this;
            UpdateShown(node);
            TreeControl tree = OwnerNode != null ? OwnerNode.Tree : OwnerTree;
            tree?.Attach(node);
        }

        public void Remove(Node node)
        {
            if (node == null || !list.Remove(node))
            {
                return;
            }
            node.Owner = null;
            if (IsShown(node.TreeNode))
            {
                node.TreeNode.Remove();
            }
        }

        public void Clear()
        {
            foreach (Node node in list)
            {
                node.Owner = null;
            }
            list.Clear();
            OwnerTree?.BeginUpdateTree();
            Target.Clear();
            OwnerTree?.EndUpdateTree();
        }

        /// <summary>Enumerates a copy, so callers may add, insert or move nodes while looping.</summary>
        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();

        private TreeNodeCollection Target => OwnerNode != null ? OwnerNode.TreeNode.Nodes : OwnerTree.TreeView.Nodes;

        private static bool IsShown(TreeNode tn) => tn.Parent != null || tn.TreeView != null;

        /// <summary>Puts the node's TreeNode into, or takes it out of, the owner's TreeNodes to match
        /// Node.Visible, keeping the order of the visible nodes.</summary>
        internal void UpdateShown(Node node)
        {
            TreeNode tn = node.TreeNode;
            if (!node.Visible)
            {
                if (IsShown(tn))
                {
                    tn.Remove();
                }
                return;
            }
            if (IsShown(tn))
            {
                return;
            }
            int at = 0;
            foreach (Node n in list)
            {
                if (n == node)
                {
                    break;
                }
                if (n.Visible)
                {
                    at++;
                }
            }
            Target.Insert(at, tn);
        }
    }
}
