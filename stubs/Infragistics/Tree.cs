// Stand-in for the commercial UI library's tree (Infragistics.Win.UltraWinTree), built on the Windows Forms
// TreeView, and for the drag-and-drop highlight filter of its sample (UltraTree_Drag_and_Drop_CS.TreeDrawFilter).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree
{
	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	public class SelectEventArgs : EventArgs
	{
		private readonly SelectedNodesCollection newSelections;
		public SelectEventArgs(SelectedNodesCollection newSelections) { this.newSelections = newSelections; }
		public SelectedNodesCollection NewSelections { get { return newSelections; } }
	}

	public class CancelableNodeEventArgs : CancelEventArgs
	{
		private readonly UltraTreeNode node;
		public CancelableNodeEventArgs(UltraTreeNode node) { this.node = node; }
		public UltraTreeNode TreeNode { get { return node; } }
	}

	/// <summary>Settings of the tree or of one node: node images and spacing.</summary>
	public class Override
	{
		private readonly Appearance nodeAppearance = new Appearance();
		private readonly Appearance selectedNodeAppearance = new Appearance();
		internal Override(EventHandler changed)
		{
			nodeAppearance.Changed = changed;
			selectedNodeAppearance.Changed = changed;
		}
		public Appearance NodeAppearance { get { return nodeAppearance; } }
		public Appearance SelectedNodeAppearance { get { return selectedNodeAppearance; } }
		public int NodeSpacingAfter { get; set; }
		public int NodeSpacingBefore { get; set; }
	}

	/// <summary>The nodes below a tree or a node.</summary>
	public class TreeNodesCollection : IEnumerable
	{
		private readonly TreeNodeCollection nodes;
		internal TreeNodesCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
		public int Count { get { return nodes.Count; } }
		public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index]; } }
		public UltraTreeNode Add(UltraTreeNode node) { nodes.Add(node); return node; }
		public void Clear() { nodes.Clear(); }
		public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }
	}

	public class SelectedNodesCollection
	{
		private readonly ArrayList nodes = new ArrayList();
		internal SelectedNodesCollection(TreeNode node) { if (node != null) nodes.Add(node); }
		public int Count { get { return nodes.Count; } }
		public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index]; } }
	}

	public class UltraTreeNode : TreeNode
	{
		private Override nodeOverride;

		public UltraTreeNode(string key, string text) : base(text)
		{
			Name = key;
		}

		public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
		public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }
		public bool IsRootLevelNode { get { return base.Parent == null; } }
		public bool HasNodes { get { return base.Nodes.Count > 0; } }

		public Override Override
		{
			get
			{
				if (nodeOverride == null)
					nodeOverride = new Override(delegate { ApplyImages(); });
				return nodeOverride;
			}
		}

		public bool Selected
		{
			get { return TreeView != null && TreeView.SelectedNode == this; }
			set
			{
				if (TreeView == null)
					return;
				if (value)
					TreeView.SelectedNode = this;
				else if (Selected)
					TreeView.SelectedNode = null;
			}
		}

		/// <summary>Expands or collapses the node.</summary>
		public bool Expanded
		{
			get { return IsExpanded; }
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		private void ApplyImages()
		{
			object image = nodeOverride.NodeAppearance.Image;
			object selected = nodeOverride.SelectedNodeAppearance.Image ?? image;
			// Only an int image, taken as an index into the TreeView's ImageList, reaches the node
			// in this stub; any other value gives index -1. The library's appearance also accepts
			// an Image object.
			ImageIndex = image is int ? (int)image : -1;
			SelectedImageIndex = selected is int ? (int)selected : -1;
		}
	}

	/// <summary>A tree of UltraTreeNodes over the Windows Forms TreeView.</summary>
	public class UltraTree : TreeView, ISupportInitialize
	{
		private readonly Appearance appearance = new Appearance();
		/// <summary>
		/// The tree's Override gets no change handler, so in this stub its node images never reach
		/// any node; in the library the tree's Override applies to every node.
		/// </summary>
		private readonly Override treeOverride = new Override(null);
		private UIElementBorderStyle borderStyle;

		public new event AfterNodeSelectEventHandler AfterSelect;

		public Appearance Appearance { get { return appearance; } }
		public Override Override { get { return treeOverride; } }
		public bool FlatMode { get; set; }
		/// <summary>
		/// DrawFilter is stored but never called in this stub, whereas the library calls the filter
		/// while it draws the tree's elements.
		/// </summary>
		public IUIElementDrawFilter DrawFilter { get; set; }
		public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
		/// <summary>
		/// SelectedNodes holds at most the TreeView's one selected node, whereas the library can
		/// hold several when multiple selection is allowed.
		/// </summary>
		public SelectedNodesCollection SelectedNodes { get { return new SelectedNodesCollection(SelectedNode); } }
		public UltraTreeNode ActiveNode { get { return SelectedNode as UltraTreeNode; } set { SelectedNode = value; } }

		public new UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		public UltraTreeNode GetNodeFromPoint(Point point)
		{
			return GetNodeAt(point) as UltraTreeNode;
		}

		public void BeginInit() { }

		public void EndInit()
		{
			if (!appearance.BackColor.IsEmpty)
				BackColor = appearance.BackColor;
			ItemHeight += treeOverride.NodeSpacingBefore + treeOverride.NodeSpacingAfter;
		}

		protected virtual void OnBeforeExpand(CancelableNodeEventArgs e) { }

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
			OnBeforeExpand(args);
			e.Cancel = args.Cancel;
			base.OnBeforeExpand(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (AfterSelect != null)
				AfterSelect(this, new SelectEventArgs(SelectedNodes));
		}
	}
}

