// Stand-in for the maker's LevelManager module: level (GENEALOGY) tools, the administrator check, the
// level manager window (only opened: it shows its title and what it was given) and the window that adds
// a level under the selected one (it writes the GENEALOGY row and lets the server rebuild the strings).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Modules;
using Shared;

namespace LevelManager
{
    public class LevelSecurity
    {
        private Tools oTools;

        public LevelSecurity(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>1 when the user is in the administrators' group, 0 when not, -1 on failure (as WSecurity.Tools answers).</summary>
        public int GetAdminAccess(string sLoginName, out string rsErr)
        {
            rsErr = string.Empty;
            return new WSecurity.Tools(ref oTools).GetAdminAccess(sLoginName, ref rsErr);
        }
    }

    public class LevelTools
    {
        private Tools oTools;

        public LevelTools(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>Marks the cached level trees stale (CONFIG_GENO.CACHE_DIRTY grows by one), so that clients reload them.</summary>
        public int MakeCacheDirty()
        {
            string sErr = string.Empty;
            try { Db.Execute(oTools, "UPDATE CONFIG_GENO SET CACHE_DIRTY = IFNULL(CACHE_DIRTY, 0) + 1"); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref sErr, "MakeCacheDirty", "LevelManager"); }
        }

        /// <summary>Removes the user's desktop shortcut to the object; 1 when removed, -1 on failure.</summary>
        public int DeleteShortCutFromWrenchDesktop(Enumerators.Objects eObject, int iObjectID)
        {
            string sErr = string.Empty;
            try
            {
                Db.Execute(oTools, "DELETE FROM SHORTCUTS WHERE OBJECT = @p0 AND OBJECT_ID = @p1 AND LOGIN_NAME = @p2", (int)eObject, iObjectID, oTools.LoginName);
                return 1;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return Db.Fail(oTools, ex, ref sErr, "DeleteShortCutFromWrenchDesktop", "LevelManager"); }
        }
    }

    public class frmLevelManager : StandInForm
    {
        public frmLevelManager(ref Tools oTools) : base("Level Manager") { }
    }

    public class frmListOfValues : StandInForm { }

    /// <summary>Adds a level (code and description) under the level riGENO_KEY; riGENO_KEY is the new level's key after OK.</summary>
    public class frmListofValuesDetails : Form
    {
        public int LevelNumber = -1, riGENO_KEY;
        public Enumerators.Objects Object;
        public Enumerators.Actions oLOVOperation;
        private Tools oTools;
        private int iParentKey;
        private NumericUpDown numCode = new NumericUpDown { Maximum = 999999, Width = 120 };
        private TextBox txtDesc = new TextBox { Width = 260 };

        public frmListofValuesDetails(ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Add Level"; Size = new Size(420, 160); StartPosition = FormStartPosition.CenterParent;
            var tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tbl.Controls.Add(new Label { Text = "Level code", AutoSize = true }, 0, 0); tbl.Controls.Add(numCode, 1, 0);
            tbl.Controls.Add(new Label { Text = "Description", AutoSize = true }, 0, 1); tbl.Controls.Add(txtDesc, 1, 1);
            var btnOk = new Button { Text = "Add" }; var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => AddLevel();
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            pnl.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(tbl); Controls.Add(pnl);
            AcceptButton = btnOk; CancelButton = btnCancel;
        }

        public frmListofValuesDetails(ref Tools oTools, ref bool rbEdit, ref DataSet roDsLevels, ref int riGenoKey) : this(ref oTools) { iParentKey = riGenoKey; }

        private void AddLevel()
        {
            try
            {
                if (txtDesc.Text.Trim().Length == 0) { MessageBox.Show("Enter the level's description.", Text); return; }
                int iCode = int.Parse(numCode.Text);
                if (Db.ScalarInt(oTools, "SELECT COUNT(*) FROM GENEALOGY WHERE PARENT_GENO_KEY = @p0 AND LEVEL_CODE = @p1", iParentKey, iCode) > 0)
                { MessageBox.Show("The level code already exists under this level.", Text); return; }
                DataTable dtParent = Db.Query(oTools, "SELECT LEVEL_NUMBER, OBJECT FROM GENEALOGY WHERE GENO_KEY = @p0", iParentKey);
                int iLevel = dtParent.Rows.Count > 0 ? Document.DocumentTools.Int(dtParent.Rows[0]["LEVEL_NUMBER"], 0) + 1 : 1;
                int iObject = dtParent.Rows.Count > 0 ? Document.DocumentTools.Int(dtParent.Rows[0]["OBJECT"], (int)Object) : (int)Object;
                riGENO_KEY = Db.ScalarInt(oTools, "SELECT IFNULL(MAX(GENO_KEY), 0) + 1 FROM GENEALOGY");
                Db.Execute(oTools, "INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, OBJECT) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    riGENO_KEY, iParentKey, iLevel, iCode, txtDesc.Text.Trim(), iObject);
                int iPattern = Db.ScalarInt(oTools, "SELECT GEN_STR_DISP_PATTERN FROM GENEALOGY_VIEW_SETTINGS WHERE OBJECT = @p0", iObject);
                string[] aRes = new string[1]; string sErr = string.Empty;
                if (oTools.ExecuteSQL(oTools.Native, "EXEC UPDATE_OBJ_GENO_STR @p0, @p1, @p2", new object[] { iObject, iParentKey, Math.Max(iPattern, 0) }, ref aRes[0], ref sErr) != 1)
                    throw new Exception(sErr);
                new LevelTools(ref oTools).MakeCacheDirty();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        /// <summary>The display style (GEN_STR_DISP_STYLE_CODE) the levels of that object use; riStyle is kept when none has one.</summary>
        public int GetDisplayStyle(ref int riStyle, int iObject)
        {
            int iStyle = Db.ScalarInt(oTools, "SELECT GEN_STR_DISP_STYLE_CODE FROM GENEALOGY WHERE OBJECT = @p0 AND GEN_STR_DISP_STYLE_CODE IS NOT NULL LIMIT 1", iObject);
            if (iStyle >= 0) riStyle = iStyle;
            return 1;
        }
    }
}
