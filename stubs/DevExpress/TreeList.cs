// Stand-in for DevExpress.XtraTreeList: a TreeList built on a Windows Forms TreeView. Its nodes
// come from DataSource rows, linked through KeyFieldName / ParentFieldName (a row whose parent
// value is RootValue, empty or not found is a root); the first shown column is the node text,
// the other shown columns are drawn beside it under a header.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    /// <summary>A tree list column: shows the FieldName field of each node.</summary>
    public class TreeListColumn : Component
    {
        internal TreeList oTree;
        string sCaption, sField = "";
        int iVisibleIndex = -1, iWidth = 120;
        bool bVisible;
        public string Name { get; set; } = "";
        public string FieldName { get => sField; set { sField = value ?? ""; oTree?.ColumnsChanged(); } }
        public string Caption { get => string.IsNullOrEmpty(sCaption) ? sField : sCaption; set { sCaption = value; oTree?.ColumnsChanged(); } }
        public bool Visible { get => bVisible; set { bVisible = value; if (value && iVisibleIndex < 0) iVisibleIndex = oTree?.Columns.Count(c => c.Visible && c != this) ?? 0; if (!value) iVisibleIndex = -1; oTree?.ColumnsChanged(); } }
        public int VisibleIndex { get => bVisible ? iVisibleIndex : -1; set { iVisibleIndex = value; bVisible = value >= 0; oTree?.ColumnsChanged(); } }
        public int Width { get => iWidth; set { iWidth = value; oTree?.ColumnsChanged(); } }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public override string ToString() => Caption;
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        readonly List<TreeListColumn> lst = new List<TreeListColumn>();
        readonly TreeList oTree;
        internal TreeListColumnCollection(TreeList t) { oTree = t; }
        public int Count => lst.Count;
        public TreeListColumn this[int i] => lst[i];
        public TreeListColumn this[string field] => ColumnByFieldName(field);
        public TreeListColumn ColumnByFieldName(string f) => lst.FirstOrDefault(c => string.Equals(c.FieldName, f, StringComparison.OrdinalIgnoreCase));
        public void Add(TreeListColumn c) { c.oTree = oTree; lst.Add(c); oTree.ColumnsChanged(); }
        public void AddRange(TreeListColumn[] cols) { foreach (var c in cols) { c.oTree = oTree; lst.Add(c); } oTree.ColumnsChanged(); }
        public int IndexOf(TreeListColumn c) => lst.IndexOf(c);
        public IEnumerator<TreeListColumn> GetEnumerator() => lst.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => lst.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node: one row of the data source.</summary>
    public class TreeListNode
    {
        internal readonly TreeNode tn;
        internal object oRow;
        internal TreeListNode(TreeList t, object row) { TreeList = t; oRow = row; tn = new TreeNode { Tag = this }; Nodes = new TreeListNodes(t, this); }
        public TreeList TreeList { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode => tn.Parent?.Tag as TreeListNode;
        public TreeListNode FirstNode => Nodes.FirstNode;
        public bool HasChildren => Nodes.Count > 0;
        public bool Expanded
        {
            get => tn.IsExpanded;
            // Inside BeginUpdate the tree view repaints once at the end instead of scrolling for each
            // node (Mono's X11 scrolling can wait forever while another thread shows a window).
            set
            {
                TreeView tv = TreeList.tv;
                tv.BeginUpdate();
                try { if (value) { for (var p = ParentNode; p != null; p = p.ParentNode) if (!p.tn.IsExpanded) p.tn.Expand(); tn.Expand(); } else tn.Collapse(); }
                finally { tv.EndUpdate(); }
            }
        }
        public bool Selected
        {
            get => TreeList.Selection.Contains(this);
            set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }
        public object GetValue(object column)
        {
            string f = TreeList.FieldOf(column);
            if (oRow is DataRow dr) return dr.RowState == DataRowState.Detached || dr.RowState == DataRowState.Deleted ? null : dr.Table.Columns.Contains(f) ? dr[f] : null;
            if (oRow == null || f == null) return null;
            return TypeDescriptor.GetProperties(oRow).Find(f, true)?.GetValue(oRow);
        }
        public void SetValue(object column, object value)
        {
            string f = TreeList.FieldOf(column);
            if (oRow is DataRow dr) { if (dr.Table.Columns.Contains(f)) dr[f] = value ?? DBNull.Value; }
            else if (oRow != null) TypeDescriptor.GetProperties(oRow).Find(f, true)?.SetValue(oRow, value);
            TreeList.ShowNode(this);
        }
        public object this[object column] { get => GetValue(column); set => SetValue(column, value); }
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree list.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList oTree;
        readonly TreeListNode oOwner;
        internal TreeListNodes(TreeList t, TreeListNode owner) { oTree = t; oOwner = owner; }
        TreeNodeCollection Coll => oOwner != null ? oOwner.tn.Nodes : oTree.tv.Nodes;
        public int Count => Coll.Count;
        public TreeListNode this[int i] => (TreeListNode)Coll[i].Tag;
        public TreeListNode FirstNode => Count > 0 ? this[0] : null;
        /// <summary>Removes all the nodes (the data source rows stay).</summary>
        public void Clear() { Coll.Clear(); if (oOwner == null) oTree.NodesCleared(); }
        public IEnumerator<TreeListNode> GetEnumerator() { foreach (TreeNode t in Coll) yield return (TreeListNode)t.Tag; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
namespace DevExpress.XtraTreeList.Nodes.Operations { class TreeListOperationsPlaceholder { } }

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Cell, Button, Column, ColumnEdge, Empty, RowIndicator, Row, VScrollBar, HScrollBar, StateImage, SelectImage, Caption, BehindColumn }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode old, TreeListNode node) : base(node) { OldNode = old; }
        public TreeListNode OldNode { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode old, TreeListNode node) : base(node) { OldNode = old; }
        public TreeListNode OldNode { get; }
        public bool CanFocus { get; set; } = true;
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode n, TreeListColumn c, object v) : base(n) { Column = c; Value = v; }
        public TreeListColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class ValidateNodeEventArgs : NodeEventArgs
    {
        public ValidateNodeEventArgs(TreeListNode n) : base(n) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = "";
    }
    public delegate void ValidateNodeEventHandler(object sender, ValidateNodeEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode n, TreeListColumn c, AppearanceObject a) : base(n) { Column = c; Appearance = a; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
        public Point MousePoint { get; internal set; }
    }

    /// <summary>What a tree cell's tool tip is about.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj) { Node = node; Column = column; Object = obj; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object Object { get; }
        public override bool Equals(object o) => o is TreeListCellToolTipInfo i && i.Node == Node && i.Column == Column;
        public override int GetHashCode() => (Node?.GetHashCode() ?? 0) ^ (Column?.GetHashCode() ?? 0);
    }

    public class TreeListOptionsBehavior
    {
        internal Action Changed;
        bool bEditable = true;
        public bool Editable { get => bEditable; set { bEditable = value; Changed?.Invoke(); } }
        public bool AutoPopulateColumns { get; set; } = true;
    }
    public class TreeListOptionsView
    {
        internal Action Changed;
        bool bRoot = true, bColumns = true;
        public bool AutoWidth { get; set; } = true;
        public bool ShowColumns { get => bColumns; set { bColumns = value; Changed?.Invoke(); } }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get => bRoot; set { bRoot = value; Changed?.Invoke(); } }
    }
    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
    }
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }
    /// <summary>The selected nodes (the focused node, when multi-select is off).</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> lst = new List<TreeListNode>();
        readonly TreeList oTree;
        internal TreeListMultiSelection(TreeList t) { oTree = t; }
        public int Count => lst.Count;
        public TreeListNode this[int i] => lst[i];
        public bool Contains(TreeListNode n) => lst.Contains(n);
        public void Clear() => lst.Clear();
        public void Add(TreeListNode n) { if (n == null || lst.Contains(n)) return; if (!oTree.OptionsSelection.MultiSelect) lst.Clear(); lst.Add(n); }
        public void Set(TreeListNode n) { lst.Clear(); if (n != null) lst.Add(n); }
        public void Remove(TreeListNode n) => lst.Remove(n);
        internal void Drop(Func<TreeListNode, bool> f) => lst.RemoveAll(n => f(n));
        public IEnumerator<TreeListNode> GetEnumerator() => lst.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => lst.GetEnumerator();
    }

    /// <summary>The tree list control.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        internal readonly TreeView tv = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = false, DrawMode = TreeViewDrawMode.OwnerDrawText, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        readonly Panel pnlHeader = new Panel { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.Control };
        object oDataSource;
        IList oList;
        int iInit;
        bool bSuppress;
        TreeListNode oFocused;
        ToolTipController oTip;
        string sKey = "ID", sParent = "ParentID";

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            OptionsView.Changed = ApplyOptions; OptionsBehavior.Changed = ApplyOptions;
            Controls.Add(tv); Controls.Add(pnlHeader);
            pnlHeader.Paint += (s, e) => PaintHeader(e.Graphics);
            tv.DrawNode += DrawNode;
            tv.BeforeSelect += (s, e) =>
            {
                if (bSuppress) return;
                var a = new BeforeFocusNodeEventArgs(oFocused, e.Node?.Tag as TreeListNode);
                BeforeFocusNode?.Invoke(this, a);
                e.Cancel = !a.CanFocus;
            };
            tv.AfterSelect += (s, e) => SetFocused(e.Node?.Tag as TreeListNode, true);
            tv.AfterExpand += (s, e) => { if (!bSuppress) AfterExpand?.Invoke(this, new NodeEventArgs((TreeListNode)e.Node.Tag)); };
            tv.AfterCollapse += (s, e) => { if (!bSuppress) AfterCollapse?.Invoke(this, new NodeEventArgs((TreeListNode)e.Node.Tag)); };
            tv.BeforeLabelEdit += (s, e) => { if (!CanEdit()) e.CancelEdit = true; else e.Node.Text = TextOf((TreeListNode)e.Node.Tag); };
            tv.AfterLabelEdit += (s, e) => EndLabelEdit(e);
            tv.MouseDown += (s, e) => { if (e.Button == MouseButtons.Right && tv.GetNodeAt(e.Location) != null) tv.SelectedNode = tv.GetNodeAt(e.Location); OnMouseDown(Tr(e)); };
            tv.MouseUp += (s, e) => OnMouseUp(Tr(e));
            tv.MouseMove += (s, e) => OnMouseMove(Tr(e));
            tv.MouseClick += (s, e) => OnMouseClick(Tr(e));
            tv.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Tr(e));
            tv.Click += (s, e) => OnClick(e);
            tv.DoubleClick += (s, e) => OnDoubleClick(e);
            tv.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.F2 && CanEdit()) ShowEditor(); };
            tv.KeyUp += (s, e) => OnKeyUp(e);
            tv.KeyPress += (s, e) => OnKeyPress(e);
            tv.DragEnter += (s, e) => OnDragEnter(e);
            tv.DragOver += (s, e) => OnDragOver(e);
            tv.DragDrop += (s, e) => OnDragDrop(e);
            tv.DragLeave += (s, e) => OnDragLeave(e);
            tv.Enter += (s, e) => OnEnter(e);
            tv.Leave += (s, e) => OnLeave(e);
            tv.GotFocus += (s, e) => OnGotFocus(e);
            Size = new Size(200, 200);
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public string KeyFieldName { get => sKey; set { sKey = value ?? ""; Rebuild(); } }
        public string ParentFieldName { get => sParent; set { sParent = value ?? ""; Rebuild(); } }
        public object RootValue { get; set; } = 0;
        public TreeListColumn FocusedColumn { get; set; }
        public ToolTipController ToolTipController { get => oTip; set { oTip = value; value?.AddClientControl(this, tv); } }
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set { base.ContextMenuStrip = value; tv.ContextMenuStrip = value; } }
        public override bool AllowDrop { get => base.AllowDrop; set { base.AllowDrop = value; tv.AllowDrop = value; } }
        public override bool Focused => tv.Focused;
        public new bool Focus() => tv.Focus();
        public void BeginInit() { iInit++; }
        public void EndInit() { if (--iInit <= 0) { iInit = 0; ApplyOptions(); Rebuild(); } }

        /// <summary>The rows: a DataTable, DataView or list. Setting it rebuilds the nodes.</summary>
        public object DataSource
        {
            get => oDataSource;
            set { oDataSource = value; Rebuild(); }
        }

        internal string FieldOf(object column)
        {
            if (column is TreeListColumn c) return c.FieldName;
            if (column is int i) return i >= 0 && i < Columns.Count ? Columns[i].FieldName : null;
            if (column is DataColumn dc) return dc.ColumnName;
            return column?.ToString();
        }
        internal string Display(TreeListColumn c, object v)
        {
            if (c.ColumnEdit != null) return c.ColumnEdit.DisplayText(v);
            return v == null || v == DBNull.Value ? "" : v.ToString();
        }
        List<TreeListColumn> Shown() => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        TreeListColumn TextColumn => Shown().FirstOrDefault() ?? (Columns.Count > 0 ? Columns[0] : null);
        string TextOf(TreeListNode n) { var c = TextColumn; return c == null ? "" : Display(c, n.GetValue(c)); }

        /// <summary>Rebuilds the nodes from the data source, keeping the focused and expanded nodes by key.</summary>
        bool bInRebuild;
        void Rebuild()
        {
            if (iInit > 0 || bInRebuild) return;
            bInRebuild = true;
            try { RebuildNodes(); } finally { bInRebuild = false; }
        }
        void RebuildNodes()
        {
            object src = oDataSource;
            if (src is DataSet ds && ds.Tables.Count > 0) src = ds.Tables[0];
            if (src is DataTable t) src = t.DefaultView;
            var list = src as IList ?? (src as IListSource)?.GetList();
            if (!ReferenceEquals(list, oList))
            {
                if (oList is IBindingList ob) ob.ListChanged -= OnListChanged;
                if (list is IBindingList nb) nb.ListChanged += OnListChanged;
            }
            oList = list;
            var expanded = new HashSet<string>(); string focusedKey = null;
            foreach (var n in AllNodes()) { if (n.Expanded) expanded.Add(KeyOf(n)); }
            if (oFocused != null) focusedKey = KeyOf(oFocused);
            var old = oFocused;
            bSuppress = true;
            tv.BeginUpdate();
            try
            {
                tv.Nodes.Clear(); Selection.Drop(n => true); oFocused = null;
                if (oList == null) return;
                if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
                var nodes = new List<TreeListNode>();
                var byKey = new Dictionary<string, TreeListNode>();
                foreach (var item in oList)
                {
                    var n = new TreeListNode(this, item is DataRowView rv ? rv.Row : item) ;
                    nodes.Add(n);
                    string k = KeyOf(n);
                    if (k != null && !byKey.ContainsKey(k)) byKey[k] = n;
                }
                foreach (var n in nodes)
                {
                    object pv = sParent.Length > 0 ? n.GetValue(sParent) : null;
                    string p = pv == null || pv == DBNull.Value ? null : pv.ToString();
                    bool root = p == null || (RootValue != null && p == RootValue.ToString()) || !byKey.TryGetValue(p, out var parent) || parent == n;
                    if (root) tv.Nodes.Add(n.tn); else byKey[p].tn.Nodes.Add(n.tn);
                }
                foreach (var n in nodes) ShowNode(n);
                foreach (var n in nodes) if (expanded.Contains(KeyOf(n))) n.tn.Expand();
                if (focusedKey != null && byKey.TryGetValue(focusedKey, out var f)) { tv.SelectedNode = f.tn; oFocused = f; Selection.Drop(x => true); Selection.Add(f); }
            }
            finally { tv.EndUpdate(); bSuppress = false; }
            if (oFocused == null && tv.Nodes.Count > 0) FocusedNode = (TreeListNode)tv.Nodes[0].Tag;
            else if (oFocused == null && old != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, null));
        }
        /// <summary>A mouse event of the inner tree view in this control's coordinates.</summary>
        MouseEventArgs Tr(MouseEventArgs e) { var p = PointToClient(tv.PointToScreen(e.Location)); return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta); }
        /// <summary>Rows added, removed or re-parented in the data source rebuild the nodes; a changed
        /// row refreshes its node's text.</summary>
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (bSuppress) return;
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < oList.Count &&
                (e.PropertyDescriptor == null || (e.PropertyDescriptor.Name != sKey && e.PropertyDescriptor.Name != sParent)))
            {
                var row = oList[e.NewIndex] is DataRowView rv ? rv.Row : oList[e.NewIndex];
                foreach (var n in AllNodes()) if (Equals(n.oRow, row)) { ShowNode(n); return; }
            }
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemChanged)
                Rebuild();
        }
        string KeyOf(TreeListNode n) { var v = sKey.Length > 0 ? n.GetValue(sKey) : null; return v == null || v == DBNull.Value ? null : v.ToString(); }
        internal void NodesCleared() { Selection.Drop(n => true); var old = oFocused; oFocused = null; if (old != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, null)); }

        /// <summary>Creates a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            PropertyDescriptorCollection props = oList is ITypedList tl ? tl.GetItemProperties(null) : oList != null && oList.Count > 0 ? TypeDescriptor.GetProperties(oList[0]) : null;
            if (props == null) return;
            int i = 0;
            foreach (PropertyDescriptor p in props)
            {
                if (p.Name == sKey || p.Name == sParent) continue;
                var c = new TreeListColumn { FieldName = p.Name, Name = p.Name }; c.VisibleIndex = i++; c.oTree = this;
                Columns.AddRange(new[] { c });
            }
        }

        internal void ColumnsChanged() { if (iInit > 0) return; foreach (var n in AllNodes()) ShowNode(n); pnlHeader.Invalidate(); tv.Invalidate(); }
        internal void ShowNode(TreeListNode n)
        {
            n.tn.Text = TextOf(n);
            if (NodeCellStyle != null)
            {
                var a = new AppearanceObject();
                NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(n, TextColumn, a));
                n.tn.ForeColor = a.ForeColor; n.tn.BackColor = a.BackColor;
                if (a.Font != null) n.tn.NodeFont = a.Font;
            }
        }
        void ApplyOptions()
        {
            pnlHeader.Visible = OptionsView.ShowColumns;
            tv.ShowRootLines = OptionsView.ShowRoot; tv.ShowPlusMinus = OptionsView.ShowRoot; tv.ShowLines = OptionsView.ShowRoot;
            tv.LabelEdit = OptionsBehavior.Editable && CanEditColumn();
        }
        bool CanEditColumn() { var c = FocusedColumn ?? TextColumn; return c != null && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly; }
        bool CanEdit() => OptionsBehavior.Editable && CanEditColumn();

        void PaintHeader(Graphics g)
        {
            int x = 0;
            foreach (var c in Shown())
            {
                int w = c == TextColumn && Shown().Count == 1 ? pnlHeader.Width : c.Width;
                var r = new Rectangle(x, 0, w, pnlHeader.Height - 1);
                ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched);
                TextRenderer.DrawText(g, c.Caption, Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                x += w;
            }
        }
        void DrawNode(object s, DrawTreeNodeEventArgs e)
        {
            var n = e.Node.Tag as TreeListNode;
            bool sel = (e.State & TreeNodeStates.Selected) != 0;
            var fore = sel && tv.Focused ? SystemColors.HighlightText : e.Node.ForeColor.IsEmpty ? tv.ForeColor : e.Node.ForeColor;
            var font = e.Node.NodeFont ?? tv.Font;
            var r = e.Bounds;
            var shown = Shown();
            if (shown.Count > 1)
            {
                int first = shown[0].Width;
                r.Width = Math.Max(r.Width, first - r.X);
            }
            var textSize = TextRenderer.MeasureText(e.Node.Text, font);
            var rt = new Rectangle(r.X, r.Y, Math.Max(r.Width, textSize.Width), r.Height);
            if (sel) e.Graphics.FillRectangle(tv.Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight, rt);
            else if (!e.Node.BackColor.IsEmpty) using (var b = new SolidBrush(e.Node.BackColor)) e.Graphics.FillRectangle(b, rt);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, rt, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            if (n != null && shown.Count > 1)
            {
                int x = shown[0].Width;
                for (int i = 1; i < shown.Count; i++)
                {
                    var rc = new Rectangle(x, e.Bounds.Y, shown[i].Width, e.Bounds.Height);
                    TextRenderer.DrawText(e.Graphics, Display(shown[i], n.GetValue(shown[i])), tv.Font, rc, tv.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    x += shown[i].Width;
                }
            }
        }

        void SetFocused(TreeListNode n, bool raise)
        {
            if (n == oFocused || bSuppress) { if (n != null && !Selection.Contains(n) && !bSuppress) Selection.Set(n); return; }
            var old = oFocused;
            oFocused = n;
            if (!OptionsSelection.MultiSelect || (ModifierKeys & (Keys.Control | Keys.Shift)) == 0) Selection.Drop(x => true);
            if (n != null && !Selection.Contains(n)) Selection.Add(n); 
            if (!raise) return;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, n));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(n));
        }
        /// <summary>The focused node; setting it raises BeforeFocusNode (which may refuse), then
        /// FocusedNodeChanged and AfterFocusNode.</summary>
        public TreeListNode FocusedNode
        {
            get => oFocused;
            set
            {
                if (value == oFocused) return;
                if (value == null) { bSuppress = true; tv.SelectedNode = null; bSuppress = false; SetFocusedNull(); return; }
                var a = new BeforeFocusNodeEventArgs(oFocused, value);
                BeforeFocusNode?.Invoke(this, a);
                if (!a.CanFocus) return;
                bSuppress = true;
                try { tv.SelectedNode = value.tn; } finally { bSuppress = false; }
                SetFocused(value, true);
            }
        }
        void SetFocusedNull() { var old = oFocused; oFocused = null; Selection.Drop(x => true); if (old != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, null)); }

        IEnumerable<TreeListNode> AllNodes() { foreach (var n in Nodes) foreach (var x in Walk(n)) yield return x; }
        static IEnumerable<TreeListNode> Walk(TreeListNode n) { yield return n; foreach (var c in n.Nodes) foreach (var x in Walk(c)) yield return x; }
        public TreeListNode FindNodeByFieldValue(string field, object value)
        {
            string s = value?.ToString();
            return AllNodes().FirstOrDefault(n => { var v = n.GetValue(field); return v != null && v != DBNull.Value && v.ToString() == s; });
        }
        public void MakeNodeVisible(TreeListNode n) { n?.tn.EnsureVisible(); }
        public void CollapseAll() => tv.CollapseAll();
        public void RefreshDataSource() => Rebuild();
        public override void Refresh() { foreach (var n in AllNodes()) ShowNode(n); base.Refresh(); }
        /// <summary>What is at a point of the control.</summary>
        public TreeListHitInfo CalcHitInfo(Point p)
        {
            var hi = new TreeListHitInfo { MousePoint = p };
            var pt = tv.PointToClient(PointToScreen(p));
            var h = tv.HitTest(pt);
            hi.Node = h.Node?.Tag as TreeListNode;
            if (pnlHeader.Visible && pnlHeader.Bounds.Contains(p)) hi.HitInfoType = HitInfoType.Column;
            else if (h.Node == null) hi.HitInfoType = HitInfoType.Empty;
            else if (h.Location == TreeViewHitTestLocations.PlusMinus) hi.HitInfoType = HitInfoType.Button;
            else if (h.Location == TreeViewHitTestLocations.Image) hi.HitInfoType = HitInfoType.SelectImage;
            else if (h.Location == TreeViewHitTestLocations.StateImage) hi.HitInfoType = HitInfoType.StateImage;
            else if (h.Location == TreeViewHitTestLocations.Label || h.Location == TreeViewHitTestLocations.RightOfLabel) hi.HitInfoType = HitInfoType.Cell;
            else hi.HitInfoType = HitInfoType.Row;
            if (hi.Node != null) hi.Column = ColumnAt(pt.X) ?? TextColumn;
            return hi;
        }
        public TreeListHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        TreeListColumn ColumnAt(int x)
        {
            var shown = Shown(); int left = 0;
            for (int i = 0; i < shown.Count; i++) { int w = i == 0 && shown.Count == 1 ? int.MaxValue : shown[i].Width; if (x < left + w) return shown[i]; left += w; }
            return null;
        }

        /// <summary>Starts editing the focused node's text.</summary>
        public void ShowEditor() { if (oFocused != null && CanEdit()) { tv.LabelEdit = true; oFocused.tn.BeginEdit(); } }
        public void PostEditor() { if (oFocused != null && oFocused.tn.IsEditing) oFocused.tn.EndEdit(false); }
        void EndLabelEdit(NodeLabelEditEventArgs e)
        {
            var n = (TreeListNode)e.Node.Tag;
            var c = FocusedColumn ?? TextColumn;
            if (e.Label == null || c == null) { BeginInvokeShow(n); return; }
            var old = n.GetValue(c);
            if (old?.ToString() != e.Label)
            {
                n.SetValue(c, e.Label);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(n, c, e.Label));
                var v = new ValidateNodeEventArgs(n);
                ValidateNode?.Invoke(this, v);
                if (!v.Valid) { n.SetValue(c, old); if (v.ErrorText.Length > 0) MessageBox.Show(v.ErrorText); }
            }
            BeginInvokeShow(n);
        }
        void BeginInvokeShow(TreeListNode n) { if (IsHandleCreated) BeginInvoke((Action)(() => ShowNode(n))); else ShowNode(n); }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterFocusNode, AfterExpand, AfterCollapse;
        public event CellValueChangedEventHandler CellValueChanged;
        public event ValidateNodeEventHandler ValidateNode;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
    }
}

