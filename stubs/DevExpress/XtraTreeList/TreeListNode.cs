// Stand-in for DevExpress WinForms: tree list nodes, one per bound record, holding their child nodes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private bool _expanded;

        internal TreeListNode(TreeList treeList, int id, object record, object key, object parentKey)
        {
            TreeList = treeList;
            Id = id;
            Record = record;
            Key = key;
            ParentKey = parentKey;
            Nodes = new TreeListNodes(this);
        }

        public int Id { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                TreeList.NodesChanged();
            }
        }

        // Whether the children of this node show a check box (kept by record key across reloads).
        public NodeCheckBoxStyle ChildrenCheckBoxStyle
        {
            get { return TreeList.GetChildrenCheckBoxStyle(Key); }
            set { TreeList.SetChildrenCheckBoxStyle(Key, value); }
        }

        internal TreeList TreeList { get; }

        internal bool Checked
        {
            get { return TreeList.GetChecked(this); }
            set { TreeList.SetChecked(this, value); }
        }

        internal object Record { get; }
        internal object Key { get; }
        internal object ParentKey { get; }

        internal void SetExpanded(bool expanded)
        {
            _expanded = expanded;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        private readonly TreeListNode _owner;

        internal TreeListNodes(TreeListNode owner)
        {
            _owner = owner;
        }

        public int Count => _nodes.Count;
        public TreeListNode this[int index] => _nodes[index];

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(TreeListNode node)
        {
            node.ParentNode = _owner;
            _nodes.Add(node);
        }

        internal void Clear()
        {
            _nodes.Clear();
        }

        // Orders these nodes and, below them, every level of children.
        internal void Sort(Comparison<TreeListNode> comparison)
        {
            _nodes.Sort(comparison);
            foreach (TreeListNode node in _nodes)
            {
                node.Nodes.Sort(comparison);
            }
        }
    }
}
