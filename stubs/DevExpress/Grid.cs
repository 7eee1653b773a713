// Stand-in for DevExpress.XtraGrid: GridControl with its GridView, columns, layout XML,
// column chooser and export, built on a Windows Forms DataGridView. A row handle is the row's
// index in the shown (filtered, sorted) list; InvalidRowHandle means none.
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

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>
    /// Nothing in this stub reads the level tree, so its nodes' RelationName values never bring up
    /// detail views under master rows the way the DevExpress grid does.
    /// </summary>
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }
    public class GridLevelNodeCollection : List<GridLevelNode> { }
    public class GridLevelTree { public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection(); }

    /// <summary>A summary (sum, count, ...) of a column's values.</summary>
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType type, string fieldName, string displayFormat) { SummaryType = type; FieldName = fieldName; DisplayFormat = displayFormat; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
    }
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType type, string fieldName, GridColumn showInColumn, string displayFormat) : base(type, fieldName, displayFormat) { ShowInGroupColumnFooter = showInColumn; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }
    /// <summary>
    /// This stub only stores group summary items and never computes them, because it has no group
    /// rows or group footers to show them in, unlike DevExpress.
    /// </summary>
    public class GridGroupSummaryItemCollection : List<GridGroupSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i as GridGroupSummaryItem ?? new GridGroupSummaryItem(i.SummaryType, i.FieldName, null, i.DisplayFormat)); }
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
        public new void AddRange(IEnumerable<BaseView> views) { foreach (var v in views) if (!Contains(v)) Add(v); }
    }

    /// <summary>The grid control: shows its MainView (a GridView) over its DataSource.</summary>
    public partial class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        internal readonly GridDataView dgv;
        BaseView oMain;
        object oDataSource;
        ToolTipController oTip;

        public GridControl()
        {
            dgv = new GridDataView(this) { Dock = DockStyle.Fill };
            Controls.Add(dgv);
        }
        public BaseView MainView
        {
            get { if (oMain == null) MainView = new GridView(); return oMain; }
            set
            {
                if (oMain == value) return;
                oMain?.Detach();
                oMain = value;
                if (value != null) { if (!ViewCollection.Contains(value)) ViewCollection.Add(value); value.Attach(this); if (oDataSource != null) value.SetDataSource(oDataSource); }
            }
        }
        internal BaseView MainViewSet => oMain;
        public BaseView DefaultView => MainView;
        /// <summary>
        /// Getting FocusedView here always returns MainView, and setting it does nothing. In
        /// DevExpress, setting it moves focus to the given view, such as an open detail view.
        /// </summary>
        public BaseView FocusedView { get => MainView; set { } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object DataSource
        {
            get => oDataSource;
            set { oDataSource = value; MainView.SetDataSource(value); }
        }
        public ToolTipController ToolTipController { get => oTip; set { oTip = value; value?.AddClientControl(this, dgv); } }
        public bool UseDisabledStatePainter { get; set; } = true;
        public DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public override bool Focused => dgv.Focused || base.Focused || ContainsFocus;
        public new bool Focus() => dgv.Focus();
        public new void Refresh() { base.Refresh(); dgv.Invalidate(); }
        /// <summary>Re-reads the data source (after rows were added or removed).</summary>
        public void RefreshDataSource() { MainView.SetDataSource(oDataSource); }
        /// <summary>
        /// This returns MainView for any point inside the client area, even over the auto filter
        /// panel, because the stub has no other views to hit-test.
        /// </summary>
        public BaseView GetViewAt(Point p) => ClientRectangle.Contains(p) ? MainView : null;
        public new bool AllowDrop { get => base.AllowDrop; set { base.AllowDrop = value; dgv.AllowDrop = value; } }
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set { base.ContextMenuStrip = value; dgv.ContextMenuStrip = value; } }
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In DevExpress they bracket the designer's
        /// initialization so the grid defers its updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Writes the shown columns and rows to an Excel 2003 XML spreadsheet.</summary>
        public void ExportToXls(string path) => (MainView as ColumnView)?.ExportToXls(path);
    }

    /// <summary>The DataGridView inside a GridControl; forwards its mouse and key events to the control
    /// (as DevExpress raises them on the grid control) and to the view.</summary>
    internal class GridDataView : DataGridView
    {
        readonly GridControl oGrid;
        public GridDataView(GridControl g)
        {
            oGrid = g;
            AutoGenerateColumns = false; AllowUserToAddRows = false; AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false; RowHeadersWidth = 24; SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window; BorderStyle = System.Windows.Forms.BorderStyle.None;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2; ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataError += (s, e) => { e.ThrowException = false; };
        }
        // Mouse events reach the view and the grid control in the grid control's coordinates, as
        // DXMouseEventArgs; a view handler that sets Handled stops the grid's own handling.
        // A right press on a selected row keeps the selection (the menu then acts on all selected rows).
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var a = oGrid.ToGrid(e); oGrid.View?.RaiseMouseDown(a); if (a.Handled) return;
            int iRow = HitTest(e.X, e.Y).RowIndex;
            if (e.Button != MouseButtons.Right || iRow < 0 || !Rows[iRow].Selected) base.OnMouseDown(e);
            oGrid.RaiseMouse(0, a);
        }
        protected override void OnMouseUp(MouseEventArgs e) { var a = oGrid.ToGrid(e); oGrid.View?.RaiseMouseUp(a); if (a.Handled) return; base.OnMouseUp(e); oGrid.RaiseMouse(1, a); }
        protected override void OnMouseMove(MouseEventArgs e) { var a = oGrid.ToGrid(e); oGrid.View?.RaiseMouseMove(a); if (a.Handled) return; base.OnMouseMove(e); oGrid.RaiseMouse(2, a); }
        protected override void OnMouseClick(MouseEventArgs e) { base.OnMouseClick(e); oGrid.RaiseMouse(3, oGrid.ToGrid(e)); }
        protected override void OnMouseDoubleClick(MouseEventArgs e) { base.OnMouseDoubleClick(e); oGrid.RaiseMouse(4, oGrid.ToGrid(e)); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); oGrid.View?.RaiseClick(e); oGrid.RaiseEvent(0, e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); oGrid.View?.RaiseDoubleClick(e); oGrid.RaiseEvent(1, e); }
        protected override void OnKeyDown(KeyEventArgs e) { oGrid.View?.RaiseKeyDown(e); if (!e.Handled) oGrid.RaiseKey(0, e); if (!e.Handled) base.OnKeyDown(e); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); oGrid.RaiseKey(1, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); oGrid.RaiseKeyPress(e); }
        protected override void OnDragEnter(DragEventArgs e) { base.OnDragEnter(e); oGrid.RaiseDrag(0, e); }
        protected override void OnDragOver(DragEventArgs e) { base.OnDragOver(e); oGrid.RaiseDrag(1, e); }
        protected override void OnDragDrop(DragEventArgs e) { base.OnDragDrop(e); oGrid.RaiseDrag(2, e); }
        protected override void OnDragLeave(EventArgs e) { base.OnDragLeave(e); oGrid.RaiseEvent(2, e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); oGrid.RaiseEvent(3, e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); }
        // A right click on a column header shows the column menu only: it neither sorts nor opens the grid's context menu.
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) base.OnColumnHeaderMouseClick(e);
            else if (oGrid.View is GridView gv && gv.OptionsMenu.EnableColumnMenu) gv.ShowColumnMenu(Columns[e.ColumnIndex].Tag as GridColumn);
        }
        protected override void WndProc(ref Message m)
        {
            Point p = PointToClient(Cursor.Position);
            if (m.Msg == 0x7B && HitTest(p.X, p.Y).Type == DataGridViewHitTestType.ColumnHeader) return; // WM_CONTEXTMENU
            base.WndProc(ref m);
        }
        protected override bool ProcessDialogKey(Keys k)
        {
            if (k == Keys.Tab && oGrid.View is GridView gv && gv.OptionsBehavior.FocusLeaveOnTab) { oGrid.Parent?.SelectNextControl(oGrid, true, true, true, true); return true; }
            return base.ProcessDialogKey(k);
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        internal ColumnView View => oMain as ColumnView;
        internal DXMouseEventArgs ToGrid(MouseEventArgs e)
        {
            var p = PointToClient(dgv.PointToScreen(e.Location));
            return new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }
        internal void RaiseMouse(int k, MouseEventArgs a)
        {
            if (k == 0) OnMouseDown(a); else if (k == 1) OnMouseUp(a); else if (k == 2) OnMouseMove(a); else if (k == 3) OnMouseClick(a); else OnMouseDoubleClick(a);
        }
        internal void RaiseEvent(int k, EventArgs e) { if (k == 0) OnClick(e); else if (k == 1) OnDoubleClick(e); else if (k == 2) OnDragLeave(e); else OnGotFocus(e); }
        internal void RaiseKey(int k, KeyEventArgs e) { if (k == 0) OnKeyDown(e); else OnKeyUp(e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) => OnKeyPress(e);
        internal void RaiseDrag(int k, DragEventArgs e) { if (k == 0) OnDragEnter(e); else if (k == 1) OnDragOver(e); else OnDragDrop(e); }
    }
}
