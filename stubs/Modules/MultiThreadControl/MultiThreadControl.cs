// Stand-in for the maker's MultiThreadControl module assembly (namespace MultiThreadControl): the download container
// copies each job's file (FILE_ID) out of the vault to its CLIENT_FILE_PATH on a background thread, lists the jobs
// with their state, and raises evtJobCompleted for each copied file (evtDownload_Status with Close for a failed one).
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Shared;
using Modules;

namespace MultiThreadControl
{
    public class DownloadContainer : Form
    {
        public delegate void JobCompleted(DataRow oDrowObject);
        public delegate void DownloadStatusUpdate(Enumerators.DownloadStatus eStatus, DataRow oDrowValue);
        public event JobCompleted evtJobCompleted;
        public event DownloadStatusUpdate evtDownload_Status;

        readonly Tools oTools;
        readonly ListView lvJobs = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public DownloadContainer(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Downloads";
            lvJobs.Columns.Add("File", 220);
            lvJobs.Columns.Add("To", 260);
            lvJobs.Columns.Add("State", 160);
            Controls.Add(lvJobs);
        }

        /// <summary>Starts copying the jobs (the rows of the first table).</summary>
        public void Start(DataSet oDsInfo)
        {
            if (oDsInfo == null || oDsInfo.Tables.Count == 0) return;
            // The jobs start once the window is up (the download manager shows it after this call), so that
            // their reports reach the window's own thread.
            if (!IsHandleCreated) { EventHandler h = null; h = (s, e) => { HandleCreated -= h; Start(oDsInfo); }; HandleCreated += h; return; }
            foreach (DataRow r in oDsInfo.Tables[0].Rows)
            {
                DataRow oRow = r;
                var oItem = new ListViewItem(new[] { SrvDb.Str(Col(r, "ORIGINAL_F_NAME")), SrvDb.Str(Col(r, "CLIENT_FILE_PATH")), "Waiting" });
                lvJobs.Items.Add(oItem);
                new Thread(() => Run(oRow, oItem)) { IsBackground = true }.Start();
            }
        }

        static object Col(DataRow r, string s) { return r.Table.Columns.Contains(s) ? r[s] : null; }

        void Run(DataRow r, ListViewItem oItem)
        {
            string sState;
            bool bOk = false;
            try
            {
                string sTarget = SrvDb.Str(Col(r, "CLIENT_FILE_PATH")), sName = SrvDb.Str(Col(r, "ORIGINAL_F_NAME"));
                if (Directory.Exists(sTarget) || (sTarget.Length > 0 && Path.GetExtension(sTarget).Length == 0)) sTarget = Path.Combine(sTarget, sName);
                string sErr = string.Empty;
                Tools oT = oTools;
                bOk = new Utilities.DocumentTools(ref oT).Copy_File(SrvDb.ToInt(Col(r, "FILE_ID")), ref sTarget, ref sErr) == 1;
                sState = bOk ? "Copied" : "Failed: " + sErr;
            }
            catch (Exception ex) { sState = "Failed: " + ex.Message; }
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(() => oItem.SubItems[2].Text = sState)); else oItem.SubItems[2].Text = sState;
            if (bOk) evtJobCompleted?.Invoke(r);
            else evtDownload_Status?.Invoke(Enumerators.DownloadStatus.Close, r);
        }
    }
}
