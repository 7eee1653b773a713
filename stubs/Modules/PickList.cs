// Stand-in helpers of the maker's module assemblies (namespaces M to Z): the session's server (SQL with
// parameters, ServerCore) and the pick list that the search windows show (the database's rows; the user's pick).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ServerCore;
using Shared;

namespace Modules
{
    internal static class SrvDb
    {
        static Tools oSession;
        internal static Tools Session { get { return oSession; } }

        /// <summary>The session's server; classes made without a Tools use the session's last one.</summary>
        internal static AppServer Srv(Tools oTools)
        {
            if (oTools != null) oSession = oTools; else oTools = oSession;
            string sUrl = oTools == null ? null : oTools.ServerURL;
            return AppServer.Connect(string.IsNullOrEmpty(sUrl) ? "local://Server" : sUrl);
        }

        internal static DataTable Query(Tools oTools, string sSql, params object[] a) { return Srv(oTools).Query(sSql, a); }
        internal static int Execute(Tools oTools, string sSql, params object[] a) { return Srv(oTools).Execute(sSql, a); }
        internal static object Scalar(Tools oTools, string sSql, params object[] a) { return Srv(oTools).Scalar(sSql, a); }
        internal static int ToInt(object o) { int i; return o == null || o == DBNull.Value || !int.TryParse(o.ToString(), out i) ? -1 : i; }
        internal static string Str(object o) { return o == null || o == DBNull.Value ? string.Empty : o.ToString(); }

        /// <summary>Runs the query into oDs (one table); 1 on success, -1 with sErr on failure.</summary>
        internal static int Fill(Tools oTools, ref DataSet oDs, ref string sErr, string sSql, params object[] a)
        {
            try
            {
                DataTable oDt = Query(oTools, sSql, a);
                oDs = new DataSet();
                oDs.Tables.Add(oDt.Copy());
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>Runs the query and lets the user pick from its rows: 1 with the picked rows in oDs, 0 when cancelled, -1 on error.</summary>
        internal static int Pick(Tools oTools, string sTitle, bool bMulti, ref DataSet oDs, ref string sErr, string sSql, params object[] a)
        {
            DataTable oDt;
            try { oDt = Query(oTools, sSql, a); }
            catch (Exception ex) { sErr = ex.Message; return -1; }
            DataTable oSel = PickList.Show(sTitle, oDt, bMulti);
            if (oSel == null) return 0;
            oDs = new DataSet();
            oDs.Tables.Add(oSel);
            return 1;
        }
    }

    /// <summary>A window listing a table's rows; OK hands back the selected rows.</summary>
    public class PickList : Form
    {
        readonly DataGridView grd = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
        readonly DataTable oDt;

        public PickList(string sTitle, DataTable oSource, bool bMulti)
        {
            oDt = oSource;
            Text = sTitle;
            Size = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            grd.MultiSelect = bMulti;
            grd.DataSource = oDt;
            grd.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; } };
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            pnl.Controls.Add(btnCancel);
            pnl.Controls.Add(btnOk);
            Controls.Add(grd);
            Controls.Add(pnl);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>The rows selected (a copy of the table's schema), in the table's order.</summary>
        public DataTable Selected()
        {
            DataTable oSel = oDt.Clone();
            foreach (DataGridViewRow r in grd.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).OrderBy(r => r.Index))
                oSel.ImportRow(((DataRowView)r.DataBoundItem).Row);
            return oSel;
        }

        /// <summary>Shows the rows; null when cancelled.</summary>
        public static DataTable Show(string sTitle, DataTable oSource, bool bMulti)
        {
            using (PickList f = new PickList(sTitle, oSource, bMulti))
                return f.ShowDialog() == DialogResult.OK ? f.Selected() : null;
        }
    }
}
