// Stand-in for the maker's CustomProperties module: the custom properties (characteristics) of an object
// type, their values (columns of CUSTOM_OBJECT_CHAR_DETAILS named by CUSTOM_OBJECT_TYPE_CHAR_LINK.FIELD_NAME),
// the window that edits them and the pick list of a property's values (CUSTOM_LOV_MSTR).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Modules;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Custom reads an object type's properties through the Db helpers and fills each property's
    /// VALUE from the newest revision row of the object's details. It reports mandatory properties
    /// that have no value, and when saving it inserts the revision row if needed before updating
    /// only the columns whose names match FIELD_NAME, ignoring case. CollectingCustomLovs keeps
    /// each property's picked list values in one table, replacing any earlier picks for that
    /// property. The two forms use Custom to edit and save the values and to pick list values.
    /// </summary>
    public class Custom
    {
        private Tools oTools;

        public Custom(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>The properties of the object type (rows CHAR_ID, CHAR_NAME, LOV_TYPE, DATA_TYPE, FIELD_NAME, VALUE to fill).</summary>
        public int GetCustomChar(int iGenoKey, int iObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = Db.AsDataSet(Db.Query(oTools, "SELECT CCM.CHAR_ID, CCM.CHAR_NAME, CCM.LOV_TYPE, CCM.DATA_TYPE, COTCL.FIELD_NAME, '' AS VALUE FROM CUSTOM_OBJECT_TYPE_CHAR_LINK COTCL " +
                    "INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID = COTCL.CHAR_ID WHERE COTCL.OBJECT_TYPE = @p0 ORDER BY CCM.CHAR_NAME", iObjectType));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetCustomChar", "CustomProperties"); }
        }

        /// <summary>Fills the rows' VALUE with what the object holds (its CUSTOM_OBJECT_CHAR_DETAILS row).</summary>
        internal void FillValues(int iObjectID, int iObjectType, DataSet oDs)
        {
            DataTable dt = Db.Query(oTools, "SELECT * FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1 ORDER BY OBJECT_REV_NO DESC", iObjectID, iObjectType);
            if (dt.Rows.Count == 0 || oDs == null || oDs.Tables.Count == 0) return;
            foreach (DataRow dr in oDs.Tables[0].Rows)
            {
                string sCol = Document.DocumentTools.Str(dr["FIELD_NAME"]);
                if (sCol.Length > 0 && dt.Columns.Contains(sCol)) dr["VALUE"] = Document.DocumentTools.Str(dt.Rows[0][sCol]);
            }
        }

        /// <summary>1 when every mandatory property (IS_MANDATORY 1, where the rows carry it) has a VALUE; 0 with their names in rsErr.</summary>
        public int CheckMandatoryEntered(DataSet oDs, ref string rsErr)
        {
            if (oDs == null || oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains("IS_MANDATORY")) return 1;
            var aMissing = oDs.Tables[0].Rows.Cast<DataRow>().Where(dr => Document.DocumentTools.Int(dr["IS_MANDATORY"], 0) == 1
                && (!dr.Table.Columns.Contains("VALUE") || Document.DocumentTools.Str(dr["VALUE"]).Length == 0)).Select(dr => Document.DocumentTools.Str(dr["CHAR_NAME"])).ToList();
            if (aMissing.Count == 0) return 1;
            rsErr = "Enter: " + string.Join(", ", aMissing);
            return 0;
        }

        /// <summary>Stores the rows' VALUEs for the object (its CUSTOM_OBJECT_CHAR_DETAILS row, in the columns named FIELD_NAME).</summary>
        public int SaveCustomChar(int iObjectID, int iObjectType, int iRevNo, ref DataSet roDs, ref string rsErr, bool bFlag)
        {
            try
            {
                if (roDs == null || roDs.Tables.Count == 0) return 0;
                var lCols = Db.Query(oTools, "SELECT * FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE 1 = 0").Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                if (Db.ScalarInt(oTools, "SELECT COUNT(*) FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1 AND OBJECT_REV_NO = @p2", iObjectID, iObjectType, iRevNo) == 0)
                    Db.Execute(oTools, "INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO) VALUES (@p0, @p1, @p2)", iObjectID, iObjectType, iRevNo);
                foreach (DataRow dr in roDs.Tables[0].Rows)
                {
                    string sCol = lCols.FirstOrDefault(c => string.Equals(c, Document.DocumentTools.Str(dr["FIELD_NAME"]), StringComparison.OrdinalIgnoreCase));
                    if (sCol == null) continue;
                    Db.Execute(oTools, "UPDATE CUSTOM_OBJECT_CHAR_DETAILS SET " + sCol + " = @p0 WHERE OBJECT_ID = @p1 AND OBJECT_TYPE = @p2 AND OBJECT_REV_NO = @p3",
                        Document.DocumentTools.Str(dr["VALUE"]), iObjectID, iObjectType, iRevNo);
                }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "SaveCustomChar", "CustomProperties"); }
        }

        /// <summary>Keeps the values picked for a property: the property's rows in roDsAll (CHAR_ID, LOV_ID, LOV_VALUE) become those of oDsPicked.</summary>
        public int CollectingCustomLovs(ref DataSet roDsAll, DataSet oDsPicked, int iCharID, bool bFlag, ref string rsErr, int iMode)
        {
            try
            {
                if (roDsAll == null) roDsAll = new DataSet();
                if (roDsAll.Tables.Count == 0)
                {
                    DataTable dt = roDsAll.Tables.Add("LOV");
                    dt.Columns.Add("CHAR_ID", typeof(int)); dt.Columns.Add("LOV_ID", typeof(int)); dt.Columns.Add("LOV_VALUE");
                }
                DataTable dtAll = roDsAll.Tables[0];
                foreach (DataRow dr in dtAll.Select("CHAR_ID = " + iCharID)) dtAll.Rows.Remove(dr);
                if (oDsPicked != null && oDsPicked.Tables.Count > 0)
                    foreach (DataRow dr in oDsPicked.Tables[0].Rows)
                    {
                        DataRow drNew = dtAll.NewRow();
                        foreach (DataColumn c in dtAll.Columns) if (dr.Table.Columns.Contains(c.ColumnName)) drNew[c.ColumnName] = dr[c.ColumnName];
                        drNew["CHAR_ID"] = iCharID;
                        dtAll.Rows.Add(drNew);
                    }
                dtAll.AcceptChanges();
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "CollectingCustomLovs", "CustomProperties"); }
        }
    }

    /// <summary>Edits the VALUE of each property of Datasourse and saves them for the object; bSaveSucceed tells whether they were saved.</summary>
    public class frmCUstomCharValues : Form
    {
        public DataSet Datasourse;
        public int ObjectId, ObjectType, RevisionNumber;
        public bool bSaveSucceed;
        private Tools oTools;
        private DataGridView grd = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };

        public frmCUstomCharValues(ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Custom Properties"; Size = new Size(600, 400); StartPosition = FormStartPosition.CenterParent;
            var btnSave = new Button { Text = "Save", Dock = DockStyle.Bottom };
            btnSave.Click += (s, e) => Save();
            Controls.Add(grd); Controls.Add(btnSave);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Datasourse != null && Datasourse.Tables.Count > 0) grd.DataSource = Datasourse.Tables[0];
            foreach (DataGridViewColumn c in grd.Columns) c.ReadOnly = c.DataPropertyName != "VALUE";
        }

        private void Save()
        {
            grd.EndEdit();
            string sErr = string.Empty;
            var oCust = new Custom(ref oTools);
            if (oCust.CheckMandatoryEntered(Datasourse, ref sErr) != 1 || oCust.SaveCustomChar(ObjectId, ObjectType, RevisionNumber, ref Datasourse, ref sErr, false) != 1)
            { MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            bSaveSucceed = true;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>The pick list of a property's values (CUSTOM_LOV_MSTR); coDs holds the values picked, sLOVvalues them joined by commas.</summary>
    public class frmSearchLOV : Form
    {
        public DataSet coDs;
        public string sLOVvalues;
        public bool PersonalFolderLOV, bDontAllowMultySelect, bfromAddDocument, bfromPersonalFolderRule;
        private Tools oTools;
        private int iClassID, iCharID;

        public frmSearchLOV(ref Tools oTools, int iClassID, int iCharID, int iObjectID, int iObjectType, int iMode, DataTable dtSelected, bool bFlag)
        {
            this.oTools = oTools; this.iClassID = iClassID; this.iCharID = iCharID;
            Text = "List of Values";
        }

        public new DialogResult ShowDialog()
        {
            DataTable dt = Db.Query(oTools, "SELECT LOV_ID, LOV_VALUE, LOV_VALUE AS LOV_DISPLAY, LOV_DESCRIPTION, CHAR_ID FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = @p0 AND (@p1 <= 0 OR CLASS_ID = @p1) ORDER BY LOV_VALUE",
                iCharID, iClassID);
            DataTable dtPick = StandInForm.Pick(Text + (string.IsNullOrEmpty(sLOVvalues) ? "" : " (now: " + sLOVvalues + ")"), dt, !bDontAllowMultySelect);
            if (dtPick == null) return DialogResult = DialogResult.Cancel;
            coDs = Db.AsDataSet(dtPick);
            sLOVvalues = string.Join(",", dtPick.Rows.Cast<DataRow>().Select(dr => Document.DocumentTools.Str(dr["LOV_VALUE"])));
            return DialogResult = DialogResult.OK;
        }
    }
}
