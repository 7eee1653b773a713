// Stand-in base for the windows of the maker's module assemblies that the program only opens:
// the window shows its title and what it was given (the constructor's arguments), and closes.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Modules
{
    public class StandInForm : Form
    {
        protected TextBox txtArgs;
        private object[] aGiven;

        public StandInForm() : this(null) { }

        public StandInForm(string sTitle, params object[] aArgs)
        {
            Name = GetType().Name; // as a designer names a form (help topics are found by it)
            Text = string.IsNullOrEmpty(sTitle) ? GetType().Name : sTitle;
            Size = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            btnClose.Click += (s, e) => Close();
            txtArgs = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, TabStop = false };
            Controls.Add(txtArgs);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            SetArgs(aArgs);
        }

        /// <summary>Lists the values given in the window, one a line.</summary>
        public void SetArgs(params object[] aArgs)
        {
            aGiven = aArgs ?? new object[0];
            txtArgs.Text = Text + Environment.NewLine + string.Join(Environment.NewLine,
                aGiven.Select((o, i) => "Argument " + (i + 1) + ": " + Describe(o)));
        }

        /// <summary>On showing, the text also lists the values the caller set on the window's own public fields.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var aSet = new System.Collections.Generic.List<string>();
            for (Type t = GetType(); t != typeof(StandInForm); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                    aSet.Add(f.Name + " = " + Describe(f.GetValue(this)));
            SetArgs(aGiven);
            if (aSet.Count > 0)
                txtArgs.Text += Environment.NewLine + string.Join(Environment.NewLine, aSet);
        }

        /// <summary>A value's text; a list or table gives its count and first items.</summary>
        public static string Describe(object o)
        {
            if (o == null) return "(none)";
            if (o is string) return (string)o;
            if (o is DataSet) return "DataSet, " + string.Join(", ", ((DataSet)o).Tables.Cast<DataTable>().Select(t => t.TableName + " (" + t.Rows.Count + " rows)"));
            if (o is DataTable) return "DataTable " + ((DataTable)o).TableName + " (" + ((DataTable)o).Rows.Count + " rows)";
            if (o is IEnumerable)
            {
                var l = ((IEnumerable)o).Cast<object>().ToList();
                return o.GetType().Name + " [" + l.Count + "]: " + string.Join(", ", l.Take(10).Select(x => x == null ? "" : x.ToString()));
            }
            return o.ToString();
        }

        /// <summary>Records the object the window shows among the user's recent items, named by sNameSql (as the modules'
        /// windows do), when it exists; iObjectType and sIconType as the start menu's Recent Items reads them (1 document, 2 WBS,
        /// 3 transmittal, 4 project).</summary>
        protected static void SaveRecentItem(Shared.Tools oTools, int iObjectId, int iObjectType, string sIconType, string sNameSql)
        {
            string sErr = string.Empty;
            DataTable oDt = oTools == null ? null : SrvDb.Query(oTools, sNameSql, iObjectId);
            if (oDt != null && oDt.Rows.Count > 0)
                oTools.saveRecentItems(iObjectId, iObjectType, 1, SrvDb.Str(oDt.Rows[0][0]), sIconType, oTools.LoginName, ref sErr);
        }

        /// <summary>
        /// A pick list: shows the rows of a table and returns a copy holding the rows the user picked
        /// (one, or several when bMulti), or null when the user closes it without a pick.
        /// </summary>
        public static DataTable Pick(string sTitle, DataTable dt, bool bMulti)
        {
            DataTable dtPick = PickList.Show(sTitle, dt, bMulti);
            return dtPick == null || dtPick.Rows.Count == 0 ? null : dtPick;
        }
    }
}
