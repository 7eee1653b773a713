// Stand-in for DevExpress.XtraEditors.FilterControl and XtraEditors.Filtering: a rule editor
// whose conditions ([field] operation value) are rows of Windows Forms combo boxes and a value
// box, joined by And / Or, read and written as a criteria string such as
// "[A.B] = 'x' And [C.D] In ('1', '2')"; a value of a field picked from a list (a combo box
// column) is written N'x', the form the rule editor's list check looks for. While a value is
// edited, its editor (made from the column's repository item, or the one BeforeShowValueEditor
// picks) is Controls[2].
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Filtering
{
    public enum ClauseType { Equals, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween, Contains, NotContains, BeginsWith, EndsWith, Like, NotLike, IsNull, IsNotNull, AnyOf, NoneOf }

    /// <summary>A field the rule editor offers.</summary>
    public class FilterColumn
    {
        public virtual string ColumnCaption { get; protected set; }
        public virtual string FieldName { get; protected set; }
        public virtual Type ColumnType { get; protected set; }
        public virtual RepositoryItem ColumnEditor { get; protected set; }
        public virtual FilterColumnClauseClass ClauseClass { get; protected set; }
        public override string ToString() => ColumnCaption;
    }
    public class UnboundFilterColumn : FilterColumn
    {
        public UnboundFilterColumn(string caption, string fieldName, Type type, RepositoryItem editor, FilterColumnClauseClass clause)
        { ColumnCaption = caption; FieldName = fieldName; ColumnType = type; ColumnEditor = editor; ClauseClass = clause; }
    }
    public class FilterColumnCollection : List<FilterColumn>
    {
        internal Action Changed;
        public new void Add(FilterColumn c) { base.Add(c); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
        public FilterColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }

    public class OperandProperty
    {
        public OperandProperty(string name) { PropertyName = name; }
        public string PropertyName { get; }
        public override string ToString() => "[" + PropertyName + "]";
    }
    /// <summary>The field of a condition as the editor names it: "[caption]".</summary>
    public class BoundProperty
    {
        public BoundProperty(FilterColumn c) { Column = c; Name = "[" + (c?.ColumnCaption ?? "") + "]"; }
        public string Name { get; }
        public FilterColumn Column { get; }
        public override string ToString() => Name;
    }
    /// <summary>A condition of the rule.</summary>
    public class ClauseNode
    {
        internal FilterColumn oColumn;
        internal string sField = "";
        internal string sValue = "";
        internal bool bNot;
        public ClauseType Operation { get; set; }
        public OperandProperty FirstOperand => new OperandProperty(sField);
        public BoundProperty Property => new BoundProperty(oColumn);
        public string Value => sValue;
    }

    public class ShowValueEditorEventArgs : EventArgs
    {
        public ShowValueEditorEventArgs(ClauseNode node, RepositoryItem item) { CurrentNode = node; CustomRepositoryItem = item; }
        public ClauseNode CurrentNode { get; }
        public RepositoryItem CustomRepositoryItem { get; set; }
    }
    public delegate void ShowValueEditorEventHandler(object sender, ShowValueEditorEventArgs e);
}

namespace DevExpress.XtraEditors
{
    /// <summary>The rule editor.</summary>
    public class FilterControl : Control
    {
        /// <summary>
        /// Conditions are one flat list of rows under a single And / Or choice in this stub, where
        /// DevExpress shows a tree of nested groups, each with its own operator.
        /// </summary>
        readonly FlowLayoutPanel pnlRows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, BackColor = SystemColors.Window };
        readonly FlowLayoutPanel pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        readonly ComboBox cboGroup = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        readonly Button btnAdd = new Button { Text = "Add condition", AutoSize = true };
        readonly TextBox txtIdle = new TextBox { Visible = false };
        readonly List<Row> lstRows = new List<Row>();
        Control oActiveEditor;
        Row oEditing;
        /// <summary>
        /// Only these twelve operators are offered in this stub; Between, NotBetween, Contains,
        /// NotContains, BeginsWith and EndsWith have no entry, so Clause writes them with "="
        /// through the Math.Max(0, -1) fallback, unlike DevExpress, which offers and writes each of
        /// them.
        /// </summary>
        static readonly string[] aOps = { "=", "<>", ">", ">=", "<", "<=", "Like", "Not Like", "In", "Not In", "Is Null", "Is Not Null" };
        static readonly ClauseType[] aTypes = { ClauseType.Equals, ClauseType.DoesNotEqual, ClauseType.Greater, ClauseType.GreaterOrEqual, ClauseType.Less, ClauseType.LessOrEqual, ClauseType.Like, ClauseType.NotLike, ClauseType.AnyOf, ClauseType.NoneOf, ClauseType.IsNull, ClauseType.IsNotNull };

        class Row
        {
            public readonly ClauseNode Node = new ClauseNode();
            public FlowLayoutPanel Pnl;
            public ComboBox CboField, CboOp;
            public Label LblValue;
        }

        public FilterControl()
        {
            cboGroup.Items.AddRange(new object[] { "And (all conditions)", "Or (any condition)" });
            cboGroup.SelectedIndex = 0;
            btnAdd.Click += (s, e) => AddRow(null, ClauseType.Equals, "");
            pnlTop.Controls.Add(cboGroup); pnlTop.Controls.Add(btnAdd);
            var pnlBody = new Panel { Dock = DockStyle.Fill };
            pnlBody.Controls.Add(pnlRows); pnlBody.Controls.Add(pnlTop);
            // Controls[0] and [1] are hidden, so that the value editor at Controls[2] lies over the rows.
            Controls.Add(new Control { Visible = false }); Controls.Add(new Control { Visible = false }); Controls.Add(txtIdle); Controls.Add(pnlBody);
            FilterColumns.Changed = () => { foreach (var r in lstRows) FillFields(r); };
            Size = new Size(400, 200);
        }
        public FilterColumnCollection FilterColumns { get; } = new FilterColumnCollection();
        public event ShowValueEditorEventHandler BeforeShowValueEditor;

        Row AddRow(FilterColumn col, ClauseType op, string value, bool not = false)
        {
            var r = new Row();
            r.Pnl = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(2) };
            r.CboField = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 170 };
            r.CboOp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            r.CboOp.Items.AddRange(aOps);
            r.LblValue = new Label { Width = 170, Height = 21, BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.Window, Cursor = Cursors.IBeam };
            var btnDel = new Button { Text = "x", Width = 24, Height = 21, Padding = Padding.Empty, Font = new Font(Font.FontFamily, 7f) };
            FillFields(r);
            r.Node.oColumn = col ?? FilterColumns.FirstOrDefault();
            r.Node.sField = r.Node.oColumn?.FieldName ?? "";
            r.Node.Operation = op; r.Node.sValue = value ?? ""; r.Node.bNot = not;
            if (r.Node.oColumn != null) r.CboField.SelectedItem = r.Node.oColumn;
            r.CboOp.SelectedIndex = Math.Max(0, Array.IndexOf(aTypes, op));
            r.LblValue.Text = r.Node.sValue;
            r.CboField.SelectedIndexChanged += (s, e) => { if (r.CboField.SelectedItem is FilterColumn c) { r.Node.oColumn = c; r.Node.sField = c.FieldName; } };
            r.CboOp.SelectedIndexChanged += (s, e) => { r.Node.Operation = aTypes[r.CboOp.SelectedIndex]; };
            r.LblValue.Click += (s, e) => EditValue(r);
            btnDel.Click += (s, e) => { EndEdit(); lstRows.Remove(r); pnlRows.Controls.Remove(r.Pnl); r.Pnl.Dispose(); };
            r.Pnl.Controls.AddRange(new Control[] { r.CboField, r.CboOp, r.LblValue, btnDel });
            lstRows.Add(r); pnlRows.Controls.Add(r.Pnl);
            return r;
        }
        void FillFields(Row r)
        {
            var sel = r.CboField.SelectedItem;
            r.CboField.Items.Clear();
            foreach (var c in FilterColumns) r.CboField.Items.Add(c);
            if (r.Node.oColumn == null && r.Node.sField.Length > 0) r.Node.oColumn = FilterColumns[r.Node.sField];
            if (r.Node.oColumn != null && r.CboField.Items.Contains(r.Node.oColumn)) r.CboField.SelectedItem = r.Node.oColumn;
            else if (sel != null && r.CboField.Items.Contains(sel)) r.CboField.SelectedItem = sel;
        }

        /// <summary>Opens the value editor of a condition as Controls[2], over its value box.</summary>
        void EditValue(Row r)
        {
            EndEdit();
            var a = new ShowValueEditorEventArgs(r.Node, r.Node.oColumn?.ColumnEditor);
            BeforeShowValueEditor?.Invoke(this, a);
            Control ed;
            if (a.CustomRepositoryItem != null) { var be = a.CustomRepositoryItem.CreateEditor(); be.EditValue = r.Node.sValue; ed = be; }
            else ed = new TextBox { Text = r.Node.sValue };
            oEditing = r;
            var p = PointToClient(r.LblValue.PointToScreen(Point.Empty));
            ed.Bounds = new Rectangle(p, r.LblValue.Size);
            Controls.Remove(txtIdle);
            Controls.Add(ed);
            Controls.SetChildIndex(ed, 2);
            ed.BringToFront();
            Controls.SetChildIndex(ed, 2);
            oActiveEditor = ed;
            ed.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EndEdit(); else if (e.KeyCode == Keys.Escape) { oEditing = null; EndEdit(); } };
            ed.Leave += (s, e) => { if (oActiveEditor == ed && !ed.ContainsFocus) BeginInvoke((Action)(() => { if (oActiveEditor == ed && !ed.ContainsFocus && Form.ActiveForm == FindForm()) EndEdit(); })); };
            ed.Focus();
        }
        /// <summary>Takes the active editor's text as the condition's value.</summary>
        void EndEdit()
        {
            var ed = oActiveEditor;
            if (ed == null) return;
            oActiveEditor = null;
            if (oEditing != null) { oEditing.Node.sValue = ed.Text; oEditing.LblValue.Text = ed.Text; }
            oEditing = null;
            Controls.Remove(ed); ed.Dispose();
            if (!Controls.Contains(txtIdle)) { Controls.Add(txtIdle); Controls.SetChildIndex(txtIdle, 2); }
        }

        /// <summary>The rule as a criteria string; setting it rebuilds the conditions.</summary>
        public string FilterString
        {
            get
            {
                if (oActiveEditor != null && oEditing != null) { oEditing.Node.sValue = oActiveEditor.Text; }
                var parts = lstRows.Select(r => Clause(r.Node)).Where(s => s.Length > 0).ToList();
                return string.Join(cboGroup.SelectedIndex == 1 ? " Or " : " And ", parts);
            }
            set
            {
                EndEdit();
                foreach (var r in lstRows) { pnlRows.Controls.Remove(r.Pnl); r.Pnl.Dispose(); }
                lstRows.Clear();
                string s = (value ?? "").Trim();
                if (s.Length == 0) return;
                // A string is read as a single group in this stub: it is Or only when no And
                // appears, so nested or mixed groups are not kept as DevExpress keeps them.
                bool or = Regex.IsMatch(s, @"\sOr\s") && !Regex.IsMatch(s, @"\sAnd\s");
                cboGroup.SelectedIndex = or ? 1 : 0;
                foreach (var piece in SplitTop(s, or ? " Or " : " And "))
                {
                    var m = Regex.Match(piece.Trim().TrimStart('(').Trim(), @"^(Not\s+)?\[([^\]]+)\]\s+(=|<>|>=|<=|>|<|Not Like|Like|Not In|In|Is Not Null|Is Null)\s*(.*)$", RegexOptions.IgnoreCase);
                    if (!m.Success) continue;
                    string sFld = m.Groups[2].Value, op = m.Groups[3].Value, val = m.Groups[4].Value.Trim();
                    int i = Array.FindIndex(aOps, o => string.Equals(o, op, StringComparison.OrdinalIgnoreCase));
                    var type = aTypes[Math.Max(0, i)];
                    if (m.Groups[1].Success && type == ClauseType.AnyOf) type = ClauseType.NoneOf;
                    if (m.Groups[1].Success && type == ClauseType.Like) type = ClauseType.NotLike;
                    while (val.EndsWith(")") && val.Count(c => c == ')') > val.Count(c => c == '(')) val = val.Substring(0, val.Length - 1).TrimEnd();
                    if (type == ClauseType.AnyOf || type == ClauseType.NoneOf) val = string.Join(",", Regex.Matches(val, @"N?'((?:[^']|'')*)'|([^,()\s]+)").Cast<Match>().Select(x => x.Groups[1].Success ? x.Groups[1].Value.Replace("''", "'") : x.Groups[2].Value));
                    else if (val == "?") val = "";
                    else if (val.StartsWith("'") && val.EndsWith("'") && val.Length >= 2) val = val.Substring(1, val.Length - 2).Replace("''", "'");
                    else if (val.StartsWith("N'") && val.EndsWith("'") && val.Length >= 3) val = val.Substring(2, val.Length - 3).Replace("''", "'");
                    else if (val.StartsWith("#") && val.EndsWith("#")) val = val.Trim('#');
                    var col = FilterColumns[sFld];
                    var r = AddRow(col, type, val);
                    r.Node.sField = sFld;
                }
                }
        }
        /// <summary>The rule as a criteria object (its ToString is the criteria string).</summary>
        public CriteriaOperator FilterCriteria { get => CriteriaOperator.Parse(FilterString); set => FilterString = CriteriaOperator.ToString(value); }

        static IEnumerable<string> SplitTop(string s, string sep)
        {
            int depth = 0; bool q = false; int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'') q = !q;
                else if (!q && c == '(') depth++;
                else if (!q && c == ')') depth--;
                else if (!q && depth <= 0 && string.Compare(s, i, sep, 0, sep.Length, StringComparison.OrdinalIgnoreCase) == 0) { yield return s.Substring(start, i - start); start = i + sep.Length; i += sep.Length - 1; }
            }
            yield return s.Substring(start);
        }
        string Clause(ClauseNode n)
        {
            if (n.sField.Length == 0) return "";
            string f = "[" + n.sField + "]";
            // Only int, decimal, double and long columns write numbers unquoted in this stub;
            // values of other numeric types, such as float or short, are quoted as text, unlike
            // DevExpress, which writes each constant by its type.
            bool num = n.oColumn != null && (n.oColumn.ColumnType == typeof(int) || n.oColumn.ColumnType == typeof(decimal) || n.oColumn.ColumnType == typeof(double) || n.oColumn.ColumnType == typeof(long));
            string q = n.oColumn?.ColumnEditor is RepositoryItemComboBox ? "N'" : "'";
            string Val(string v) => v.Length == 0 ? "?" : num && decimal.TryParse(v, out _) ? v : q + v.Replace("'", "''") + "'";
            switch (n.Operation)
            {
                case ClauseType.IsNull: return f + " Is Null";
                case ClauseType.IsNotNull: return f + " Is Not Null";
                case ClauseType.AnyOf:
                case ClauseType.NoneOf:
                    var items = n.sValue.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
                    string list = items.Count == 0 ? "?" : string.Join(", ", items.Select(Val));
                    return (n.Operation == ClauseType.NoneOf ? "Not " : "") + f + " In (" + list + ")";
                case ClauseType.Like: return f + " Like " + Val(n.sValue);
                case ClauseType.NotLike: return "Not " + f + " Like " + Val(n.sValue);
                default:
                    int i = Array.IndexOf(aTypes, n.Operation);
                    return f + " " + aOps[Math.Max(0, i)] + " " + Val(n.sValue);
            }
        }
    }
}