namespace UltraTree_Drag_and_Drop_CS
{
	[Flags]
	public enum DropLinePositionEnum { None = 0, OnNode = 1, AboveNode = 2, BelowNode = 4, All = 7 }

	/// <summary>Highlights the node under a drag (colors it as selected) where the listener allows a drop on it.</summary>
	public class TreeDrawFilter : IUIElementDrawFilter
	{
		public delegate void QueryStateAllowedForNodeEventHandler(object sender, QueryStateAllowedForNodeEventArgs e);

		public class QueryStateAllowedForNodeEventArgs : EventArgs
		{
			public UltraTreeNode Node;
			public DropLinePositionEnum StatesAllowed;
		}

		public event EventHandler Invalidate;
		public event QueryStateAllowedForNodeEventHandler QueryStateAllowedForNode;

		private UltraTreeNode dropNode;
		private DropLinePositionEnum dropPosition;
		private Color oldBack, oldFore;

		public int EdgeSensitivity { get; set; }

		public void SetDropHighlightNode(UltraTreeNode node, Point point)
		{
			QueryStateAllowedForNodeEventArgs e = new QueryStateAllowedForNodeEventArgs();
			e.Node = node;
			e.StatesAllowed = DropLinePositionEnum.All;
			if (QueryStateAllowedForNode != null)
				QueryStateAllowedForNode(this, e);
			Rectangle b = node.Bounds;
			DropLinePositionEnum position = DropLinePositionEnum.None;
			if ((e.StatesAllowed & DropLinePositionEnum.AboveNode) != 0 && point.Y < b.Top + EdgeSensitivity)
				position = DropLinePositionEnum.AboveNode;
			else if ((e.StatesAllowed & DropLinePositionEnum.BelowNode) != 0 && point.Y >= b.Bottom - EdgeSensitivity)
				position = DropLinePositionEnum.BelowNode;
			else if ((e.StatesAllowed & DropLinePositionEnum.OnNode) != 0)
				position = DropLinePositionEnum.OnNode;
			if (node == dropNode && position == dropPosition)
				return;
			Restore();
			dropNode = position == DropLinePositionEnum.None ? null : node;
			dropPosition = position;
			if (position == DropLinePositionEnum.OnNode)
			{
				oldBack = node.BackColor;
				oldFore = node.ForeColor;
				node.BackColor = SystemColors.Highlight;
				node.ForeColor = SystemColors.HighlightText;
			}
			OnInvalidate();
		}

		public void ClearDropHighlight()
		{
			if (dropNode == null)
				return;
			Restore();
			dropNode = null;
			dropPosition = DropLinePositionEnum.None;
			OnInvalidate();
		}

		private void Restore()
		{
			if (dropNode != null && dropPosition == DropLinePositionEnum.OnNode)
			{
				dropNode.BackColor = oldBack;
				dropNode.ForeColor = oldFore;
			}
		}

		private void OnInvalidate()
		{
			if (Invalidate != null)
				Invalidate(this, EventArgs.Empty);
		}
	}
}
