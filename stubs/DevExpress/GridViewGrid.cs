// Stand-in for DevExpress.XtraGrid.Views.Grid (GridView, its options, appearances, hit info and
// column chooser) and the card / layout views, on the ColumnView of GridView.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridOptionsView
    {
        internal Action Changed;
        bool bAuto = true, bHeaders = true, bIndicator = true;
        DefaultBoolean bH = DefaultBoolean.Default, bV = DefaultBoolean.Default;
        public GridAnimationType AnimationType { get; set; }
        public bool ColumnAutoWidth { get => bAuto; set { bAuto = value; Changed?.Invoke(); } }
        bool bAutoFilter;
        public bool ShowAutoFilterRow { get => bAutoFilter; set { bAutoFilter = value; Changed?.Invoke(); } }
        public bool ShowColumnHeaders { get => bHeaders; set { bHeaders = value; Changed?.Invoke(); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        /// <summary>
        /// ShowFooter and ShowGroupPanel are only stored and never drawn in this stub, since
        /// neither calls Changed nor is read by ApplyOptions; in DevExpress, setting them true
        /// shows the footer row and the group-by panel above the column headers.
        /// </summary>
        public bool ShowFooter { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get => bH; set { bH = value; Changed?.Invoke(); } }
        public DefaultBoolean ShowVerticalLines { get => bV; set { bV = value; Changed?.Invoke(); } }
        public bool ShowIndicator { get => bIndicator; set { bIndicator = value; Changed?.Invoke(); } }
    }
    public class GridOptionsBehavior
    {
        internal Action Changed;
        bool bEditable = true;
        public bool Editable { get => bEditable; set { bEditable = value; Changed?.Invoke(); } }
        /// <summary>
        /// FocusLeaveOnTab is only stored here, with nothing in this stub reading it; in
        /// DevExpress, setting it true lets the Tab key move focus out of the grid to the next
        /// control.
        /// </summary>
        public bool FocusLeaveOnTab { get; set; }
    }
    public class GridOptionsSelection
    {
        internal Action Changed;
        bool bMulti;
        public bool MultiSelect { get => bMulti; set { bMulti = value; Changed?.Invoke(); } }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }
    public class GridOptionsCustomization
    {
        internal Action Changed;
        bool bSort = true, bMove = true;
        public bool AllowColumnMoving { get => bMove; set { bMove = value; Changed?.Invoke(); } }
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get => bSort; set { bSort = value; Changed?.Invoke(); } }
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; }
    }
    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
    }
    public class GridOptionsDetail
    {
        public bool EnableDetailToolTip { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int row, AppearanceObject a) { RowHandle = row; Appearance = a; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int row, GridColumn col, RepositoryItem item) { RowHandle = row; Column = col; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    /// <summary>The column chooser: lists the hidden columns; double-click or drag one onto the grid shows it.</summary>
    public class CustomizationForm : Form
    {
        readonly ListBox lst = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly GridView oView;
        public CustomizationForm(GridView v)
        {
            oView = v; Text = "Customization"; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false;
            Size = new Size(200, 300); StartPosition = FormStartPosition.Manual; Controls.Add(lst);
            lst.DoubleClick += (s, e) => { if (lst.SelectedItem is GridColumn c) { c.Visible = true; Fill(); } };
            lst.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && lst.SelectedItem is GridColumn c && e.Clicks == 1) lst.DoDragDrop(c, DragDropEffects.Move); };
            Fill();
        }
        internal void Fill()
        {
            lst.Items.Clear();
            foreach (var c in oView.Columns.Where(c => !c.Visible && c.OptionsColumn.ShowInCustomizationForm).OrderBy(c => c.Caption)) lst.Items.Add(c);
        }
    }

    /// <summary>The grid view: rows, columns, focused row and selection over the GridControl.</summary>
    public class GridView : ColumnView
    {
        CustomizationForm frmCustom;
        public GridView() { Hook(); }
        void Hook()
        {
            OptionsView.Changed = ApplyOptions; OptionsBehavior.Changed = () => LayoutChanged();
            OptionsSelection.Changed = ApplyOptions; OptionsCustomization.Changed = () => LayoutChanged();
        }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public DevExpress.XtraGrid.GridGroupSummaryItemCollection GroupSummary { get; } = new DevExpress.XtraGrid.GridGroupSummaryItemCollection();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public object Images { get; set; }
        internal override GridOptionsSelection OptionsSel => OptionsSelection;
        internal override bool Editable => OptionsBehavior.Editable;
        internal override bool AllowSort => OptionsCustomization.AllowSort;
        internal override bool AutoWidth => OptionsView.ColumnAutoWidth;

        internal override void Attach(GridControl g)
        {
            base.Attach(g);
            g.dgv.RowPostPaint += PaintGroupBand;
            g.dgv.CellMouseDown += (s, e) =>
            {
                int gi = e.RowIndex >= 0 ? GroupOfRow(e.RowIndex) : -1;
                if (gi >= 0 && e.Button == MouseButtons.Left && e.Y < iGroupBand) ToggleGroup(gi);
            };
        }
        /// <summary>The column header menu: sort, group by the column, hide it, the column chooser.</summary>
        internal void ShowColumnMenu(GridColumn c)
        {
            if (c == null) return;
            var m = new ContextMenuStrip();
            bool sort = AllowSort && c.OptionsColumn.AllowSort != DefaultBoolean.False;
            if (sort)
            {
                m.Items.Add("Sort Ascending", null, (s, e) => { foreach (var o in Columns) if (o != c && o.GroupIndex < 0) o.SortOrder = DevExpress.Data.ColumnSortOrder.None; c.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending; });
                m.Items.Add("Sort Descending", null, (s, e) => { foreach (var o in Columns) if (o != c && o.GroupIndex < 0) o.SortOrder = DevExpress.Data.ColumnSortOrder.None; c.SortOrder = DevExpress.Data.ColumnSortOrder.Descending; });
                m.Items.Add("Clear Sorting", null, (s, e) => c.SortOrder = DevExpress.Data.ColumnSortOrder.None);
            }
            if (OptionsCustomization.AllowGroup && c.OptionsColumn.AllowGroup != DefaultBoolean.False)
            {
                m.Items.Add(new ToolStripSeparator());
                m.Items.Add("Group By This Column", null, (s, e) => c.GroupIndex = GroupCount);
                if (GroupCount > 0) m.Items.Add("Ungroup All", null, (s, e) => { BeginUpdate(); foreach (var o in Columns) o.GroupIndex = -1; EndUpdate(); });
            }
            m.Items.Add(new ToolStripSeparator());
            if (c.OptionsColumn.AllowMove) m.Items.Add("Remove This Column", null, (s, e) => c.Visible = false);
            m.Items.Add("Column Chooser", null, (s, e) => ColumnsCustomization());
            m.Show(Cursor.Position);
        }
        internal override void ApplyOptions()
        {
            if (dgv == null) return;
            dgv.MultiSelect = OptionsSelection.MultiSelect;
            ShowAutoFilter(OptionsView.ShowAutoFilterRow);
            dgv.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            dgv.RowHeadersVisible = OptionsView.ShowIndicator;
            dgv.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            bool h = OptionsView.ShowHorizontalLines != DefaultBoolean.False, v = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            dgv.CellBorderStyle = h && v ? DataGridViewCellBorderStyle.Single : h ? DataGridViewCellBorderStyle.SingleHorizontal : v ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            if (Appearance.Row.Options.UseFont && Appearance.Row.Font != null) dgv.DefaultCellStyle.Font = Appearance.Row.Font;
            if (Appearance.HeaderPanel.Options.UseFont && Appearance.HeaderPanel.Font != null) dgv.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
            if (Appearance.SelectedRow.Options.UseBackColor && !Appearance.SelectedRow.BackColor.IsEmpty) dgv.DefaultCellStyle.SelectionBackColor = Appearance.SelectedRow.BackColor;
            if (Appearance.Empty.Options.UseBackColor && !Appearance.Empty.BackColor.IsEmpty) dgv.BackgroundColor = Appearance.Empty.BackColor;
        }

        internal override RepositoryItem EditFor(int h, GridColumn c)
        {
            var item = c?.ColumnEdit;
            if (CustomRowCellEdit != null && c != null && h >= 0) { var e = new CustomRowCellEditEventArgs(h, c, item); CustomRowCellEdit(this, e); item = e.RepositoryItem; }
            return item;
        }
        internal override void StyleRow(int h, DataGridViewCellStyle st)
        {
            var a = new AppearanceObject();
            if (Appearance.Row.Options.UseBackColor && !Appearance.Row.BackColor.IsEmpty) a.BackColor = Appearance.Row.BackColor;
            if (Appearance.Row.Options.UseForeColor && !Appearance.Row.ForeColor.IsEmpty) a.ForeColor = Appearance.Row.ForeColor;
            if (RowStyle != null) RowStyle(this, new RowStyleEventArgs(h, a));
            if (!a.BackColor.IsEmpty) st.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) st.ForeColor = a.ForeColor;
            if (a.Font != null) st.Font = a.Font;
        }
        internal override void OnCellPainting(object s, DataGridViewCellPaintingEventArgs e)
        {
            if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(dgv.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            var a = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            var args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, a, e.RowIndex, c, GetRowCellValue(e.RowIndex, c), e.FormattedValue?.ToString());
            CustomDrawCell(this, args);
            if (args.Handled) { e.Handled = true; return; }
            if (a.Font != null) e.CellStyle.Font = a.Font;
            if (!a.BackColor.IsEmpty) e.CellStyle.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.ForeColor;
        }

        /// <summary>What is at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point p)
        {
            var hi = new GridHitInfo { HitPoint = p, View = this };
            if (dgv == null) return hi;
            var pd = dgv.PointToClient(oGrid.PointToScreen(p));
            if (!dgv.ClientRectangle.Contains(pd)) return hi;
            var ht = dgv.HitTest(pd.X, pd.Y);
            // A point on a group band lies inside the first data row's cell, so this stub reports
            // that row's index with RowCell. In DevExpress, a group row is a row of its own with a
            // negative handle.
            hi.RowHandle = ht.RowIndex >= 0 ? ht.RowIndex : GridControl.InvalidRowHandle;
            hi.Column = ht.ColumnIndex >= 0 ? dgv.Columns[ht.ColumnIndex].Tag as GridColumn : null;
            hi.HitTest = ht.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell : ht.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column :
                ht.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.RowIndicator : ht.Type == DataGridViewHitTestType.TopLeftHeader ? GridHitTest.ColumnButton :
                ht.Type == DataGridViewHitTestType.HorizontalScrollBar || ht.Type == DataGridViewHitTestType.VerticalScrollBar ? GridHitTest.Scrollbar : GridHitTest.EmptyRow;
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        /// <summary>The column chooser while it is shown, else null.</summary>
        public Form CustomizationForm => frmCustom != null && !frmCustom.IsDisposed && frmCustom.Visible ? frmCustom : null;
        /// <summary>Shows the column chooser and raises ShowCustomizationForm.</summary>
        public void ColumnsCustomization()
        {
            if (CustomizationForm == null)
            {
                frmCustom = new CustomizationForm(this);
                var top = oGrid?.FindForm();
                if (oGrid != null) frmCustom.Location = oGrid.PointToScreen(new Point(Math.Max(0, oGrid.Width - frmCustom.Width), 0));
                if (oGrid != null) { oGrid.dgv.AllowDrop = true; oGrid.dgv.DragOver += DragColumnOver; oGrid.dgv.DragDrop += DragColumnDrop; }
                frmCustom.Show(top);
            }
            else frmCustom.Fill();
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
        }
        void DragColumnOver(object s, DragEventArgs e) { if (e.Data.GetDataPresent(typeof(GridColumn))) e.Effect = DragDropEffects.Move; }
        void DragColumnDrop(object s, DragEventArgs e)
        {
            if (!(e.Data.GetData(typeof(GridColumn)) is GridColumn c)) return;
            var p = dgv.PointToClient(new Point(e.X, e.Y));
            var ht = dgv.HitTest(p.X, p.Y);
            c.VisibleIndex = ht.ColumnIndex >= 0 ? dgv.Columns[ht.ColumnIndex].DisplayIndex : VisibleColumns.Count;
            frmCustom?.Fill();
        }
        public event EventHandler ShowCustomizationForm;
        public override void LayoutChanged() { base.LayoutChanged(); if (CustomizationForm != null) frmCustom.Fill(); }

        // Grouping: rows are sorted by the grouped columns, and the first row of each group carries
        // a group header band above its cells. Group k has the row handle -(k + 1). A click on the
        // band collapses or expands the group (GroupRowCollapsing / GroupRowExpanding may refuse);
        // a collapsed group shows its band only.
        readonly List<int[]> lstGroups = new List<int[]>();   // {first row, row count}
        readonly List<string> lstGroupKeys = new List<string>();
        /// <summary>
        /// This set starts empty, so every group in this stub starts expanded. In DevExpress, group
        /// rows start collapsed unless the view's AutoExpandAllGroups option is turned on.
        /// </summary>
        readonly HashSet<string> setCollapsed = new HashSet<string>();
        const int iGroupBand = 22;
        internal override void RowsChanged()
        {
            lstGroups.Clear(); lstGroupKeys.Clear();
            if (dgv == null) return;
            var keys = GroupedColumns.ToList();
            string prev = null;
            for (int i = 0; i < RowCount; i++)
            {
                var row = dgv.Rows[i];
                // Every grouped column's value is joined into one key, so grouping by two columns
                // gives a single flat level of groups here. DevExpress instead nests one group
                // level for each grouped column.
                string k = keys.Count == 0 ? null : string.Join("\u0001", keys.Select(c => GetRowCellValue(i, c)?.ToString() ?? ""));
                bool start = k != null && (i == 0 || k != prev);
                if (start) { lstGroups.Add(new[] { i, 0 }); lstGroupKeys.Add(k); }
                if (k != null) lstGroups[lstGroups.Count - 1][1]++;
                prev = k;
                bool folded = k != null && setCollapsed.Contains(k);
                int h = start ? (folded ? iGroupBand : dgv.RowTemplate.Height + iGroupBand) : dgv.RowTemplate.Height;
                if (row.Height != h) row.Height = h;
                bool vis = start || !folded;
                if (row.Visible != vis) try { row.Visible = vis; } catch (InvalidOperationException) { }
            }
        }
        /// <summary>Collapses or expands group g after asking GroupRowCollapsing / GroupRowExpanding.</summary>
        void ToggleGroup(int g, bool? expand = null)
        {
            string k = lstGroupKeys[g];
            bool isExpanded = !setCollapsed.Contains(k), exp = expand ?? !isExpanded;
            if (exp == isExpanded) return;
            var a = new RowAllowEventArgs(-(g + 1), true);
            (exp ? GroupRowExpanding : GroupRowCollapsing)?.Invoke(this, a);
            if (!a.Allow) return;
            if (!exp)
            {
                int f = FocusedRowHandle, first = lstGroups[g][0];
                if (f > first && f < first + lstGroups[g][1]) FocusedRowHandle = first;
                setCollapsed.Add(k);
            }
            else setCollapsed.Remove(k);
            RowsChanged();
        }
        internal override void StyleCell(int h, DataGridViewCellStyle st) { if (GroupOfRow(h) >= 0) st.Padding = new Padding(st.Padding.Left, iGroupBand, st.Padding.Right, st.Padding.Bottom); }
        int GroupOfRow(int i) { for (int g = 0; g < lstGroups.Count; g++) if (lstGroups[g][0] == i) return g; return -1; }
        void PaintGroupBand(object s, DataGridViewRowPostPaintEventArgs e)
        {
            int g = GroupOfRow(e.RowIndex);
            if (g < 0) return;
            var r = new Rectangle(e.RowBounds.X, e.RowBounds.Y, e.RowBounds.Width, iGroupBand);
            var ga = Appearance.GroupRow;
            var a = new AppearanceObject { BackColor = ga.Options.UseBackColor && !ga.BackColor.IsEmpty ? ga.BackColor : SystemColors.ControlLight, ForeColor = ga.Options.UseForeColor && !ga.ForeColor.IsEmpty ? ga.ForeColor : SystemColors.ControlText, Font = ga.Options.UseFont && ga.Font != null ? ga.Font : new Font(dgv.Font, FontStyle.Bold) };
            var cols = GroupedColumns.ToList();
            var values = cols.Select(c => GetRowCellDisplayText(e.RowIndex, c)).ToList();
            var info = new GridGroupRowInfo
            {
                Column = cols.FirstOrDefault(), RowHandle = -(g + 1), EditValue = cols.Count > 0 ? GetRowCellValue(e.RowIndex, cols[0]) : null,
                GroupValueText = string.Join(" / ", values),
                GroupText = string.Join(" / ", cols.Select((c, i) => c.Caption + ": [#image]" + values[i])) + " (" + lstGroups[g][1] + ")"
            };
            var args = new RowObjectCustomDrawEventArgs(e.Graphics, r, a, info.RowHandle, info);
            CustomDrawGroupRow?.Invoke(this, args);
            if (args.Handled) return;
            using (var b = new SolidBrush(a.BackColor)) e.Graphics.FillRectangle(b, r);
            var rb = new Rectangle(r.X + 5, r.Y + (r.Height - 9) / 2, 9, 9);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rb);
            e.Graphics.DrawLine(SystemPens.ControlText, rb.X + 2, rb.Y + 4, rb.X + 6, rb.Y + 4);
            if (setCollapsed.Contains(lstGroupKeys[g])) e.Graphics.DrawLine(SystemPens.ControlText, rb.X + 4, rb.Y + 2, rb.X + 4, rb.Y + 6);
            TextRenderer.DrawText(e.Graphics, info.GroupText.Replace("[#image]", ""), a.Font, new Rectangle(r.X + 20, r.Y, r.Width - 20, r.Height), a.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
        }
        public void ExpandAllGroups() { for (int g = 0; g < lstGroups.Count; g++) ToggleGroup(g, true); }
        public void SetRowExpanded(int h, bool expanded) { if (h < 0 && -h - 1 < lstGroups.Count) ToggleGroup(-h - 1, expanded); }
        /// <summary>The number of rows in a group (by its negative group row handle).</summary>
        public int GetChildRowCount(int h) => h < 0 && -h - 1 < lstGroups.Count ? lstGroups[-h - 1][1] : 0;

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event RowStyleEventHandler RowStyle;
        /// <summary>
        /// DragObjectStart and DragObjectDrop are declared but never raised, because only GridView
        /// could raise them and no method here does. DevExpress raises them when the user drags a
        /// column header.
        /// </summary>
        public event DragObjectStartEventHandler DragObjectStart;
        public event DragObjectDropEventHandler DragObjectDrop;
        public event RowAllowEventHandler GroupRowCollapsing, GroupRowExpanding;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, EmptyRow, GroupPanel, Footer, Scrollbar, FilterPanel }
    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
        public GridView View { get; internal set; }
    }
    /// <summary>What a group row shows: its column, value and text.</summary>
    public class GridGroupRowInfo
    {
        public GridColumn Column { get; set; }
        public object EditValue { get; set; }
        public string GroupText { get; set; } = "";
        public string GroupValueText { get; set; } = "";
        public int RowHandle { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>The card view; the program only declares variables of it.</summary>
    public class CardView : ColumnView { }
}
namespace DevExpress.XtraGrid.Views.Card.ViewInfo { public class CardHitInfo { } }
namespace DevExpress.XtraGrid.Views.Card.Drawing { class CardPainterPlaceholder { } }
namespace DevExpress.XtraGrid.Views.Card.Layout { class CardLayoutPlaceholder { } }
namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>The layout view; the program only declares variables of it.</summary>
    public class LayoutView : ColumnView { }
}
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { class LayoutViewInfoPlaceholder { } }
namespace DevExpress.XtraGrid.Views.Layout.Events { class LayoutEventsPlaceholder { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { class BandedGridPlaceholder { } }
namespace DevExpress.XtraGrid.Blending { class BlendingPlaceholder { } }
namespace DevExpress.XtraGrid.GroupSummaryEditor { class GroupSummaryEditorPlaceholder { } }
namespace DevExpress.XtraGrid.Repository { class GridRepositoryPlaceholder { } }
namespace DevExpress.XtraGrid.Rows { class GridRowsPlaceholder { } }
namespace DevExpress.XtraGrid.StyleFormatConditions { class StyleFormatPlaceholder { } }
