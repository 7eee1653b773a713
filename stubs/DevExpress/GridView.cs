// Stand-in for DevExpress.XtraGrid views and columns (Views.Base, Views.Grid, Columns, ViewInfo,
// Card, Layout): the view keeps the columns, focused row and selection of its GridControl's
// DataGridView, formats cells through the columns' repository items, edits cells with in-place
// editors, and saves/restores its layout as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool TabStop { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
    }
    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
    }

    /// <summary>A grid column: shows the FieldName field of each row.</summary>
    public class GridColumn : Component
    {
        string sCaption, sField = "";
        bool bVisible;
        int iVisibleIndex = -1, iWidth = 75, iGroupIndex = -1, iSortIndex = -1;
        ColumnSortOrder eSort;
        RepositoryItem oEdit;
        internal ColumnView oView;

        public string Name { get; set; } = "";
        public string FieldName { get => sField; set { sField = value ?? ""; Changed(); } }
        public string Caption { get => string.IsNullOrEmpty(sCaption) ? sField : sCaption; set { sCaption = value; Changed(); } }
        public bool Visible
        {
            get => bVisible;
            set
            {
                if (bVisible == value) return;
                bVisible = value;
                if (value && iVisibleIndex < 0) iVisibleIndex = oView != null ? oView.Columns.Count(c => c.bVisible && c != this) : 0;
                if (!value) iVisibleIndex = -1;
                oView?.Renumber(this);
                Changed();
            }
        }
        /// <summary>Position among the shown columns; a negative value hides the column.</summary>
        public int VisibleIndex
        {
            get => bVisible ? iVisibleIndex : -1;
            set { if (value < 0) { Visible = false; return; } bVisible = true; iVisibleIndex = value; oView?.Renumber(this); Changed(); }
        }
        public int Width { get => iWidth; set { iWidth = value; Changed(); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public RepositoryItem ColumnEdit { get => oEdit; set { oEdit = value; Changed(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ColumnSortMode SortMode { get; set; }
        public ColumnSortOrder SortOrder { get => eSort; set { eSort = value; if (value == ColumnSortOrder.None) iSortIndex = -1; else if (iSortIndex < 0) iSortIndex = oView?.Columns.Count(c => c.iSortIndex >= 0) ?? 0; oView?.ApplySort(); } }
        public int SortIndex { get => iSortIndex; set { iSortIndex = value; if (value < 0) eSort = ColumnSortOrder.None; else if (eSort == ColumnSortOrder.None) eSort = ColumnSortOrder.Ascending; oView?.ApplySort(); } }
        /// <summary>Grouping order; grouped columns are sorted first (rows are not folded).</summary>
        public int GroupIndex { get => iGroupIndex; set { iGroupIndex = value; oView?.ApplySort(); Changed(); } }
        public ColumnView View => oView;
        /// <summary>The type of the field's values.</summary>
        public Type ColumnType => oView?.FieldType(sField) ?? typeof(object);
        void Changed() => oView?.LayoutChanged();
        public override string ToString() => Caption;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo() { }
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder order) { Column = column; SortOrder = order; }
        public GridColumn Column { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        internal ColumnView oView;
        public new void AddRange(IEnumerable<GridColumnSortInfo> items)
        {
            foreach (var i in items) { Add(i); if (i.Column != null) { i.Column.SortOrder = i.SortOrder; } }
        }
    }

    /// <summary>The columns of a view; indexed by position or by field name.</summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> lst = new List<GridColumn>();
        readonly ColumnView oView;
        public GridColumnCollection(ColumnView v) { oView = v; }
        public int Count => lst.Count;
        public GridColumn this[int i] => lst[i];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string f) => lst.FirstOrDefault(c => string.Equals(c.FieldName, f, StringComparison.OrdinalIgnoreCase));
        public GridColumn ColumnByName(string n) => lst.FirstOrDefault(c => c.Name == n);
        public void Add(GridColumn c) { if (c == null || lst.Contains(c)) return; c.oView = oView; lst.Add(c); oView.Renumber(null); oView.LayoutChanged(); }
        public GridColumn AddField(string f) { var c = new GridColumn { FieldName = f, Name = "col" + f }; Add(c); return c; }
        public void AddRange(GridColumn[] cols) { oView.BeginUpdate(); foreach (var c in cols) Add(c); oView.EndUpdate(); }
        public void Remove(GridColumn c) { if (lst.Remove(c)) { c.oView = null; oView.LayoutChanged(); } }
        public void Clear() { foreach (var c in lst) c.oView = null; lst.Clear(); oView.LayoutChanged(); }
        public bool Contains(GridColumn c) => lst.Contains(c);
        public int IndexOf(GridColumn c) => lst.IndexOf(c);
        public IEnumerator<GridColumn> GetEnumerator() => lst.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => lst.GetEnumerator();
    }

    /// <summary>A live list of the shown columns, in their visible order.</summary>
    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>
    {
        readonly Func<List<GridColumn>> fnList;
        internal GridColumnReadOnlyCollection(Func<List<GridColumn>> f) { fnList = f; }
        public int Count => fnList().Count;
        public GridColumn this[int i] => fnList()[i];
        public bool Contains(GridColumn c) => fnList().Contains(c);
        public int IndexOf(GridColumn c) => fnList().IndexOf(c);
        public IEnumerator<GridColumn> GetEnumerator() => fnList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int row, GridColumn col, object value) { RowHandle = row; Column = col; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics g, Rectangle r, AppearanceObject a) { Graphics = g; Bounds = r; Appearance = a; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics g, Rectangle r, AppearanceObject a, int row, GridColumn col, object value, string text) : base(g, r, a) { RowHandle = row; Column = col; CellValue = value; DisplayText = text; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics g, Rectangle r, AppearanceObject a, int row, object info) : base(g, r, a) { RowHandle = row; Info = info; }
        public int RowHandle { get; }
        public object Info { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int row, bool allow) { RowHandle = row; Allow = allow; }
        public int RowHandle { get; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class DragObjectStartEventArgs : EventArgs
    {
        public DragObjectStartEventArgs(object o) { DragObject = o; }
        public object DragObject { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);
    public class DragObjectDropEventArgs : EventArgs
    {
        public DragObjectDropEventArgs(object o, object pos) { DragObject = o; DropInfo = pos; }
        public object DragObject { get; }
        public object DropInfo { get; }
    }
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

    /// <summary>Base of the views.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        protected GridControl oGrid;
        public string Name { get; set; } = "";
        GridControl oOwner;
        /// <summary>The grid control of the view; the first view given a grid control becomes its main view.</summary>
        public GridControl GridControl { get => oGrid ?? oOwner; set { oOwner = value; if (value != null && value.MainViewSet == null) value.MainView = this; } }
        public virtual object DataSource { get; protected set; }
        public virtual int RowCount => 0;
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; protected set; }
        internal virtual void Attach(GridControl g) { oGrid = g; }
        internal virtual void Detach() { oGrid = null; }
        internal virtual void SetDataSource(object ds) { DataSource = ds; }
        public virtual void PostEditor() { }
        public virtual void RefreshData() { }
        public virtual void LayoutChanged() { }
        public void Focus() => oGrid?.Focus();
        protected int iUpdate;
        public virtual void BeginUpdate() { iUpdate++; }
        public virtual void EndUpdate() { if (--iUpdate <= 0) { iUpdate = 0; LayoutChanged(); } }
        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
        public event EventHandler Click, DoubleClick;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove;
        public event KeyEventHandler KeyDown;
        internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
    }

    /// <summary>A view of rows and columns, shown by the GridControl's DataGridView.</summary>
    public class ColumnView : BaseView
    {
        protected DataGridView dgv => oGrid?.dgv;
        IList oList;
        DataView oDataView;
        int iPrevFocused = GridControl.InvalidRowHandle;
        bool bLayoutPending, bRebuilding;
        string sFilter = "";

        public ColumnView() { Columns = new GridColumnCollection(this); VisibleColumns = new GridColumnReadOnlyCollection(() => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList()); SortInfo.oView = this; }
        public GridColumnCollection Columns { get; }
        public GridColumnReadOnlyCollection VisibleColumns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        internal override void Attach(GridControl g)
        {
            base.Attach(g);
            var d = g.dgv;
            d.CurrentCellChanged += (s, e) => CheckFocusedRow();
            d.SelectionChanged += (s, e) => { if (!bRebuilding) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1)); };
            d.CellFormatting += OnCellFormatting;
            d.CellPainting += (s, e) => { OnCellPainting(s, e); if (!e.Handled) PaintCheck(e); };
            d.RowPrePaint += OnRowPrePaint;
            d.CellBeginEdit += OnCellBeginEdit;
            d.CellClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                // The column's options may have changed since the columns were built (an editor set per focused row).
                if (ColumnOf(e.ColumnIndex) is GridColumn c) d.Columns[e.ColumnIndex].ReadOnly = IsReadOnly(c);
                if (!d.Columns[e.ColumnIndex].ReadOnly && ActiveEditor == null) d.BeginEdit(true);
            };
            d.CellValueChanged += (s, e) => { if (!bRebuilding && e.RowIndex >= 0 && e.ColumnIndex >= 0) RaiseCellValueChanged(e.RowIndex, ColumnOf(e.ColumnIndex), d[e.ColumnIndex, e.RowIndex].Value); };
            d.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Left) OnCheckClick(e.RowIndex, e.ColumnIndex); };
            d.KeyDown += (s, e) => { if (e.KeyCode == Keys.Space && d.CurrentCell != null) OnCheckClick(d.CurrentCell.RowIndex, d.CurrentCell.ColumnIndex); };
            d.CellMouseClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && d.Columns[e.ColumnIndex] is DataGridViewLinkColumn) OpenLinkAt(e.RowIndex, ColumnOf(e.ColumnIndex)); };
            d.ColumnDisplayIndexChanged += (s, e) => { if (!bRebuilding) ReadBackOrder(); };
            d.ColumnWidthChanged += (s, e) => { if (!bRebuilding && !AutoWidth && e.Column.Tag is GridColumn gc) SetWidth(gc, e.Column.Width); };
            d.Sorted += (s, e) => { ReadBackSort(); if (GroupCount > 0) ApplySort(); RowsChanged(); };
            d.DataBindingComplete += (s, e) => { if (!bRebuilding) RowsChanged(); };
            d.Scroll += (s, e) => CancelEditor();
            ApplyOptions();
            LayoutChanged();
        }

        // ---------- data ----------
        internal override void SetDataSource(object ds)
        {
            CancelEditor();
            base.SetDataSource(ds);
            oDataView = null; oList = null;
            object src = ds;
            if (src is DataSet set && set.Tables.Count > 0) src = set.Tables[0];
            if (src is DataTable t) oDataView = t.DefaultView;
            else if (src is DataView v) oDataView = v;
            else if (src is IListSource ls) oList = ls.GetList();
            else if (src is IList l) oList = l;
            if (oDataView != null) { oList = oDataView; sBaseSort = oDataView.Sort ?? ""; }
            if (Columns.Count == 0 && oList != null) PopulateColumns();
            if (dgv == null) return;
            Quiet(() => { dgv.DataSource = oList; ApplySort(); ApplyFilter(); LayoutChanged(); }, true);
        }
        /// <summary>The list the view shows: a bound table's (or data set's first table's) DataView.</summary>
        public override object DataSource { get => oDataView ?? base.DataSource; protected set => base.DataSource = value; }
        /// <summary>Creates a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            BeginUpdate();
            foreach (PropertyDescriptor p in Props()) { var c = Columns.AddField(p.Name); c.Visible = true; }
            EndUpdate();
        }
        PropertyDescriptorCollection Props() => oList is ITypedList tl ? tl.GetItemProperties(null) : oList != null && oList.Count > 0 ? TypeDescriptor.GetProperties(oList[0]) : new PropertyDescriptorCollection(null);
        internal Type FieldType(string f) { var p = Props().Find(f, true); return p?.PropertyType ?? typeof(object); }
        public override int RowCount => dgv?.Rows.Count ?? 0;
        public bool IsValidRowHandle(int h) => h >= 0 && h < RowCount;
        object RowObject(int h) => IsValidRowHandle(h) ? dgv.Rows[h].DataBoundItem : null;
        public DataRow GetDataRow(int h) => (RowObject(h) as DataRowView)?.Row;
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public object GetRowCellValue(int h, string field)
        {
            var o = RowObject(h);
            if (o == null || string.IsNullOrEmpty(field)) return null;
            if (o is DataRowView rv) return rv.Row.Table.Columns.Contains(field) ? rv.Row[field] : UnboundValue(h, field);
            var p = TypeDescriptor.GetProperties(o).Find(field, true);
            return p != null ? p.GetValue(o) : UnboundValue(h, field);
        }
        public object GetRowCellValue(int h, GridColumn c) => c == null ? null : GetRowCellValue(h, c.FieldName);
        object UnboundValue(int h, string field)
        {
            foreach (DataGridViewColumn dc in dgv.Columns) if (dc.Tag is GridColumn gc && gc.FieldName == field) return dgv[dc.Index, h].Value;
            return null;
        }
        public object GetFocusedRowCellValue(string f) => GetRowCellValue(FocusedRowHandle, f);
        public object GetFocusedRowCellValue(GridColumn c) => GetRowCellValue(FocusedRowHandle, c);
        public string GetRowCellDisplayText(int h, GridColumn c) => c == null ? "" : EditFor(h, c)?.DisplayText(GetRowCellValue(h, c)) ?? Format(c, GetRowCellValue(h, c));
        public string GetRowCellDisplayText(int h, string f) => GetRowCellDisplayText(h, Columns.ColumnByFieldName(f));
        public void SetRowCellValue(int h, string field, object value)
        {
            var o = RowObject(h);
            if (o == null) return;
            if (o is DataRowView rv)
            {
                if (!rv.Row.Table.Columns.Contains(field)) return;
                var t = rv.Row.Table.Columns[field].DataType;
                // Text typed into a number or date cell is converted; empty text clears the cell.
                if (value is string sv && t != typeof(string))
                    try { value = sv.Trim().Length == 0 ? DBNull.Value : Convert.ChangeType(sv, t); } catch (FormatException) { return; }
                rv.Row[field] = value ?? DBNull.Value; rv.Row.EndEdit();
            }
            else TypeDescriptor.GetProperties(o).Find(field, true)?.SetValue(o, value);
            dgv.InvalidateRow(h);
            RaiseCellValueChanged(h, Columns.ColumnByFieldName(field), value);
        }
        public void SetRowCellValue(int h, GridColumn c, object value) { if (c != null) SetRowCellValue(h, c.FieldName, value); }
        /// <summary>Deletes the row from its data source.</summary>
        public void DeleteRow(int h)
        {
            var o = RowObject(h);
            if (o is DataRowView rv) rv.Delete();
            else if (o != null && oList != null && !oList.IsReadOnly && !oList.IsFixedSize) { oList.Remove(o); RefreshData(); }
        }
        public override void RefreshData()
        {
            if (dgv == null) return;
            Quiet(() => { if (!(oList is IBindingList)) { dgv.DataSource = null; dgv.DataSource = oList; } dgv.Refresh(); }, false);
            // An open editor takes its cell's value as it is now, so that posting it keeps what was written into the row.
            if (ActiveEditor != null && ActiveEditor.Tag is EditTarget t && IsValidRowHandle(t.Row)) SetRaw(ActiveEditor, GetRowCellValue(t.Row, t.Col));
        }
        /// <summary>Runs a change of the rows or columns without raising focus and selection events on
        /// the way; afterwards the focused and selected rows are those of the same data rows where they
        /// are still shown, and FocusedRowChanged / SelectionChanged are raised once if they changed.</summary>
        void Quiet(Action a, bool newSource)
        {
            if (bRebuilding) { a(); return; }
            int f0 = iPrevFocused;
            object oFocus = newSource ? null : Key(RowObject(FocusedRowHandle));
            var sel = newSource ? new HashSet<object>() : new HashSet<object>(GetSelectedRows().Select(h => Key(RowObject(h))).Where(o => o != null));
            int col = dgv.CurrentCell?.ColumnIndex ?? -1;
            bRebuilding = true;
            try
            {
                a();
                int h = -1;
                if (oFocus != null) for (int i = 0; i < RowCount; i++) if (Equals(Key(RowObject(i)), oFocus)) { h = i; break; }
                if (h < 0 && RowCount > 0) h = newSource ? 0 : Math.Min(Math.Max(0, f0), RowCount - 1);
                if (h >= 0)
                {
                    if (col < 0 || col >= dgv.Columns.Count) col = FirstShownColumn();
                    if (col >= 0) try { dgv.CurrentCell = dgv[col, h]; } catch { }
                }
                dgv.ClearSelection();
                if (sel.Count > 0) for (int i = 0; i < RowCount; i++) if (sel.Contains(Key(RowObject(i)))) dgv.Rows[i].Selected = true;
                if (h >= 0 && (!(OptionsSel?.MultiSelect ?? false) || dgv.SelectedRows.Count == 0)) dgv.Rows[h].Selected = true;
            }
            finally { bRebuilding = false; }
            var now = Key(RowObject(FocusedRowHandle));
            if (FocusedRowHandle != f0 || !Equals(now, oFocus) || (newSource && now != null)) { iPrevFocused = FocusedRowHandle; FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(f0, FocusedRowHandle)); }
            var selNow = new HashSet<object>(GetSelectedRows().Select(h => Key(RowObject(h))));
            if (!selNow.SetEquals(sel)) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));
            RowsChanged();
        }
        /// <summary>What identifies a shown row across sorting and filtering: its DataRow, else the item.</summary>
        static object Key(object o) => o is DataRowView rv ? rv.Row : o;
        /// <summary>Called after the shown rows changed (new data, sort, filter, columns).</summary>
        internal virtual void RowsChanged() { }
        public int LocateByDisplayText(int start, GridColumn c, string text) { for (int i = Math.Max(0, start); i < RowCount; i++) if (GetRowCellDisplayText(i, c) == text) return i; return GridControl.InvalidRowHandle; }

        // ---------- focus and selection ----------
        public int FocusedRowHandle
        {
            get => dgv?.CurrentCell != null ? dgv.CurrentCell.RowIndex : GridControl.InvalidRowHandle;
            set
            {
                if (dgv == null) return;
                if (!IsValidRowHandle(value)) { if (value == GridControl.InvalidRowHandle) try { dgv.CurrentCell = null; } catch { } CheckFocusedRow(); return; }
                var col = dgv.CurrentCell?.ColumnIndex ?? FirstShownColumn();
                if (col < 0) return;
                try { dgv.CurrentCell = dgv[col, value]; } catch { }
                if (!OptionsSel.MultiSelect) { dgv.ClearSelection(); dgv.Rows[value].Selected = true; }
                CheckFocusedRow();
            }
        }
        int FirstShownColumn() { foreach (DataGridViewColumn c in dgv.Columns) if (c.Visible) return c.Index; return -1; }
        public GridColumn FocusedColumn
        {
            get => dgv?.CurrentCell != null ? ColumnOf(dgv.CurrentCell.ColumnIndex) : null;
            set { var dc = DgvColumn(value); if (dc != null && dgv.CurrentCell != null) try { dgv.CurrentCell = dgv[dc.Index, dgv.CurrentCell.RowIndex]; } catch { } }
        }
        void CheckFocusedRow()
        {
            if (bRebuilding || dgv == null) return;
            int f = FocusedRowHandle;
            if (f == iPrevFocused) return;
            PostEditor();
            int p = iPrevFocused; iPrevFocused = f;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(p, f));
        }
        internal virtual GridOptionsSelection OptionsSel => null;
        public int SelectedRowsCount => GetSelectedRows().Length;
        /// <summary>The handles of the selected rows, in row order; without multi-select, the focused row.</summary>
        public int[] GetSelectedRows()
        {
            if (dgv == null) return new int[0];
            var l = dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            foreach (DataGridViewCell c in dgv.SelectedCells) if (!l.Contains(c.RowIndex)) l.Add(c.RowIndex);
            if (l.Count == 0 && IsValidRowHandle(FocusedRowHandle) && !(OptionsSel?.MultiSelect ?? false)) l.Add(FocusedRowHandle);
            l.Sort();
            return l.ToArray();
        }
        public void SelectRow(int h) { if (IsValidRowHandle(h)) dgv.Rows[h].Selected = true; }
        public void ClearSelection() => dgv?.ClearSelection();
        public void MoveFirst() { if (RowCount > 0) FocusedRowHandle = 0; }
        public int TopRowIndex
        {
            get => dgv?.FirstDisplayedScrollingRowIndex ?? 0;
            set { if (dgv != null && value >= 0 && value < RowCount) try { dgv.FirstDisplayedScrollingRowIndex = value; } catch { } }
        }

        // ---------- columns on the DataGridView ----------
        DataGridViewColumn DgvColumn(GridColumn c) { if (dgv == null || c == null) return null; foreach (DataGridViewColumn dc in dgv.Columns) if (dc.Tag == c) return dc; return null; }
        GridColumn ColumnOf(int i) => i >= 0 && i < dgv.Columns.Count ? dgv.Columns[i].Tag as GridColumn : null;
        internal void Renumber(GridColumn moved)
        {
            var l = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ThenBy(c => c == moved ? 0 : 1).ToList();
            for (int i = 0; i < l.Count; i++) SetIndex(l[i], i);
        }
        static void SetWidth(GridColumn c, int w) => typeof(GridColumn).GetField("iWidth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, w);
        static void SetIndex(GridColumn c, int i) { var f = typeof(GridColumn).GetField("iVisibleIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance); f.SetValue(c, i); }
        public override void LayoutChanged()
        {
            if (iUpdate > 0 || dgv == null) { bLayoutPending = true; return; }
            bLayoutPending = false;
            CancelEditor();
            Quiet(RebuildColumns, false);
        }
        void RebuildColumns()
        {
            {
                dgv.Columns.Clear();
                // Grouped columns get no DataGridView column at all. DevExpress also hides them
                // from the headers by default, but it shows their values in group rows, which this
                // stub does not draw.
                foreach (var c in Columns.Where(c => c.Visible && c.GroupIndex < 0).OrderBy(c => c.VisibleIndex))
                {
                    DataGridViewColumn dc;
                    var ed = c.ColumnEdit;
                    if (ed is RepositoryItemPictureEdit || typeof(Image).IsAssignableFrom(c.ColumnType)) { dc = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom }; dc.DefaultCellStyle.NullValue = null; }
                    else if (ed is RepositoryItemHyperLinkEdit) dc = new DataGridViewLinkColumn();
                    else dc = new DataGridViewTextBoxColumn();
                    dc.DataPropertyName = c.FieldName; dc.HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : ""; dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                    dc.Width = Math.Max(c.MinWidth, c.Width > 0 ? c.Width : 75); dc.Tag = c;
                    dc.ReadOnly = IsReadOnly(c);
                    dc.SortMode = c.OptionsColumn.AllowSort != DefaultBoolean.False && AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                    dc.Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False;
                    if (c.AppearanceCell.Options.UseBackColor) dc.DefaultCellStyle.BackColor = c.AppearanceCell.BackColor;
                    if (c.AppearanceCell.Options.UseTextOptions && c.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default)
                        dc.DefaultCellStyle.Alignment = c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                    dgv.Columns.Add(dc);
                }
                // With no column shown, a 2-pixel placeholder keeps the rows (and the focused row) in place.
                if (dgv.Columns.Count == 0) dgv.Columns.Add(new DataGridViewTextBoxColumn { MinimumWidth = 2, Width = 2, ReadOnly = true, Resizable = DataGridViewTriState.False, SortMode = DataGridViewColumnSortMode.NotSortable });
                if (AutoWidth) foreach (DataGridViewColumn dc in dgv.Columns) dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            ApplyOptions();
        }
        bool IsReadOnly(GridColumn c) => !Editable || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || c.ColumnEdit is RepositoryItemCheckEdit || c.ColumnEdit is RepositoryItemHyperLinkEdit;
        public override void EndUpdate() { base.EndUpdate(); if (iUpdate == 0 && bLayoutPending) LayoutChanged(); }
        void ReadBackOrder()
        {
            foreach (DataGridViewColumn dc in dgv.Columns) if (dc.Tag is GridColumn gc) SetIndex(gc, dc.DisplayIndex);
        }
        void ReadBackSort()
        {
            foreach (var c in Columns) { SetSort(c, ColumnSortOrder.None, -1); }
            if (dgv.SortedColumn?.Tag is GridColumn gc) SetSort(gc, dgv.SortOrder == System.Windows.Forms.SortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending, 0);
        }
        static void SetSort(GridColumn c, ColumnSortOrder o, int i)
        {
            typeof(GridColumn).GetField("eSort", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, o);
            typeof(GridColumn).GetField("iSortIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, i);
        }
        /// <summary>Sorts the rows by the grouped columns, then by the sorted columns.</summary>
        internal void ApplySort()
        {
            var keys = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)
                .Concat(Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex)).ToList();
            // Sorting applies only when the source is a DataTable, DataSet or DataView. For a
            // plain list, setting a column's SortOrder or SortIndex changes nothing on screen,
            // whereas DevExpress sorts any data source.
            if (oDataView == null) return;
            var l = keys.Where(c => oDataView.Table.Columns.Contains(c.FieldName)).Select(c => "[" + c.FieldName + "]" + (c.SortOrder == ColumnSortOrder.Descending ? " DESC" : "")).ToList();
            // Without sorted columns the rows keep the order the data source came with.
            string sort = l.Count == 0 ? sBaseSort : string.Join(", ", l);
            if (oDataView.Sort != sort && dgv != null) Quiet(() => { try { oDataView.Sort = sort; } catch { } }, false);
        }
        public int GroupCount
        {
            get => Columns.Count(c => c.GroupIndex >= 0);
            set { /* set by the designer together with the columns' GroupIndex */ var l = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList(); for (int i = value; i < l.Count; i++) l[i].GroupIndex = -1; }
        }
        public GridColumnReadOnlyCollection GroupedColumns => new GridColumnReadOnlyCollection(() => Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList());

        // ---------- filter ----------
        /// <summary>The filter in the DevExpress criteria syntax, applied to the rows as a DataView RowFilter.</summary>
        public string ActiveFilterString
        {
            get
            {
                string a = string.Join(" And ", dicAuto.Where(kv => kv.Value.Text.Length > 0 && kv.Key.oView == this).Select(kv => AutoCriteria(kv.Key, kv.Value.Text)));
                return sFilter.Length == 0 ? a : a.Length == 0 ? sFilter : "(" + sFilter + ") And " + a;
            }
            set
            {
                sFilter = value ?? "";
                bool b = bRebuilding; bRebuilding = true;
                try { foreach (var t in dicAuto.Values) t.Text = ""; } finally { bRebuilding = b; }
                ApplyFilter();
            }
        }
        string sOwnFilter = null, sBaseFilter = "", sBaseSort = "";
        void ApplyFilter()
        {
            // As with sorting, the filter reaches the rows only through a DataView's RowFilter.
            // With a plain list the filter string and the auto filter boxes show no effect, unlike
            // DevExpress, which filters any source.
            if (oDataView == null) return;
            if (sOwnFilter == null || oDataView.RowFilter != sOwnFilter) sBaseFilter = oDataView.RowFilter ?? "";
            string f = ToRowFilter(ActiveFilterString);
            string all = string.IsNullOrEmpty(f) ? sBaseFilter : string.IsNullOrEmpty(sBaseFilter) ? f : "(" + sBaseFilter + ") AND (" + f + ")";
            if (oDataView.RowFilter == all) return;
            Quiet(() => { try { oDataView.RowFilter = all; sOwnFilter = all; } catch { } }, false);
        }

        // ---------- auto filter row ----------
        readonly Dictionary<GridColumn, TextBox> dicAuto = new Dictionary<GridColumn, TextBox>();
        Panel pnlAuto;
        /// <summary>Shows or hides the row of filter boxes above the rows.</summary>
        internal void ShowAutoFilter(bool bShow)
        {
            if (oGrid == null) return;
            if (pnlAuto == null)
            {
                if (!bShow) return;
                // The auto filter row here is a separate panel docked above the DataGridView,
                // holding one text box per shown column. In DevExpress it is a row drawn inside
                // the grid under the column headers.
                pnlAuto = new Panel { Dock = DockStyle.Top, Height = 22, BackColor = SystemColors.Control };
                oGrid.Controls.Add(pnlAuto); pnlAuto.SendToBack();
                dgv.ColumnWidthChanged += (s, e) => PlaceAutoFilter();
                dgv.Scroll += (s, e) => PlaceAutoFilter();
                dgv.ColumnDisplayIndexChanged += (s, e) => PlaceAutoFilter();
                dgv.SizeChanged += (s, e) => PlaceAutoFilter();
            }
            pnlAuto.Visible = bShow;
            PlaceAutoFilter();
        }
        void PlaceAutoFilter()
        {
            if (pnlAuto == null || !pnlAuto.Visible) return;
            foreach (var t in dicAuto.Values) t.Visible = false;
            foreach (DataGridViewColumn dc in dgv.Columns)
            {
                if (!(dc.Tag is GridColumn c)) continue;
                if (!dicAuto.TryGetValue(c, out var t))
                {
                    t = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
                    t.TextChanged += (s, e) => { if (!bRebuilding) ApplyFilter(); };
                    dicAuto[c] = t;
                }
                if (t.Parent != pnlAuto) pnlAuto.Controls.Add(t);
                var r = dgv.GetColumnDisplayRectangle(dc.Index, false);
                t.Visible = r.Width > 0 && c.OptionsFilter.AllowAutoFilter && c.OptionsFilter.AllowFilter;
                t.Bounds = new Rectangle(r.X, 0, r.Width, pnlAuto.Height);
            }
        }
        /// <summary>The criteria of an auto-filter box: "begins with" unless the column asks for another match.</summary>
        static string AutoCriteria(GridColumn c, string text)
        {
            string v = "'" + text.Replace("'", "''") + "'";
            var cond = c.OptionsFilter.AutoFilterCondition;
            return cond == AutoFilterCondition.Equals ? "[" + c.FieldName + "] = " + v
                : cond == AutoFilterCondition.Contains ? "Contains([" + c.FieldName + "], " + v + ")"
                : "StartsWith([" + c.FieldName + "], " + v + ")";
        }
        /// <summary>Turns DevExpress criteria (Contains/StartsWith/EndsWith, IsNull, ==, !=, #date#) into DataView RowFilter syntax.</summary>
        public static string ToRowFilter(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return "";
            string Like(System.Text.RegularExpressions.Match m, string pre, string post) =>
                "Convert(" + m.Groups[1].Value + ", 'System.String') LIKE '" + pre + System.Text.RegularExpressions.Regex.Replace(m.Groups[2].Value, @"[\*%\[\]]", "[$0]") + post + "'";
            var o = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            // Only Contains, StartsWith, EndsWith, IsNullOrEmpty, Is Null and the ==, !=, && and
            // || operators are rewritten. Any other criteria function goes to RowFilter unchanged,
            // and if RowFilter rejects it, ApplyFilter keeps the previous filter. DevExpress
            // instead parses its whole criteria language.
            s = System.Text.RegularExpressions.Regex.Replace(s, @"Contains\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => Like(m, "%", "%"), o);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"StartsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => Like(m, "", "%"), o);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"EndsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => Like(m, "%", ""), o);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"IsNullOrEmpty\(\s*(\[[^\]]+\])\s*\)", "($1 IS NULL OR $1 = '')", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"(\[[^\]]+\])\s+Is\s+Null", "$1 IS NULL", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = s.Replace("==", "=").Replace("!=", "<>").Replace("&&", " AND ").Replace("||", " OR ");
            return s;
        }

        // ---------- drawing and editing ----------
        internal virtual bool Editable => true;
        internal virtual bool AllowSort => true;
        internal virtual bool AutoWidth => false;
        internal virtual void ApplyOptions() { }
        /// <summary>The repository item of a cell: the column's, or the one CustomRowCellEdit picks.</summary>
        internal virtual RepositoryItem EditFor(int h, GridColumn c) => c?.ColumnEdit;
        string Format(GridColumn c, object v) => c.DisplayFormat.FormatType != FormatType.None ? c.DisplayFormat.GetDisplayText(v) : v == null || v == DBNull.Value ? "" : v is DateTime d && d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : v.ToString();
        internal virtual void StyleRow(int h, DataGridViewCellStyle st) { }
        void OnRowPrePaint(object s, DataGridViewRowPrePaintEventArgs e) { }
        void OnCellFormatting(object s, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var c = ColumnOf(e.ColumnIndex);
            if (c == null) return;
            var ed = EditFor(e.RowIndex, c);
            var dc = dgv.Columns[e.ColumnIndex];
            if (ed is RepositoryItemCheckEdit) { e.Value = ""; e.FormattingApplied = true; }
            else if (dc is DataGridViewImageColumn) { e.Value = RepositoryItemPictureEdit.ToImage(e.Value); e.FormattingApplied = true; }
            else { e.Value = ed != null ? ed.DisplayText(e.Value) : Format(c, e.Value); e.FormattingApplied = true; }
            StyleRow(e.RowIndex, e.CellStyle);
            StyleCell(e.RowIndex, e.CellStyle);
        }
        internal virtual void StyleCell(int h, DataGridViewCellStyle st) { }
        internal virtual void OnCellPainting(object s, DataGridViewCellPaintingEventArgs e) { }

        /// <summary>Draws a check box for check-edit cells, and the image and text for image combo cells.</summary>
        void PaintCheck(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var c = ColumnOf(e.ColumnIndex);
            var item = c == null ? null : EditFor(e.RowIndex, c);
            if (item is RepositoryItemImageComboBox ic && ic.SmallImages is ImageList il)
            {
                var it = ic.Items.GetItem(GetRowCellValue(e.RowIndex, c));
                if (it == null || it.ImageIndex < 0 || it.ImageIndex >= il.Images.Count) return;
                e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                var img = il.Images[it.ImageIndex];
                int iTop = e.CellStyle.Padding.Top;
                e.Graphics.DrawImage(img, e.CellBounds.X + 2, e.CellBounds.Y + iTop + (e.CellBounds.Height - iTop - img.Height) / 2, img.Width, img.Height);
                var rt = new Rectangle(e.CellBounds.X + img.Width + 4, e.CellBounds.Y + iTop, Math.Max(0, e.CellBounds.Width - img.Width - 4), e.CellBounds.Height - iTop);
                bool sel = (e.State & DataGridViewElementStates.Selected) != 0;
                TextRenderer.DrawText(e.Graphics, it.Description ?? "", e.CellStyle.Font, rt, sel ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                e.Handled = true;
                return;
            }
            if (!(item is RepositoryItemCheckEdit ce)) return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            int top = e.CellStyle.Padding.Top;
            var r = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + top + (e.CellBounds.Height - top - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(e.Graphics, r, ButtonState.Flat | (ce.IsChecked(GetRowCellValue(e.RowIndex, c)) ? ButtonState.Checked : ButtonState.Normal));
            e.Handled = true;
        }
        void OnCheckClick(int row, int col)
        {
            if (row < 0 || col < 0) return;
            var e = new DataGridViewCellEventArgs(col, row);
            var c = ColumnOf(e.ColumnIndex);
            if (c == null || !(EditFor(e.RowIndex, c) is RepositoryItemCheckEdit ce)) return;
            if (!Editable || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || ce.ReadOnly) return;
            // The check editor raises the item's events with itself as sender, then the value is posted.
            var ed = (CheckEdit)ce.CreateEditor();
            ed.Tag = new EditTarget(e.RowIndex, c);
            SetRaw(ed, GetRowCellValue(e.RowIndex, c));
            ActiveEditor = ed;
            ed.Checked = !ed.Checked;
            PostEditor();
        }
        static void SetRaw(BaseEdit ed, object v)
        {
            typeof(BaseEdit).GetField("oValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ed, v);
            typeof(BaseEdit).GetMethod("ShowValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ed, null);
        }
        class EditTarget { public int Row; public GridColumn Col; public EditTarget(int r, GridColumn c) { Row = r; Col = c; } }

        void OnCellBeginEdit(object s, DataGridViewCellCancelEventArgs e)
        {
            var c = ColumnOf(e.ColumnIndex);
            var ed = EditFor(e.RowIndex, c);
            if (ed == null) { ActiveEditor = null; return; }
            e.Cancel = true;
            ShowEditor(e.RowIndex, c, ed);
        }
        void ShowEditor(int h, GridColumn c, RepositoryItem item)
        {
            if (!Editable || !c.OptionsColumn.AllowEdit || item is RepositoryItemCheckEdit) return;
            CancelEditor();
            var dc = DgvColumn(c);
            if (dc == null) return;
            var ed = item.CreateEditor();
            ed.Tag = new EditTarget(h, c);
            SetRaw(ed, GetRowCellValue(h, c));
            var r = dgv.GetCellDisplayRectangle(dc.Index, h, false);
            ed.Bounds = r;
            dgv.Controls.Add(ed);
            ActiveEditor = ed;
            ed.KeyDown += (s2, k) => { if (k.KeyCode == Keys.Enter) { PostEditor(); CancelEditor(); dgv.Focus(); } else if (k.KeyCode == Keys.Escape) { CancelEditor(); dgv.Focus(); } };
            ed.Leave += (s2, k) => { if (ActiveEditor == ed) { PostEditor(); CancelEditor(); } };
            ed.Focus();
        }
        /// <summary>Writes the active editor's value to its cell.</summary>
        public override void PostEditor()
        {
            if (dgv != null && dgv.IsCurrentCellInEditMode) dgv.EndEdit();
            var ed = ActiveEditor;
            if (ed == null || !(ed.Tag is EditTarget t)) return;
            if (!IsValidRowHandle(t.Row)) return;
            var old = GetRowCellValue(t.Row, t.Col);
            var v = ed.EditValue;
            if (ed is TextEdit && !(ed is ButtonEdit) && !(v is string) && v == null) v = ed.Text;
            if (!Equals(old?.ToString(), v?.ToString())) SetRowCellValue(t.Row, t.Col, v);
        }
        void CancelEditor()
        {
            var ed = ActiveEditor;
            if (ed == null) return;
            ActiveEditor = null;
            if (dgv != null && dgv.Controls.Contains(ed)) { dgv.Controls.Remove(ed); ed.Dispose(); }
        }
        /// <summary>A click on a hyperlink cell of an editable column opens its editor, which raises OpenLink.</summary>
        void OpenLinkAt(int h, GridColumn c)
        {
            if (!(EditFor(h, c) is RepositoryItemHyperLinkEdit item) || !Editable || !c.OptionsColumn.AllowEdit) return;
            var ed = (HyperLinkEdit)item.CreateEditor();
            ed.Tag = new EditTarget(h, c);
            SetRaw(ed, GetRowCellValue(h, c));
            ActiveEditor = ed;
            ed.ShowLink();
        }
        internal void RaiseCellValueChanged(int h, GridColumn c, object v) => CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(h, c, v));

        // ---------- layout XML ----------
        /// <summary>Saves the columns (name, field, caption, shown, order, width, sort, group) and the filter.</summary>
        public void SaveLayoutToXml(string path)
        {
            using (var fs = File.Create(path)) SaveLayoutToStream(fs);
        }
        void SaveLayoutToStream(Stream s)
        {
            // Only the XtraSerializer root element follows the DevExpress layout format. The
            // columns and filter are written as this stub's own Columns/Column and
            // ActiveFilterString elements, which a layout file saved by DevExpress does not
            // contain, so such a file restores no column settings or filter here.
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("XtraSerializer")) as XmlElement;
            root.SetAttribute("version", "1.0"); root.SetAttribute("application", "View");
            var cols = root.AppendChild(doc.CreateElement("Columns"));
            foreach (var c in Columns)
            {
                var e = (XmlElement)cols.AppendChild(doc.CreateElement("Column"));
                e.SetAttribute("Name", c.Name); e.SetAttribute("FieldName", c.FieldName); e.SetAttribute("Caption", c.Caption);
                e.SetAttribute("Visible", c.Visible.ToString()); e.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                e.SetAttribute("Width", c.Width.ToString()); e.SetAttribute("SortOrder", c.SortOrder.ToString());
                e.SetAttribute("SortIndex", c.SortIndex.ToString()); e.SetAttribute("GroupIndex", c.GroupIndex.ToString());
            }
            var f = (XmlElement)root.AppendChild(doc.CreateElement("ActiveFilterString"));
            f.InnerText = ActiveFilterString;
            var w = XmlWriter.Create(s, new XmlWriterSettings { Indent = true, CloseOutput = false });
            doc.Save(w); w.Flush();
        }
        /// <summary>Restores a saved layout: matched columns (by Name, else FieldName) take the saved settings,
        /// saved columns that the view lacks are added, the view's other columns are kept as they are.</summary>
        public void RestoreLayoutFromXml(string path)
        {
            if (!File.Exists(path)) return;
            using (var fs = File.OpenRead(path)) RestoreLayoutFromStream(fs);
        }
        void RestoreLayoutFromStream(Stream s)
        {
            var doc = new XmlDocument();
            // A file that is not well-formed XML is skipped without an exception and without
            // changing any column.
            try { doc.Load(s); } catch (XmlException) { return; }
            BeginUpdate();
            try
            {
                foreach (XmlElement e in doc.SelectNodes("//Columns/Column"))
                {
                    string name = e.GetAttribute("Name"), field = e.GetAttribute("FieldName");
                    var c = (name.Length > 0 ? Columns.ColumnByName(name) : null) ?? Columns.ColumnByFieldName(field);
                    if (c == null) { c = new GridColumn { Name = name, FieldName = field }; Columns.Add(c); }
                    if (e.HasAttribute("Caption")) c.Caption = e.GetAttribute("Caption");
                    int.TryParse(e.GetAttribute("Width"), out int w); if (w > 0) c.Width = w;
                    int.TryParse(e.GetAttribute("VisibleIndex"), out int vi);
                    if (e.GetAttribute("Visible") == "True" && vi >= 0) { SetIndex(c, vi); c.Visible = true; SetIndex(c, vi); } else c.Visible = false;
                    Enum.TryParse(e.GetAttribute("SortOrder"), out ColumnSortOrder so);
                    int.TryParse(e.GetAttribute("SortIndex"), out int si); SetSort(c, so, so == ColumnSortOrder.None ? -1 : si);
                    if (int.TryParse(e.GetAttribute("GroupIndex"), out int gi)) typeof(GridColumn).GetField("iGroupIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, gi);
                }
                Renumber(null);
                var fe = doc.SelectSingleNode("//ActiveFilterString");
                if (fe != null) ActiveFilterString = fe.InnerText;
            }
            finally { EndUpdate(); }
            ApplySort();
        }

        /// <summary>Writes the shown columns and rows as an Excel 2003 XML spreadsheet.</summary>
        public void ExportToXls(string path)
        {
            var cols = VisibleColumns.ToList();
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
            sb.Append("<Styles><Style ss:ID=\"h\"><Font ss:Bold=\"1\"/></Style></Styles>\n<Worksheet ss:Name=\"Sheet1\"><Table>\n<Row>");
            foreach (var c in cols) sb.Append("<Cell ss:StyleID=\"h\"><Data ss:Type=\"String\">").Append(Esc(c.Caption)).Append("</Data></Cell>");
            sb.Append("</Row>\n");
            for (int h = 0; h < RowCount; h++)
            {
                sb.Append("<Row>");
                foreach (var c in cols)
                {
                    var v = GetRowCellValue(h, c);
                    bool num = (v is int || v is long || v is decimal || v is double || v is float || v is short) && c.ColumnEdit == null;
                    sb.Append("<Cell><Data ss:Type=\"").Append(num ? "Number" : "String").Append("\">")
                      .Append(Esc(num ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : GetRowCellDisplayText(h, c))).Append("</Data></Cell>");
                }
                sb.Append("</Row>\n");
            }
            sb.Append("</Table></Worksheet>\n</Workbook>\n");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
        static string Esc(string s) => System.Security.SecurityElement.Escape(s ?? "");

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler { class ViewHandlerPlaceholder { } }