namespace DevExpress.XtraTreeList.ViewInfo { class TreeListViewInfoPlaceholder { } }
namespace DevExpress.XtraTreeList.Accessibility { class TreeListAccessibilityPlaceholder { } }
namespace DevExpress.XtraTreeList.Blending { class TreeListBlendingPlaceholder { } }
namespace DevExpress.XtraTreeList.Drawing { class TreeListDrawingPlaceholder { } }
namespace DevExpress.XtraTreeList.Filtering { class TreeListFilteringPlaceholder { } }
namespace DevExpress.XtraTreeList.Frames { class TreeListFramesPlaceholder { } }
namespace DevExpress.XtraTreeList.Html { class TreeListHtmlPlaceholder { } }
namespace DevExpress.XtraTreeList.Localization { class TreeListLocalizationPlaceholder { } }
namespace DevExpress.XtraTreeList.Menu { class TreeListMenuPlaceholder { } }
namespace DevExpress.XtraTreeList.Paint { class TreeListPaintPlaceholder { } }
namespace DevExpress.XtraTreeList.Printing { class TreeListPrintingPlaceholder { } }
namespace DevExpress.XtraTreeList.Registrator { class TreeListRegistratorPlaceholder { } }
namespace DevExpress.XtraTreeList.StyleFormatConditions { class TreeListStyleFormatPlaceholder { } }
