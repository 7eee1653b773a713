/*
 * Part of the main MDI window that handles change-note and change-request lookups, localisation
 * caches, the database version check, log-off and re-login, and creation of the explorer child
 * window. The lookup handlers build a SQL string and pass it in a one-element array to
 * oTools.GetData. They then open a modal ChangeManagement dialog for the id found, reporting any
 * failure in a message box and the error log. The two localisation routines keep an XML file in
 * the application folder in step with a version number in SYS_CONFIG, rewriting the file whenever
 * the cached and database numbers differ. Explorer start-up builds the explorer on the UI thread
 * while a splash form runs modally on a pool thread and is closed from a finally block through its
 * own Invoke. Re-login closes MDI children, logs out, shows the login dialog, and then either
 * reapplies paths and startup modules or closes the main window.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Shared;
using WorkSpace;

using DevExpress.XtraBars;
using DevExpress.XtraNavBar;


namespace WelleRa
{
    public partial class frmMain
    {
        #region events

        // Opens the latest DCN for a known object, type and revision.
        private void ShowDcnWindow(object sender, ToolsDCNArgs oDcnArgs)
        {
            // GetData takes an array of statements, so even this single query goes into a
            // one-element array.
            string[] sResources = null;
            string sErr = string.Empty;
            int iRet = -1;

            // The three ids come from the event arguments. The query matches the CR side on
            // INT_REV_NO = iRevNo but the DCN side on REVISION_NO = iRevNo + 1, so for revision 4
            // it looks for a change note recorded against revision 5 of the same object.
            int iObjectId = oDcnArgs.viObject_ID;
            int iRevNo = oDcnArgs.viRevision_no;
            int iObjType = oDcnArgs.viObject_Type;

            DataSet oDs = new DataSet();

            try
            {
                sResources = new string[1];

                StringBuilder sbSqlString = new StringBuilder();
                // Distinct DCN_IDs are reached through CN_CR_RELATION from change requests whose
                // CR_OBJECTS row names this object, type and internal revision. Only the first
                // column of the first returned row is used below.
                sbSqlString.Append("*, SELECT DISTINCT CN.DCN_ID FROM DCN_MST CN ");
                sbSqlString.Append(" INNER JOIN CN_CR_RELATION CCR ON CCR.DCN_ID=CN.DCN_ID ");
                sbSqlString.Append(" INNER JOIN CR_MST CR ON CR.CR_ID=CCR.CR_ID ");
                sbSqlString.Append(" INNER JOIN CR_OBJECTS CRO ON CRO.CR_ID=CR.CR_ID AND CRO.OBJECT_ID =  ");
                sbSqlString.Append(iObjectId);
                sbSqlString.Append(" AND CRO.OBJECT_TYPE= ");
                sbSqlString.Append(iObjType);
                sbSqlString.Append(" AND CRO.INT_REV_NO= ");
                sbSqlString.Append(iRevNo);
                sbSqlString.Append(" INNER JOIN DCN_OBJECTS CNO ON CNO.DCN_ID=CN.DCN_ID AND CNO.OBJECT_ID = ");
                sbSqlString.Append(iObjectId);
                sbSqlString.Append(" AND CNO.OBJECT_TYPE= ");
                sbSqlString.Append(iObjType);
                sbSqlString.Append(" AND CNO.REVISION_NO= ");
                sbSqlString.Append(iRevNo + 1);

                sResources[0] = sbSqlString.ToString();

                // GetData fills oDs from the statements in sResources. Here any return other than
                // 1 counts as failure, and sErr becomes the text shown by the catch block.
                iRet = oTools.GetData(oTools.Native, sResources, ref oDs, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int iDcnId = -1;
                    // TryParse leaves iDcnId at 0 when the cell is empty or not a number
                    // (DBNull.ToString gives an empty string). That leads to the same "No CN
                    // created" message as an empty result.
                    Int32.TryParse(oDs.Tables[0].Rows[0][0].ToString(), out iDcnId);
                    if (iDcnId > 0)
                    {
                        // The dialog is kept in the oDCN field and shown modally, so this handler
                        // returns only after the user closes it.
                        oDCN = new ChangeManagement.frmDCN(ref oTools, iDcnId);
                        oDCN.StartPosition = FormStartPosition.CenterScreen;
                        oDCN.BringToFront();
                        oDCN.ShowDialog();
                    }
                    else
                    {
                        throw new Exception("No CN created for this revision.");
                    }
                }
                else
                {
                    throw new Exception("No CN created for this revision.");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including both "No CN created" cases, ends here. The message is
                // shown with an information icon and then logged, and a failure of the logger
                // itself is swallowed so the handler never rethrows.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        // Opens the latest CR for a known object, type and revision.
        private void ShowDcrWindow(object sender, DCRArgs oDcrArgs)
        {
            string[] sResources = null;
            string sErr = string.Empty;
            int iRet = -1;

            int iObjectId = oDcrArgs.viObject_ID;
            int iRevNo = oDcrArgs.viRev_no;
            int iObjType = oDcrArgs.viObject_Type;

            DataSet oDs = new DataSet();

            try
            {
                sResources = new string[1];
                // This takes the highest CR_ID among change requests that list this object, type
                // and internal revision and whose CR_MST.STATUS is not 3. If CRs 12 and 17 both
                // match, 17 is opened.
                sResources[0] = "*, SELECT Max(CR_OBJECTS.CR_ID) FROM CR_OBJECTS INNER JOIN CR_MST ON CR_OBJECTS.CR_ID=CR_MST.CR_ID WHERE OBJECT_TYPE=" +
                                iObjType + " AND INT_REV_NO =" + iRevNo + " AND OBJECT_ID=" + iObjectId + " AND CR_MST.STATUS<>3 ";
                iRet = oTools.GetData(oTools.Native, sResources, ref oDs, ref sErr);
                // As in ShowDcnWindow, only a return of exactly 1 is accepted, and the error text
                // travels to the catch block as the exception message.
                if (iRet != 1)
                    throw new Exception(sErr);

                // MAX without GROUP BY returns one row even when nothing matches, with a null
                // cell. TryParse turns that into 0, which leads to the M_2084 message instead of
                // the "No CR created" exception. The exception is reached only when no table or
                // row comes back at all.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int iCrId = 0;
                    Int32.TryParse(oDs.Tables[0].Rows[0][0].ToString(), out iCrId);
                    if (iCrId > 0)
                    {
                        // The CR dialog is stored in the oDCR field and shown modally, centred on
                        // the screen.
                        oDCR = new ChangeManagement.frmDCR(ref oTools, iCrId);
                        oDCR.StartPosition = FormStartPosition.CenterScreen;
                        oDCR.BringToFront();
                        oDCR.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2084") /*"CR will be created only for Documents and W.Parts"*/, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    throw new Exception("No CR created for this revision.");
                }
            }
            catch (Exception ex)
            {
                // Query errors and the no-row case share this path: the message is shown, then
                // written to the error log, and any logging failure is ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        //Traffic Lights
        private void CallLights(object Sender, Tools.ToolsArgs e)
        {
            try
            {
                Tools.LightsMode oMode = e.veLightMode;

                Image oImageRed = WelleRa.Properties.Resources.red.ToBitmap();
                Image oImageGreen = WelleRa.Properties.Resources.green.ToBitmap();
                Image oImageGrey = WelleRa.Properties.Resources.grey.ToBitmap();
            }
            catch
            {
            }
        }
        
        private void oTools_SessionExpireEventHandler(object sender, EventArgs e)
        {
            try
            {
                // ExitThread ends the message loop of the calling thread, and Application.Exit
                // then asks all message loops to stop and their forms to close. Exceptions from
                // either call are ignored.
                Application.ExitThread();
                Application.Exit();
            }
            catch
            {
            }
        }

        //Use: To Close All Opened Forms on Re-Login prior
        private void CloseAllForms()
        {
            try
            {
                // Application.OpenForms shrinks as forms are disposed, so the index steps back
                // after each Dispose to examine the form that moved into the freed slot. With
                // forms A, B and C where B is disposed at i = 1, i returns to 1 and C is checked
                // next.
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    // The main, login, explorer and splash windows are kept, matched by form name.
                    // Every other open form is disposed, whether or not it is an MDI child.
                    if(Application.OpenForms[i].Name != "frmMain" 
                        && Application.OpenForms[i].Name != "frmLogin" 
                            && Application.OpenForms[i].Name != "frmWrenchExplorer" 
                                && Application.OpenForms[i].Name != "frmSplash")                   
                    {
                        // If Dispose throws, the catch skips the decrement, so the loop moves past
                        // that form instead of retrying it.
                        try
                        {
                            Application.OpenForms[i].Dispose();
                            i--;
                        }
                        catch
                        { }
                    }
                }
            }
            catch
            {
            }
        }

        //Localiser
        private void Localise()
        {
            int iRet = -1; string sErr = "";
            string sLocalizationXml = oTools.ApplicationPath + "\\Localization.XML";        //get localization xml FORM_ID, CTRL_NAME, TEXT_ID, CTRL_TEXT, VISIBLE
            DataSet oDs = new DataSet();
            int iDBLocalizationIndex = 0;
            int iXMLLocalizationIndex = 0;
            #region Get Localization information

            // On first run the cache file is written from the database before it is read back, so
            // the reader has a file to load unless that write failed.
            if (!System.IO.File.Exists(sLocalizationXml))
            {
                CreateLocalizationXML(ref iRet, ref sErr, sLocalizationXml, ref oDs);
            }
            // Reading replaces oDs with a fresh DataSet loaded from the XML. Its second table
            // holds the version number saved alongside the control texts.
            ReadLocalizationVersionIndexFromLocalCache(sLocalizationXml, ref oDs, ref iXMLLocalizationIndex);

            // iRet and sErr come back from the database read but are not checked here. A failed
            // read shows up only as a database index of 0.
            ReadLocalizationVersionIndexFromDB(ref iRet, ref sErr, ref iDBLocalizationIndex);

            // Any difference, up or down, rewrites the file: a cached 7 against a database 8
            // regenerates the XML. A failed database read gives 0, so a cache holding a nonzero
            // version is also rebuilt.
            if (iXMLLocalizationIndex != iDBLocalizationIndex)
            {
                CreateLocalizationXML(ref iRet, ref sErr, sLocalizationXml, ref oDs);
            }
            #endregion
        }

        private void CreateLocalizationXML(ref int iRet, ref string sErr, string sLocalizationXml, ref System.Data.DataSet oDsLocalizationXml)
        {
            // Both statements go into one GetData call, control texts first and the SYS_CONFIG
            // version second. ReadLocalizationVersionIndexFromLocalCache later looks for the
            // version in Tables[1] of the saved file.
            string[] sResource = new string[2];
            sResource[0] = "*,SELECT CTRL_TEXT_DTL.FORM_ID, CTRL_TEXT_DTL.CTRL_NAME, CTRL_TEXT_DTL.TEXT_ID, SCR_TEXT_MSTR.CTRL_TEXT,CTRL_TEXT_DTL.VISIBLE,CTRL_TEXT_DTL.CTRL_STATE FROM CTRL_TEXT_DTL INNER JOIN SCR_TEXT_MSTR ON CTRL_TEXT_DTL.TEXT_ID = SCR_TEXT_MSTR.TEXT_ID";
            sResource[1] = "*,SELECT LOCALIZATION_INDEX_VERSION FROM SYS_CONFIG";
            try
            {
                iRet = oTools.GetData(oTools.Native, sResource, ref oDsLocalizationXml, ref sErr);
                // Here only a negative return counts as failure, unlike the lookup handlers, which
                // demand exactly 1.
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }
                // WriteXml writes the whole DataSet, both tables, to the cache path. Every
                // exception, including the one thrown for sErr, is swallowed, so Localise carries
                // on with whatever file is already there.
                oDsLocalizationXml.WriteXml(sLocalizationXml);
            }
            catch
            {
            }

        }

        private void ReadLocalizationVersionIndexFromDB(ref int iRet, ref string sErr, ref int iDBLocalizationIndex)
        {

            string[] sResource = new string[1];
            sResource[0] = "*,SELECT LOCALIZATION_INDEX_VERSION FROM SYS_CONFIG";

            DataSet oDs = new DataSet();
            try
            {
                // iRet and sErr are passed by ref so the caller sees the result of this last
                // GetData call.
                iRet = oTools.GetData(oTools.Native, sResource, ref oDs, ref sErr);
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // The version is read as text, trimmed and converted. A null or
                        // non-numeric value makes Convert.ToInt32 throw, and the catch then
                        // reports 0. With no row at all, the ref value is left as passed in, which
                        // Localise sets to 0.
                        iDBLocalizationIndex = System.Convert.ToInt32(oDs.Tables[0].Rows[0]["LOCALIZATION_INDEX_VERSION"].ToString().Trim());
                    }
                }
            }
            catch
            {
                // 0 stands for every failure of the query or the conversion.
                iDBLocalizationIndex = 0;
            }

        }

        private static void ReadLocalizationVersionIndexFromLocalCache(string sLocalizationXml, ref System.Data.DataSet oDsLocalizationXml, ref int iXMLLocalizationIndex)
        {

            try
            {
                // The ref DataSet is replaced, not reused, so afterwards the caller's oDs holds
                // exactly what the XML contains. A missing or malformed file makes ReadXml throw,
                // and the version falls to 0.
                oDsLocalizationXml = new DataSet();
                oDsLocalizationXml.ReadXml(sLocalizationXml);
                // Table 1 must exist and hold a row. A file with only the text table yields
                // version 0, which forces a rewrite unless the database also reports 0.
                if (oDsLocalizationXml != null && oDsLocalizationXml.Tables.Count > 1 && oDsLocalizationXml.Tables[1].Rows.Count > 0)
                {

                    iXMLLocalizationIndex = System.Convert.ToInt32(oDsLocalizationXml.Tables[1].Rows[0]["LOCALIZATION_INDEX_VERSION"].ToString().Trim());
                }
                else
                {
                    iXMLLocalizationIndex = 0;
                }

            }
            catch
            {
                iXMLLocalizationIndex = 0;
            }
        }

        //Message localisation
        private void Localise_Message()
        {
            int iRet = -1; string sErr = "";
            // This follows the same cache-and-version pattern as Localise, but for MessageMap.xml
            // and MESSAGE_INDEX_VERSION. Unlike Localise, the whole sequence sits in a try whose
            // failures are logged.
            string sLocalizationXml = oTools.ApplicationPath + "\\MessageMap.xml";        //get message xml MESSAGE_ID, MESSAGE
            DataSet oDs = new DataSet();
            int iDBLocalizationIndex = 0;
            int iXMLLocalizationIndex = 0;
            try
            {
                #region Get Localization information

                // A missing message file is built first so the following read has something to
                // load.
                if (!System.IO.File.Exists(sLocalizationXml))
                {
                    CreateLocalizationXML_Messaging(ref iRet, ref sErr, sLocalizationXml, ref oDs);
                }
                ReadLocalizationVersionIndexFromLocalCache_Messaging(sLocalizationXml, ref oDs, ref iXMLLocalizationIndex);

                ReadLocalizationVersionIndexFromDB_Messaging(ref iRet, ref sErr, ref iDBLocalizationIndex);

                // As in Localise, any mismatch rebuilds the file: a cached 3 against a database 4
                // rewrites the message map.
                if (iXMLLocalizationIndex != iDBLocalizationIndex)
                {
                    CreateLocalizationXML_Messaging(ref iRet, ref sErr, sLocalizationXml, ref oDs);
                }
                #endregion

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        private void CreateLocalizationXML_Messaging(ref int iRet, ref string sErr, string sLocalizationXml, ref System.Data.DataSet oDsLocalizationXml)
        {
            // Messages come first and MESSAGE_INDEX_VERSION second, to match the Tables[1] lookup
            // in ReadLocalizationVersionIndexFromLocalCache_Messaging.
            string[] sResource = new string[2];
            sResource[0] = "*,SELECT   MESSAGE_ID, MESSAGE  FROM LOC_MESSAGE_MASTER ";
            sResource[1] = "*,SELECT MESSAGE_INDEX_VERSION FROM SYS_CONFIG";
            try
            {
                iRet = oTools.GetData(oTools.Native, sResource, ref oDsLocalizationXml, ref sErr);
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }
                // Errors here are swallowed too, so Localise_Message's own catch sees only
                // failures outside this write.
                oDsLocalizationXml.WriteXml(sLocalizationXml);
            }
            catch
            {
            }

        }

        private void ReadLocalizationVersionIndexFromDB_Messaging(ref int iRet, ref string sErr, ref int iDBLocalizationIndex)
        {

            string[] sResource = new string[1];
            sResource[0] = "*,SELECT MESSAGE_INDEX_VERSION FROM SYS_CONFIG";

            DataSet oDs = new DataSet();
            try
            {
                // A negative return throws and is caught below, which leaves the message version
                // at 0.
                iRet = oTools.GetData(oTools.Native, sResource, ref oDs, ref sErr);
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // The conversion works as it does for the control-text version: a null or
                        // blank value throws and becomes 0 in the catch.
                        iDBLocalizationIndex = System.Convert.ToInt32(oDs.Tables[0].Rows[0]["MESSAGE_INDEX_VERSION"].ToString().Trim());
                    }
                }
            }
            catch
            {
                iDBLocalizationIndex = 0;
            }

        }

        private static void ReadLocalizationVersionIndexFromLocalCache_Messaging(string sLocalizationXml, ref System.Data.DataSet oDsLocalizationXml, ref int iXMLLocalizationIndex)
        {

            try
            {
                // The caller's DataSet is replaced with the file contents. Any read or conversion
                // failure gives version 0.
                oDsLocalizationXml = new DataSet();
                oDsLocalizationXml.ReadXml(sLocalizationXml);
                // At least two tables are required, because the version row is written as the
                // second table by CreateLocalizationXML_Messaging.
                if (oDsLocalizationXml != null && oDsLocalizationXml.Tables.Count > 1 && oDsLocalizationXml.Tables[1].Rows.Count > 0)
                {

                    iXMLLocalizationIndex = System.Convert.ToInt32(oDsLocalizationXml.Tables[1].Rows[0]["MESSAGE_INDEX_VERSION"].ToString().Trim());
                }
                else
                {
                    iXMLLocalizationIndex = 0;
                }

            }
            catch
            {
                iXMLLocalizationIndex = 0;
            }
        }

        //Database Upgradation
        private bool CheckDatabaseVersion()
        {
            // Returns true only when SYS_CONFIG yields a DB_VERSION equal to sDbVersion after
            // trimming, so a stored value with trailing spaces still matches.
            string[] sResource = new string[1];
            DataSet oDs = new DataSet();
            string sErr = "";
            int iRet = 0;
            sResource[0] = "*,Select DB_VERSION from sys_config";
            // This GetData call sits outside any try, so an exception from it propagates to the
            // caller.
            iRet = oTools.GetData(oTools.Native, sResource, ref oDs, ref sErr);
            // A failed query or an empty result is handled the same way as an outdated version:
            // the user is offered an upgrade.
            if ((iRet < 0 || oDs.Tables.Count < 1) || oDs.Tables[0].Rows.Count < 1)
            {
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_7803") /*"Database is not up to date! \n Do you want to upgrade the database now?"*/, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Version.xml in the startup folder is deleted before RunUpgradeAngel is
                    // called. File.Delete does nothing if the file is absent.
                    File.Delete(Application.StartupPath + "\\Version.xml");
                    RunUpgradeAngel();
                }
                // false is returned whether or not the user agrees to upgrade, so the caller
                // proceeds only on an exact version match.
                return false;
            }
            else if (oDs.Tables[0].Rows[0][0].ToString().Trim() != this.sDbVersion)
            {
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_7803") /*"Database is not up to date! \n Do you want to upgrade the database now?"*/, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    File.Delete(Application.StartupPath + "\\Version.xml");
                    RunUpgradeAngel();
                }
                return false;
            }
            return true;
        }

        //Show messages typically after user has logged in
        private void ShowMessage()
        {
            try
            {
                int iRet = 0;
                DataSet oDsPopUp = new DataSet();
                string[] sResources = new string[1];
                string sErr = "";
                string sMsg = "";
                StringBuilder sbSql = new StringBuilder();
                // The login name is written as an N'' literal with single quotes doubled, so ab'c
                // becomes N'ab''c'. A null login name becomes an empty literal.
                sbSql.Append("*,Select MESSAGE_TO_POP from user_mstr where LOGIN_NAME = N'");
                sbSql.Append((oTools.LoginName ?? "").Replace("'", "''")).Append("'");
                sResources[0] = sbSql.ToString();
                iRet = oTools.GetData(oTools.Native, sResources, ref oDsPopUp, ref sErr);
                // Any negative return ends the method without a message.
                if (iRet < 0)
                {
                    return;
                }
                // Only a non-blank MESSAGE_TO_POP from the first matching user row is shown. Every
                // exception in this method is swallowed.
                if (oDsPopUp != null && oDsPopUp.Tables.Count > 0 && oDsPopUp.Tables[0].Rows.Count > 0)
                {
                    sMsg = oDsPopUp.Tables[0].Rows[0]["MESSAGE_TO_POP"].ToString().Trim();
                    if (sMsg != "")
                    {
                        MessageBox.Show(sMsg + Environment.NewLine, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch
            {
            }
        }

        private void ShowControlSettings()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                // The settings container is kept in a field and rebuilt only when it was never
                // created or has been disposed, so repeated calls bring the same open window
                // forward.
                if (this.oControlSettings == null)
                {
                    oControlSettings = new Masters.frmControlsettingsContainer(ref oTools);
                }
                else
                {
                    if (this.oControlSettings.IsDisposed)
                    {
                        oControlSettings = new Masters.frmControlsettingsContainer(ref oTools);
                    }
                }
                // The container becomes an MDI child of this form before it is shown.
                oControlSettings.MdiParent = this;
                oControlSettings.WindowState = FormWindowState.Normal;

                oControlSettings.TopMost = true;
                oControlSettings.Show();
                oControlSettings.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943") /*"Errors"*/, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }

        }

        private void LoginAgain()
        {
            #region "variable declaration"
            int iRet = -1;
            int iFormIndex = 0;
            int iFormCount = 0;
            string strMsg = "";
            string sErr = "";
            Form[] FormChieldren = null;
            #endregion

            strMsg = "Are you sure to log off?";
            // Button2 (No) is the default, so pressing Enter keeps the user logged in.
            if (MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            //Close Child Windows.
            try
            {
                // MdiChildren returns an array, so closing forms does not shift the loop's items.
                // The try wraps the whole loop, so the first Close that throws ends it.
                FormChieldren = this.MdiChildren;
                iFormCount = FormChieldren.Length;
                for (iFormIndex = 0; iFormIndex < iFormCount; iFormIndex++)
                {
                    FormChieldren[iFormIndex].Close();
                }
            }
            catch
            {
            }
            // An idle deadline that has already passed is pushed three minutes ahead of now before
            // LogOut. A deadline of 10:00 checked at 10:05 becomes 10:08.
            if (DateTime.Now > oTools.NextIdleTime)
                oTools.NextIdleTime = DateTime.Now.AddMinutes(3);
            iRet = oTools.LogOut(ref sErr);

            #region Re-login to Application
            Utilities.frmLogin oLogin = new Utilities.frmLogin(ref oTools);
            oLogin.StartPosition = FormStartPosition.CenterScreen;
            oLogin.ShowDialog();
            // A LoginStatus of 0 disposes the dialog and closes the main window. Any other value
            // reapplies the startup path, user data path and application name to oTools before the
            // startup message and module are shown.
            if (oLogin.LoginStatus == 0)
            {
                oLogin.Dispose();
                this.Close();
            }
            else
            {
                try
                {
                    oTools.ApplicationPath = Application.StartupPath.ToString();
                    oTools.LocalUserAppDataPath = System.Windows.Forms.Application.LocalUserAppDataPath.ToString();
                    oTools.ApplicationName = sApplicationName;
                    ShowStartUpMessage();
                    ShowModuleOnStartup();
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                    }
                    catch
                    {
                    }
                    // If restoring the session fails, the error is logged, shown with the M_5795
                    // text, and the application is asked to exit.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5795") + ex.Message, "Wrench - Collab", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        Application.Exit();
                    }
                    catch
                    { }
                }
            }
            #endregion
            // Clears the status message and resets the cursor on every path that gets past the
            // confirmation prompt.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        //Login again with final security check
        private void ReLogin(bool AskConfiramtionAndCloseOpenWindows)
        {
            try
            {

                #region "variable declaration"
                int iRet = -1;
                int iFormIndex = 0;
                int iFormCount = 0;
                string strMsg = string.Empty;
                string sErr = string.Empty;
                Form[] FormChieldren = null;
                #endregion
                // When the flag is false, there is no prompt, no child closing and no LogOut; the
                // login dialog is shown straight away.
                if (AskConfiramtionAndCloseOpenWindows)
                {
                    //Close Child Windows.

                    FormChieldren = this.MdiChildren;
                    // The confirmation appears only when MDI children are open. With none, log-off
                    // goes ahead without asking.
                    if (FormChieldren.Length != 0)
                    {
                        strMsg = "Are you sure to log off?";
                        if (MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;
                    }

                        iFormCount = FormChieldren.Length;
                        for (iFormIndex = 0; iFormIndex < iFormCount; iFormIndex++)
                        {
                            // The explorer child, matched by form name, stays open so
                            // SetUserInformation can refresh it after the new login.
                            if (FormChieldren[iFormIndex].Name != "frmWrenchExplorer")
                                FormChieldren[iFormIndex].Close();
                        }

                    if (DateTime.Now > oTools.NextIdleTime)
                        oTools.NextIdleTime = DateTime.Now.AddMinutes(3);
                    iRet = oTools.LogOut(ref sErr);
                }

                #region Re-login to Application

                // IsLoginCancelled is reset first and set to true only for LoginStatus 0, just
                // before the main window is closed.
                IsLoginCancelled = false;
                Utilities.frmLogin oLogin = new Utilities.frmLogin(ref oTools);
                oLogin.StartPosition = FormStartPosition.CenterScreen;
                oLogin.ShowDialog();
                if (oLogin.LoginStatus == 0)
                {
                    IsLoginCancelled = true;
                    this.Close();
                }
                else
                {
                    // oTools gets the same paths and application name as in LoginAgain. The
                    // explorer is then refreshed before the startup message and module.
                    oTools.ApplicationPath = Application.StartupPath.ToString();
                    oTools.LocalUserAppDataPath = System.Windows.Forms.Application.LocalUserAppDataPath.ToString();
                    oTools.ApplicationName = sApplicationName;
                    //Refresh Explorer
                    oExplorer.SetUserInformation();
                    //Show Startup Module
                    ShowStartUpMessage();
                    ShowModuleOnStartup();

                    oTools.Msg();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in the re-login path is shown under the product name and logged, and
                // the main window then closes.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
                Close();
            }
        }
        #endregion

        #region View events

        public event delegateStartExplorer eventStartExplorer;

        private void ShowExplorerView()
        {
            try
            {
                // Without a demo licence, SetVisibility starts on a pool thread through
                // BeginInvoke and marshals itself back to the UI thread.
                if (!oTools.DemoLicence)
                {
                    delSetVisibility oDel = new delSetVisibility(SetVisibility);
                    oDel.BeginInvoke(null, null);
                }

                // A missing or disposed explorer is recreated; an existing one only has its
                // settings applied again.
                if (oExplorer == null || oExplorer.IsDisposed)
                {
                    if (!oTools.DemoLicence)
                    {
                        // CreateExplorerObject also starts on a pool thread and re-enters the UI
                        // thread with Invoke. Its IAsyncResult is kept in oResExplorer.
                        delCreateExplorer oDel = new delCreateExplorer(CreateExplorerObject);
                        oResExplorer = oDel.BeginInvoke(null, null);
                    }
                    else
                    {                       
                        // With a demo licence the explorer is built synchronously with load type 0
                        // and configured at once.
                        oExplorer = new frmWrenchExplorer(ref oTools, 0);
                        ApplyExplorerObjectSettings();                      
                    }
                }
                else
                {                    
                    ApplyExplorerObjectSettings();                    
                }

                oExplorer.MethodApplicationExit += new frmWrenchExplorer.ApplicationExit(EventCloseApplication);                
            }
            catch
            {
            }
        }

        //Apply Settings to explorer object
        private void ApplyExplorerObjectSettings()
        {
            try
            {
                oExplorer.MethodApplicationExit += new frmWrenchExplorer.ApplicationExit(EventCloseApplication);
                // The explorer is shown as a borderless, top-most MDI child, then docked to fill
                // the client area by ResizeExplorerView.
                oExplorer.MdiParent = this;
                oExplorer.WindowState = FormWindowState.Normal;
                oExplorer.FormBorderStyle = FormBorderStyle.None;
                oExplorer.TopMost = true;

                // The same background-routing object is handed to both the explorer and oTools.
                oExplorer.oBackgroundRouting = oStartBackgroundRouting;
                oTools.oBackgroundRouting = oStartBackgroundRouting;

                oExplorer.Shlogoff = iAutologin;
                // GOTO_OBJECT runs after the logoff setting is passed on and before the explorer
                // is shown.
                GOTO_OBJECT();

                // The main window handle is stored as an int in both the explorer and oTools.
                oExplorer.iMainHandle = (int)this.Handle;
                oTools.MainWindowHandle = (int)this.Handle;
                oExplorer.Show();
                ResizeExplorerView();
                oExplorer.BringToFront();
                oExplorer.TopMost = true;
                this.Visible = true;
                // The welcome window appears once: the flag is reset to 0 after ShowWelcomeWindow,
                // so later calls skip it.
                if (oExplorer.iShowWelcomeWindow == 1)
                {
                    oExplorer.ShowWelcomeWindow();
                    oExplorer.iShowWelcomeWindow = 0;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ApplyExplorerObjectSettings", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        
        /// <summary>
        /// Written on the UI thread and read by the splash's Shown handler on the splash thread. It
        /// is volatile so that thread sees the latest value when creation finishes before the
        /// splash has a handle.
        /// </summary>
        private volatile bool bSplashCloseRequested;

        private delegate void delSetVisibility();

        //To make windows as visible
        private void SetVisibility()
        {
            // Reached from a pool thread through BeginInvoke, so it calls itself again on the UI
            // thread with a blocking Invoke before it touches Visible.
            if (this.InvokeRequired)
            {
                this.Invoke(new delSetVisibility(SetVisibility));
            }
            else
            {
                this.Visible = true;
            }
        }

        //Callback for explorer object creation
        private delegate void delCreateExplorer();

        private void CreateExplorerObject()
        {
            // Like SetVisibility, it is started on a pool thread and re-enters itself on the UI
            // thread, so the explorer form is created by the thread that owns this window.
            if (this.InvokeRequired)
            {
                this.Invoke(new delCreateExplorer(CreateExplorerObject));
            }
            else
            {
                try
                {
                    // StartExplorer is subscribed here, and CreateExplorer removes the
                    // subscription as its first step.
                    oTools.eventStartExplorer += new Tools.delegateStartExplorer(StartExplorer);

                    // The Explorer startup module builds the explorer with load type 0. Any other
                    // module uses load type 1 and then opens that module, storing its form in
                    // oStartupfrm.
                    switch (oTools.StartupModule)
                    {
                        case Enumerators.StartupModule.Explorer:
                            CreateExplorer(0);
                            break;
                        default:
                            CreateExplorer(1);
                            ShowModuleOnStartup(ref oStartupfrm);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "CreateExplorerObject", this.Name, "Framework");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    try
                    {
                        // The splash is shown modally on its own pool thread, so it is closed
                        // through its own Invoke. This runs in finally so the splash goes away
                        // even when creation fails. A splash not yet shown closes itself on Shown.
                        bSplashCloseRequested = true;
                        if (frmSplash != null && frmSplash.IsHandleCreated)
                        frmSplash.Invoke(new MethodInvoker(() => 
                        {
                            // Close and Dispose run on the splash's own thread, which ends its
                            // modal ShowDialog loop there.
                            frmSplash.Close();
                            frmSplash.Dispose();
                        }));
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void CreateExplorer( int LoadType)
        {
            // Removing StartExplorer undoes the subscription made in CreateExplorerObject.
            // Removing a handler that is not attached has no effect.
            oTools.eventStartExplorer -= new Tools.delegateStartExplorer(StartExplorer);
            // The flag is reset before the splash thread starts, so a request left over from an
            // earlier run does not close the new splash at once.
            bSplashCloseRequested = false;
            delShowSplash oDel = new delShowSplash(SetSplashWindow);
            // SetSplashWindow runs on a pool thread and blocks there in ShowDialog while the
            // explorer is built on this thread.
            oDel.BeginInvoke(null, null);
            // LoadType goes straight to the explorer constructor. CreateExplorerObject passes 0
            // for the Explorer startup module and 1 otherwise.
            oExplorer = new frmWrenchExplorer(ref oTools, LoadType);
            
            oExplorer.MethodApplicationExit += new frmWrenchExplorer.ApplicationExit(EventCloseApplication);
            oExplorer.MdiParent = this;
            oExplorer.WindowState = FormWindowState.Normal;
            oExplorer.FormBorderStyle = FormBorderStyle.None;
            oExplorer.TopMost = true;

            oExplorer.oBackgroundRouting = oStartBackgroundRouting;
            oTools.oBackgroundRouting = oStartBackgroundRouting;

            oExplorer.Shlogoff = iAutologin;
            GOTO_OBJECT();

            oExplorer.iMainHandle = (int)this.Handle;
            oTools.MainWindowHandle = (int)this.Handle;
            // Unlike ApplyExplorerObjectSettings, this path marks the explorer as loaded on oTools
            // before showing it.
            oTools.bExplorerLoded = true;
            oExplorer.Show();
            ResizeExplorerView();
            oExplorer.BringToFront();
            oExplorer.TopMost = true;
            this.Visible = true;
            if (oExplorer.iShowWelcomeWindow == 1)
            {
                oExplorer.ShowWelcomeWindow();
                oExplorer.iShowWelcomeWindow = 0;
            }
            
        }

        private void SetExplorerProperties()
        {
            try
            {
                // Marshals onto the UI thread when needed, then re-parents the explorer, records
                // the window handle and sends the explorer behind the other MDI children.
                if (this.InvokeRequired)
                {
                    this.Invoke(new delExplorer(SetExplorerProperties));
                }
                else
                {
                    oExplorer.MdiParent = this;
                    oExplorer.iMainHandle = (int)this.Handle;
                    oTools.MainWindowHandle = (int)this.Handle;
                    this.Visible = true;
                    oExplorer.SendToBack();
                    // The welcome window is shown once, as in ApplyExplorerObjectSettings.
                    if (oExplorer.iShowWelcomeWindow == 1)
                    {
                        oExplorer.ShowWelcomeWindow();
                        oExplorer.iShowWelcomeWindow = 0;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //to handle events
        private void StartExplorer()
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private int ShowModuleOnStartup(ref Form oFrm)
        {
            int iRet = -1;
            try
            {
                // A module is opened only when sStartUpDetails is null or empty. Otherwise oFrm is
                // left unchanged and 1 is still returned.
                if (sStartUpDetails == null || sStartUpDetails.Length == 0)
                {
                    // Each listed module opens through its Show method and hands back the
                    // resulting field form. A value not listed, such as Explorer, leaves oFrm
                    // unchanged.
                    switch (oTools.StartupModule)
                    {
                        case Enumerators.StartupModule.MyDesktop:
                            ShowMyDesktop();
                            oFrm = this.oDesktop;
                            break;
                        case Enumerators.StartupModule.DocumentSearch:
                            ShowDocSearch();
                            oFrm = this.oDocumentSearch;
                            break;
                        case Enumerators.StartupModule.EMail:
                            ShowMail();
                            oFrm = this.oMail;
                            break;
                        case Enumerators.StartupModule.MOM:
                            ShowMOM();
                            oFrm = this.oMOM;
                            break;
                        case Enumerators.StartupModule.WorkOrder:
                            ShowWorkOrder();
                            oFrm = this.oOrderMaster;
                            break;
                        case Enumerators.StartupModule.WBS:
                            ShowWorkBreakdownStructure();
                            oFrm = this.oWorkBreakdownStructure;
                            break;
                    }
                }

                iRet = 1;
            }
            catch
            { }
            // The result is -1 only when an exception was thrown, and 1 otherwise.
            return iRet;
        }

        private void SetSplashWindow()
        {
            // The splash is created on the pool thread that will own it, so other threads reach it
            // only through frmSplash.Invoke, as CreateExplorerObject does.
            this.frmSplash = new frmLoadingSplash();
            this.frmSplash.Dock = DockStyle.Fill;
            this.frmSplash.Shown += (s, e) =>
            {
                try
                {
                    // If creation finished before the splash was displayed, the flag is already
                    // true and the splash closes itself on first display.
                    if (bSplashCloseRequested)
                        ((Form)s).Close();
                }
                catch
                {
                }
            };
            this.frmSplash.ShowDialog();
        }

        //handle re-sizing
        private void ResizeExplorerView()
        {
            try
            {
                // Fill docking makes the explorer follow the main window's client area. The step
                // is skipped when no live explorer exists.
                if (oExplorer != null && !oExplorer.IsDisposed)
                {
                    oExplorer.Dock = DockStyle.Fill;
                }
            }
            catch { }
        }
        #endregion

        #region Misc. Events

        // in desktop view show the selected Timeline
        private int ShowDetailsForEvent(int iobjectType, int objectID, ref string sErr)
        {

            try
            {
                // A processing form is shown and repainted so it stays visible while ShowMyDesktop
                // runs, then closed. 0 is returned whether or not an exception occurred.
                frmProcessing boot = new frmProcessing();
                boot.Show();
                boot.BringToFront();
                boot.Refresh();
                this.ShowMyDesktop();
               

                    boot.Close();
                
            }
            catch
            { }
            return 0;
        }
        
        public void ShowTransmital(int iTransId)
        {
            string[] sResource = new string[1];
            DataSet oDs = new DataSet();
            int iRet = -1;
            string sErr = "";

            sResource[0] = "SELECT TRANSMITTAL_MST.TRANS_REF_NO, TRANSMITTAL_MST.TRANS_ID, ORDER_MASTER.ORDER_NO, TRANSMITTAL_MST.PROJECT_ID, TRANSMITTAL_MST.TRANS_DESC, TRANSMITTAL_MST.TRANS_CATEGORY, TRANSMITTAL_MST.TRANS_TYPE_CODE, TRANSMITTAL_MST.RELEASED_BY, TRANSMITTAL_MST.CREATED_BY, TRANSMITTAL_MST.CREATED_ON, TRANSMITTAL_MST.RELEASED_ON, TRANSMITTAL_MST.TRANS_STATUS, TRANSMITTAL_MST.LCS_CODE, LIFECYCLE_STATUS_MASTER.STATUS_DESC, LIFECYCLE_STATUS_MASTER.REV_SERIES_ID, LIFECYCLE_STATUS_MASTER.STATUS_TYPE FROM TRANSMITTAL_MST INNER JOIN ORDER_MASTER ON TRANSMITTAL_MST.PROJECT_ID = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON TRANSMITTAL_MST.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE WHERE (TRANSMITTAL_MST.TRANS_ID <> - 989)";
            // The inner statement becomes the derived table TABLEX, so the outer select picks the
            // listed columns and orders them by TRANS_REF_NO. The "*," prefix goes only on the
            // outer statement, as in the other GetData calls.
            sResource[0] = "*,select  TRANS_REF_NO,TRANS_ID,ORDER_NO,ORDER_ID,TRANS_SERIES,TRANS_DESC,TRANS_REMARKS, TRANS_CATEGORY,TRANS_TYPE_CODE,RELEASED_BY,RELEASED_ON,TRANS_STATUS,CREATED_BY, CREATED_ON,STATUS_CODE,STATUS_DESC,REV_SERIES_ID from ( " + sResource[0] + ") TABLEX ORDER BY TRANS_REF_NO";

            iRet = oTools.GetData(oTools.Native, sResource, ref oDs, ref sErr);
            
            ShowTransmittal();
            // The window is shown before the record is loaded into it, as cInterfaceImpl does.
            oTransmittal.ShowTransmittal(iTransId);
        }

        public void ShowDcn(int iDcnId)
        {
            try
            {
                // ShowDCN prepares the oDCN window, which is then refreshed with the given id. Any
                // failure is ignored.
                ShowDCN();
                oDCN.Refresh(iDcnId);
            }
            catch
            { }
        }
        #endregion
    }
}
