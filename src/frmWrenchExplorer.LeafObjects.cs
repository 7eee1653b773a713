/*
 * Loads the rows shown in the explorer's object grid for a selected folder node and formats their
 * numeric columns. FillLeafLevelObjects finds the node in oDsFolderList and resolves the object
 * category, reading the saved search criteria for personal folders. It rebuilds the grid columns
 * only when the selection differs from the cached iLast* fields and bIsLastSetLeafLeval. It then
 * builds a column list, fetches rows through FrameworkTools into oDsObjectItems, binds them and
 * calls SetRepositoryForCommaSeperatedAndNumericDecimals. That formatter reads both oDsObjectItems
 * and oDsCustmNumeric, which FillLeafLevelObjects refreshes at the start of each call, so the two
 * must run in that order.
 */
namespace WelleRa
{
    using Shared;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {
        #region SetRepositoryForCommaSeperatedAndNumericDecimals
        /// <summary>
        /// Attaches DevExpress repository editors to grid columns by name, so percentage columns
        /// show oTools.DecimalPlaceForPercentage decimals and custom numeric fields display as
        /// numbers. The formatting depends on the object category in iObjType, and categories other
        /// than Activity, Issue, Project and Correspondence are left alone. Grid columns are looked
        /// up by the bound table's column names, so it has to run after the data source is set. Any
        /// exception is swallowed by the outer catch, which keeps the editors assigned before the
        /// failure.
        /// </summary>
        private void SetRepositoryForCommaSeperatedAndNumericDecimals(int iObjType)
        {
            try
            {
                // Activity and Issue format only TOTAL_PERCENT, and only when at least one row is
                // loaded; the column is looked up without checking that the table has it.
                if (iObjType == (int)Shared.Enumerators.Objects.Activity || iObjType == (int)Shared.Enumerators.Objects.Issue)
                {
                    if (oDsObjectItems != null && oDsObjectItems.Tables.Count > 0
                        && oDsObjectItems.Tables[0].Rows.Count > 0)
                    {
                        // Assigned even when the column already has an editor, whereas the Project
                        // branch keeps an existing one.
                        gvObjects.Columns["TOTAL_PERCENT"].ColumnEdit = riseTotalPercent;

                        riseTotalPercent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        // Built at run time from the configured precision, so a value of 2 gives
                        // "{0:n2}" and 12.5 displays as 12.50.
                        riseTotalPercent.DisplayFormat.FormatString = "{0:n" + oTools.DecimalPlaceForPercentage + "}";
                        // The same riseTotalPercent instance is registered on each call, and every
                        // column pointing at it shares its format.
                        gcObjets.RepositoryItems.Add(this.riseTotalPercent);
                    }
                }

                // Project folders get the percent editor on whichever of five percent columns were
                // returned, then numeric formatting on custom fields; this inner catch stops only
                // the Project formatting if something fails.
                if (iObjType == (int)Shared.Enumerators.Objects.Project)
                {
                    try
                    {
                        if (oDsObjectItems != null && oDsObjectItems.Tables.Count > 0
                            && oDsObjectItems.Tables[0].Rows.Count > 0)
                        {
                            // Each percent column is first checked in the bound table, so only
                            // columns the query returned are touched; a column that already has an
                            // editor keeps it.
                            if (oDsObjectItems.Tables[0].Columns.Contains("PERCENT_COMPLETED"))
                            {
                                if (gvObjects.Columns["PERCENT_COMPLETED"].ColumnEdit == null)
                                    gvObjects.Columns["PERCENT_COMPLETED"].ColumnEdit = this.riseTotalPercent;
                            }
                            if (oDsObjectItems.Tables[0].Columns.Contains("PLANNED_PERCENT"))
                            {
                                if (gvObjects.Columns["PLANNED_PERCENT"].ColumnEdit == null)
                                    gvObjects.Columns["PLANNED_PERCENT"].ColumnEdit = this.riseTotalPercent;
                            }
                            if (oDsObjectItems.Tables[0].Columns.Contains("CONTRIBUTION_TO_PROJECT"))
                            {
                                if (gvObjects.Columns["CONTRIBUTION_TO_PROJECT"].ColumnEdit == null)
                                    gvObjects.Columns["CONTRIBUTION_TO_PROJECT"].ColumnEdit = this.riseTotalPercent;
                            }
                            if (oDsObjectItems.Tables[0].Columns.Contains("CONTRIBUTION_TO_PARENT"))
                            {
                                if (gvObjects.Columns["CONTRIBUTION_TO_PARENT"].ColumnEdit == null)
                                    gvObjects.Columns["CONTRIBUTION_TO_PARENT"].ColumnEdit = this.riseTotalPercent;
                            }
                            if (oDsObjectItems.Tables[0].Columns.Contains("FORECAST_PERCENT"))
                            {
                                if (gvObjects.Columns["FORECAST_PERCENT"].ColumnEdit == null)
                                    gvObjects.Columns["FORECAST_PERCENT"].ColumnEdit = this.riseTotalPercent;
                            }

                            // Setting the format after the assignments works because all these
                            // columns share one editor instance.
                            riseTotalPercent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                            riseTotalPercent.DisplayFormat.FormatString = "{0:n" + oTools.DecimalPlaceForPercentage + "}";
                            gcObjets.RepositoryItems.Add(this.riseTotalPercent);

                            // A UseCommaNumericValuesUser of 1 selects the fixed "##,##0" pattern
                            // with the invariant culture; any other value takes the branch that
                            // sets only the Numeric format type.
                            if (oTools.UseCommaNumericValuesUser == 1)
                            {
                                foreach (DataColumn clmn in oDsObjectItems.Tables[0].Columns)
                                {
                                    // Only CHAR_ columns whose name is listed in oDsCustmNumeric's
                                    // FIELD_NAME rows get the numeric editor; other CHAR_ columns
                                    // keep their default display.
                                    if (clmn.ColumnName.ToString().StartsWith("CHAR_"))
                                    {
                                        if (oDsCustmNumeric != null && oDsCustmNumeric.Tables.Count > 0
                                        && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                                        {
                                            // The filter is built from the column name, so a
                                            // column CHAR_12 gives "FIELD_NAME = 'CHAR_12'"; any
                                            // match marks it as numeric.
                                            DataRow[] oDrCustNum = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = '" + clmn.ColumnName + "'");
                                            if (oDrCustNum.Length > 0)
                                            {
                                                if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                                    gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;

                                                riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                                // With InvariantCulture, "##,##0" groups thousands
                                                // with commas and drops decimals, so 1234567.8 shows
                                                // as 1,234,568.
                                                riseUseCommaNumericValues.DisplayFormat.FormatString = "##,##0";
                                                riseUseCommaNumericValues.DisplayFormat.Format = CultureInfo.InvariantCulture;
                                                // Near alignment places the numbers at the left edge
                                                // of the cell, as text would be.
                                                riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                                gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues);
                                            }
                                        }
                                    }
                                    else if (clmn.ColumnName == "BUDGETED_COST")
                                    {
                                        // In this branch BUDGETED_COST always gets the comma
                                        // editor, replacing any earlier editor, whether or not it
                                        // appears in oDsCustmNumeric.
                                        gvObjects.Columns["BUDGETED_COST"].ColumnEdit = riseUseCommaNumericValues;
                                        if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                            gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;

                                        riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                        riseUseCommaNumericValues.DisplayFormat.FormatString = "##,##0";
                                        riseUseCommaNumericValues.DisplayFormat.Format = CultureInfo.InvariantCulture;
                                        riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                        gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues);
                                    }
                                }
                            }
                            else
                            {
                                // Same column scan as the comma branch, but the editor is switched
                                // to the Numeric format type.
                                foreach (DataColumn clmn in oDsObjectItems.Tables[0].Columns)
                                {
                                    if (clmn.ColumnName.ToString().StartsWith("CHAR_"))
                                    {
                                        if (oDsCustmNumeric != null && oDsCustmNumeric.Tables.Count > 0
                                        && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                                        {
                                            DataRow[] oDrCustNum = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = '" + clmn.ColumnName + "'");
                                            if (oDrCustNum.Length > 0)
                                            {
                                                if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                                    gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;
                                                // Only the format type and alignment are set here;
                                                // FormatString and Format keep whatever values the
                                                // shared editor already holds.
                                                riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                                riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                                gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues); 
                                            }
                                        }
                                    }
                                    else if (clmn.ColumnName == "BUDGETED_COST")
                                    {
                                        // Unlike the comma branch, BUDGETED_COST keeps an editor
                                        // it already has.
                                        if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                            gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;
                                        riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                        gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // Correspondence has no percent columns, so only custom CHAR_ fields are
                // formatted.
                if (iObjType == (int)Shared.Enumerators.Objects.Correspondence)
                {
                    if (oTools.UseCommaNumericValuesUser == 1)
                    {
                        // Here the custom-numeric list is checked before the column loop, so when
                        // no custom numerics are defined no column is touched.
                        if (oDsCustmNumeric != null && oDsCustmNumeric.Tables.Count > 0
                                        && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataColumn clmn in oDsObjectItems.Tables[0].Columns)
                            {
                                if (clmn.ColumnName.ToString().StartsWith("CHAR_"))
                                {
                                    // Same FIELD_NAME lookup as in the Project branch, once per
                                    // CHAR_ column.
                                    DataRow[] oDrCustNum = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = '" + clmn.ColumnName + "'");
                                    if (oDrCustNum.Length > 0)
                                    {
                                        if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                            gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;

                                        // Same fixed thousands pattern as for projects, giving
                                        // whole numbers with comma separators.
                                        riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                        riseUseCommaNumericValues.DisplayFormat.FormatString = "##,##0";
                                        riseUseCommaNumericValues.DisplayFormat.Format = CultureInfo.InvariantCulture;
                                        riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                        gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The non-comma setting for correspondence, mirroring the Project
                        // fallback.
                        if (oDsCustmNumeric != null && oDsCustmNumeric.Tables.Count > 0
                                        && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataColumn clmn in oDsObjectItems.Tables[0].Columns)
                            {
                                if (clmn.ColumnName.ToString().StartsWith("CHAR_"))
                                {
                                    DataRow[] oDrCustNum = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = '" + clmn.ColumnName + "'");
                                    if (oDrCustNum.Length > 0)
                                    {
                                        if (gvObjects.Columns[clmn.ColumnName].ColumnEdit == null)
                                            gvObjects.Columns[clmn.ColumnName].ColumnEdit = riseUseCommaNumericValues;
                                        // Only the format type switches to Numeric; the existing
                                        // pattern and culture on the shared editor are not reset.
                                        riseUseCommaNumericValues.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        riseUseCommaNumericValues.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                                        gcObjets.RepositoryItems.Add(this.riseUseCommaNumericValues);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Fills the object grid for folder node iGenoKey. It first refreshes the custom numeric
        /// definitions, then resolves category and subcategory, and for personal folders also the
        /// saved criteria, which go back to the caller through iCriteriaID. Columns are rebuilt
        /// only when the selection changed, and the row fetch is retried once with a trimmed column
        /// list. Most early exits reset the iLast* cache to -1 so the next call rebuilds. iViewID
        /// is passed on only to LoadAndCacheView.
        /// </summary>
        private  void FillLeafLevelObjects(int iGenoKey, ref int iCriteriaID, int iViewID = 0)
        {
            DataRow[] oDr = null;
            // Stays -1 until the folder row supplies OBJECT.
            int iFolderObject = -1;
            bool bIsPersonalFolder = false;
            // Built on each call around the form's oTools, which is passed by reference; it is
            // used only for the row fetches.
            FrameworkTools oFramework = new FrameworkTools(ref oTools);
            string sOtherColList = string.Empty;
            string sSortOrder = string.Empty;
            int iCorrSource = 0;
            // Remains 0 until it is read from the folder row or from the personal folder's
            // category.
            int iFolderCategory = 0;
            int iFolderSubCategory = 0;
            string sMandColumns = string.Empty;

            try
            {
                // The custom numeric definitions are reloaded on every call; a result below 1
                // throws so the catch shows sErrCustNum and clears the cache.
                if (oTools.GetCustomNumericValueWithoutMultipleLOV(ref oDsCustmNumeric, ref sErrCustNum) < 1)
                    throw new System.ApplicationException(sErrCustNum);

                // The finally block restores the default cursor on every path, including early
                // returns.
                Cursor.Current = Cursors.WaitCursor;

                tsmiCustomView.Visible = true;

                // A new empty DataSet replaces the previous folder's rows before any early return,
                // so the formatter never sees stale data.
                oDsObjectItems = null;
                oDsObjectItems = new DataSet();

                // With iGenoKey 42, for example, the filter is "GENO_KEY=42"; when no folder list
                // is loaded, the method resets the cache and returns.
                if (oDsFolderList != null && oDsFolderList.Tables.Count > 0
                    && oDsFolderList.Tables[0].Rows.Count > 0)
                    oDr = oDsFolderList.Tables[0].Select("GENO_KEY=" + iGenoKey);
                else
                {
                    // Clearing the last-selection fields forces the next valid selection onto the
                    // column rebuild path, because the cache comparison below can then never
                    // match.
                    this.iLastSelObject = -1;
                    this.iLastSelObjType = -1;
                    this.iLastSelObjSubtype = -1;
                    this.iLastCriteriaID = -1;
                    this.iLastCorrSource = -1;
                    return;
                }

                // A key with no row in the folder list is treated like an empty list.
                if (oDr == null || oDr.Length == 0)
                {
                    this.iLastSelObject = -1;
                    this.iLastSelObjType = -1;
                    this.iLastSelObjSubtype = -1;
                    this.iLastCriteriaID = -1;
                    this.iLastCorrSource = -1;
                    return;
                }

                // OBJECT distinguishes personal folders from regular ones; CORR_SOURCE becomes
                // part of the cache key and is passed to column loading.
                iFolderObject = oTools.ConvertToInt(oDr[0]["OBJECT"].ToString());
                iCorrSource = oTools.ConvertToInt(oDr[0]["CORR_SOURCE"].ToString());
                Set_Cust_Views((Shared.Enumerators.Objects)iFolderCategory);

                // Personal folders keep their real object type in OBJECT_CATEGORY and
                // OBJECT_SUB_CATEGORY, while regular folders use OBJECT with subcategory 0.
                if (iFolderObject == (int)Shared.Enumerators.Objects.Personal_Folders)
                {
                    bIsPersonalFolder = true;
                    iFolderCategory = oTools.ConvertToInt(oDr[0]["OBJECT_CATEGORY"].ToString());
                    iFolderSubCategory = oTools.ConvertToInt(oDr[0]["OBJECT_SUB_CATEGORY"].ToString());

                    // -- To get Personal Folder created by search View Mode is checked or not
                    DataSet dsSrchCheck = new DataSet();
                    string[] sCrit = new string[1];
                    // Reads the folder's view mode, its criteria id (0 when none, through ISNULL)
                    // and the linked criteria's visibility; the LEFT JOIN keeps the folder row
                    // even without a criteria row, leaving ENT_VISIBILITY empty.
                    sCrit[0] = "*,SELECT EF.VIEW_MODE MANUALY_ADDED_ONLY,ISNULL(EF.SYS_CRITERIA_ID,0) CRITERIA_ID"
                        + ",CC.ENT_VISIBILITY FROM PERSONAL_FOLDER EF LEFT JOIN PERSONAL_FOLDER_SYS_CRITERIA CC ON"
                        + " CC.SYS_CRITERIA_ID=EF.SYS_CRITERIA_ID WHERE FOLDER_ID =" + iGenoKey;

                    // If the query fails or returns nothing, loading continues with the caller's
                    // iCriteriaID unchanged.
                    iRet = oTools.GetData(oTools.Native, sCrit, ref dsSrchCheck, ref sErr);
                    if (iRet == 1)
                    {
                        if (dsSrchCheck != null && dsSrchCheck.Tables.Count > 0 && dsSrchCheck.Tables[0].Rows.Count > 0)
                        {
                            // A view mode of 3 empties the grid and returns without loading rows.
                            if (oTools.ConvertToInt(dsSrchCheck.Tables[0].Rows[0]["MANUALY_ADDED_ONLY"].ToString()) == 3)
                            {
                                gvObjects.ActiveFilterString = null;
                                gvObjects.Columns.Clear();
                                gcObjets.DataSource = null;
                                this.iLastSelObject = -1;
                                this.iLastSelObjType = -1;
                                this.iLastSelObjSubtype = -1;
                                this.iLastCriteriaID = -1;
                                this.iLastCorrSource = -1;
                                return;
                            }

                            // The length check skips the visibility test when the join found no
                            // criteria row.
                            if (dsSrchCheck.Tables[0].Rows[0]["ENT_VISIBILITY"].ToString().Length > 0)
                            {
                                // A folder whose criteria are marked invisible shows an empty grid
                                // and resets the cache.
                                if (oTools.ConvertToInt(dsSrchCheck.Tables[0].Rows[0]["ENT_VISIBILITY"].ToString())
                                    == (int)Enumerators.ErrorCodes.EntityVisible.Invisible)
                                {
                                    gvObjects.Columns.Clear();
                                    gvObjects.ActiveFilterString = null;
                                    gcObjets.DataSource = null;

                                    this.iLastSelObject = -1;
                                    this.iLastSelObjType = -1;
                                    this.iLastSelObjSubtype = -1;
                                    this.iLastCriteriaID = -1;
                                    this.iLastCorrSource = -1;
                                    return;
                                }
                            }

                            // Written back through the ref parameter, so the caller holds this
                            // folder's criteria id after the call.
                            iCriteriaID = oTools.ConvertToInt(dsSrchCheck.Tables[0].Rows[0]["CRITERIA_ID"].ToString());
                            if (iCriteriaID > 0)
                            {
                                // A positive criteria id passes only if it is one of the seven
                                // listed correspondence search definitions; any other id blanks
                                // the grid and returns.
                                if (iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchCriteria
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchIncoming
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchLinks
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchMOM
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchWork
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchOutgoing
                                    && iCriteriaID != (int)EngineeringBLL.EngrSearchEncrypt.CorrSavedSrchDefinitions.SearchAdvanceOutgoing)
                                {
                                    gvObjects.Columns.Clear();
                                    gvObjects.ActiveFilterString = null;
                                    gcObjets.DataSource = null;
                                    this.iLastSelObject = -1;
                                    this.iLastSelObjType = -1;
                                    this.iLastSelObjSubtype = -1;
                                    this.iLastCriteriaID = -1;
                                    this.iLastCorrSource = -1;
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For regular folders the category is the node's own OBJECT value.
                    iFolderCategory = oTools.ConvertToInt(oDr[0]["OBJECT"].ToString());
                    iFolderSubCategory = 0;
                }
                // Only these object categories get a content grid; any other resets four of the
                // cache fields, leaving iLastCorrSource, and returns without clearing the grid.
                switch (iFolderCategory)
                {
                    case (int)Shared.Enumerators.Objects.Project:
                    case (int)Shared.Enumerators.Objects.CheckPoint:
                    case (int)Shared.Enumerators.Objects.Activity:
                    case (int)Shared.Enumerators.Objects.Issue:
                    case (int)Shared.Enumerators.Objects.Non_Project:
                    case (int)Shared.Enumerators.Objects.Task:
                    case (int)Shared.Enumerators.Objects.Task_Allocation:
                    case (int)Shared.Enumerators.Objects.Progress_report:
                    case (int)Shared.Enumerators.Objects.Instruction:
                    case (int)Shared.Enumerators.Objects.Correspondence:
                    case (int)Shared.Enumerators.Objects.Document:
                    case (int)Shared.Enumerators.Objects.Transmittal:
                    case (int)Shared.Enumerators.Objects.MOM:
                    case (int)Shared.Enumerators.Objects.Timesheet:
                    case (int)Shared.Enumerators.Objects.ReportView:
                    {
                        // -- To show content for object on click Explorer only when chosen.
                        if (chkAlwaysContent.CheckState == CheckState.Unchecked)
                        {
                            // With the box unchecked, the grid is emptied and lblShowContent is
                            // shown instead; the label is hidden again only at the end of a
                            // successful load.
                            gvObjects.Columns.Clear();
                            gvObjects.ActiveFilterString = null;
                            gcObjets.DataSource = null;
                            this.iLastSelObject = -1;
                            this.iLastSelObjType = -1;
                            this.iLastSelObjSubtype = -1;
                            this.iLastCriteriaID = -1;
                            this.iLastCorrSource = -1;
                            lblShowContent.Visible = true;
                            return;
                        }

                        tsmiCustomView.Visible = true;

                        // Columns are rebuilt unless the previous call also reached this point
                        // with the same object, category, subcategory, criteria and correspondence
                        // source; an empty grid forces a rebuild anyway. Opening another folder
                        // with the same five values keeps the columns and reloads only the rows.
                        if (!(bIsLastSetLeafLeval && this.iLastSelObject == iFolderObject
                            && this.iLastSelObjType == iFolderCategory && this.iLastSelObjSubtype == iFolderSubCategory
                            && this.iLastCriteriaID == iCriteriaID && this.iLastCorrSource == iCorrSource)
                            || gvObjects.VisibleColumns.Count == 0)
                        {
                            this.gvObjects.Columns.Clear();
                            this.gvObjects.ActiveFilterString = null;
                            this.gcObjets.DataSource = null;
                            // The cache is updated before column loading, so if LoadGridColumns
                            // throws, the catch puts the fields back to -1.
                            bIsLastSetLeafLeval = true;
                            this.iLastSelObject = iFolderObject;
                            this.iLastSelObjType = iFolderCategory;
                            this.iLastSelObjSubtype = iFolderSubCategory;
                            this.iLastCriteriaID = iCriteriaID;
                            this.iLastCorrSource = iCorrSource;
                            tsmiCustomView.Visible = true;

                            // Gateway correspondence folders load columns but skip
                            // HandleCustomProperty; every other category runs both.
                            if (iFolderCategory == (int)Shared.Enumerators.Objects.Correspondence
                                && iFolderSubCategory == (int)Shared.Enumerators.SubCorrAttributes.Gateway)
                            {
                                LoadGridColumns(iFolderCategory, iFolderSubCategory, iCriteriaID, iCorrSource, bIsPersonalFolder);
                            }
                            else
                            {
                                LoadGridColumns(iFolderCategory, iFolderSubCategory, iCriteriaID, iCorrSource, bIsPersonalFolder);
                                HandleCustomProperty(iFolderCategory, bIsPersonalFolder, iGenoKey);
                            }
                        }
                        else
                        {
                            // Same selection: the columns stay, and the cache fields are rewritten
                            // with the values they already hold.
                            bIsLastSetLeafLeval = true;
                            this.iLastSelObject = iFolderObject;
                            this.iLastSelObjType = iFolderCategory;
                            this.iLastSelObjSubtype = iFolderSubCategory;
                            this.iLastCriteriaID = iCriteriaID;
                            this.iLastCorrSource = iCorrSource;
                        }

                        if (iFolderCategory == (int)Shared.Enumerators.Objects.Correspondence)
                        {
                            try
                            {
                                // When the form's icon count differs from oTools.objAListIcon, the
                                // four image lists are recreated and refilled, and the icon combo
                                // is cleared, so that the icon indices match again; any error here
                                // is ignored.
                                if (objAListIcon.Count != oTools.objAListIcon.Count)
                                {

                                    if (objAListIcon.Count != oTools.objAListIcon.Count)
                                    {
                                        this.imgIcons32 = new ImageList();
                                        this.imgPFIcons32 = new ImageList();

                                        this.imgIcons16 = new ImageList();
                                        this.imgPFIcons16 = new ImageList();
                                    }
                                    FillImageList();
                                    this.ricboIcon.Items.Clear();

                                    // Removes every image after the first nine from imgResend; i--
                                    // undoes the increment because RemoveAt shifts later images
                                    // down, so index 9 is removed repeatedly until nine remain.
                                    for (int i = 9; i < this.imgResend.Images.Count; i++)
                                    {
                                        this.imgResend.Images.RemoveAt(i); i--;
                                    }

                                    LoadRecentIcons();
                                }
                            }
                            catch { }
                        }

                        // LoadAndCacheView is skipped only when iRefresh is 1 and columns are
                        // already visible, so a refresh keeps the current view layout.
                        if (iRefresh != 1 || this.gvObjects.VisibleColumns.Count == 0)
                        {
                            LoadAndCacheView(iViewID, iFolderCategory, iFolderSubCategory, iGenoKey, iCorrSource, bIsPersonalFolder);
                        }
                        tsmiCustomView.Visible = true;
                        sOtherColList = string.Empty;
                        // sOtherColList starts empty and is filled with comma-separated column
                        // names from the grid, then CheckMandatoryColsAvailability may change it
                        // before the fetch.
                        GetVisibleColumns(ref sOtherColList, iFolderCategory, iFolderSubCategory, iFolderObject);
                        CheckMandatoryColsAvailability(iFolderCategory, iFolderSubCategory,iCriteriaID, ref sOtherColList);

                        // Personal folders without criteria, other than gateway ones, need
                        // ADDED_BY_USER in the query; it is appended only when not already
                        // present.
                        if (iCriteriaID <= 0 & bIsPersonalFolder && sOtherColList.Length > 0
                            && !sOtherColList.Contains("ADDED_BY_USER")
                            && !(iFolderSubCategory == (int)Shared.Enumerators.SubCorrAttributes.Gateway))
                        {
                            sOtherColList += ",ADDED_BY_USER";
                        }

                        // The row count is reset before the fetch, which takes it by reference.
                        iRowCount = -1;
                        // Both fetch calls below take the object type from this field.
                        this.oObjectType = (Shared.NucleusEnumerators.Nucleus_Objects)iFolderCategory;
                        break;
                    }
                    default :
                    {
                        // Unlike most exits, this one leaves iLastCorrSource as it was.
                        this.iLastSelObject = -1;
                        this.iLastSelObjType = -1;
                        this.iLastSelObjSubtype = -1;
                        this.iLastCriteriaID = -1;
                        return;
                    }
                }

                // IMAGE_INDEX is dropped from the requested columns because it is computed locally
                // after binding; "A,IMAGE_INDEX,B" becomes "A,B".
                if (sOtherColList.Length > 0 && sOtherColList.Contains("IMAGE_INDEX,"))
                    sOtherColList = sOtherColList.Replace("IMAGE_INDEX,","");
                else if (sOtherColList.Length > 0 && sOtherColList.Contains(",IMAGE_INDEX"))
                    sOtherColList = sOtherColList.Replace(",IMAGE_INDEX", "");

                // The TO column is bracketed so SQL does not read it as the keyword TO. The first
                // matching case applies: ",TO," anywhere, "TO,B" becomes "[TO],B", "A,TO" becomes
                // "A,[TO]", and a lone "TO" becomes "[TO]".
                if (sOtherColList.Length > 0 && sOtherColList.Contains(",TO,"))
                    sOtherColList = sOtherColList.Replace(",TO,", ",[TO],");
                else if (sOtherColList.Length > 0 && sOtherColList.StartsWith("TO,", StringComparison.Ordinal))
                    sOtherColList = "[TO]," + sOtherColList.Substring(3);
                else if (sOtherColList.Length > 0 && sOtherColList.EndsWith(",TO", StringComparison.Ordinal))
                    sOtherColList = sOtherColList.Substring(0, sOtherColList.Length - 3) + ",[TO]";
                else if (sOtherColList.Length > 0 && sOtherColList.Equals("TO"))
                    sOtherColList = sOtherColList.Replace("TO", "[TO]");

                // Folders backed by saved search criteria hide these tsmsb menu items.
                if (iCriteriaID > 0)
                {
                    tsmsbSingleDoc.Visible = false;
                    tsmsbSingleDoc.Visible = false;
                    tsmsbProject.Visible = false;
                    tsmsbEnquiry.Visible = false;
                    tsmsbStandardBOM.Visible = false;
                    tsmsbMaterialBOM.Visible = false;
                }

                if (bIsPersonalFolder == false)
                {
                    // A regular folder that has child folders stops here, after its columns are
                    // prepared but before any rows are fetched, and keeps the cache just set.
                    if (oDsFolderList.Tables[0].Select("PARENT_GENO_KEY=" + iGenoKey).Length > 0)
                        return;
                    // On failure, RemoveInvalidCols trims sOtherColList and the fetch is tried
                    // once more; the second result is what counts.
                    iRet = oFramework.GetExplorerObjectDetailsNucleus(iGenoKey, this.oObjectType, "",
                        ref sOtherColList, 7, ref iRowCount, sSortOrder, ref oDsObjectItems, ref sErr);
                    if (iRet != 1)
                    {
                        RemoveInvalidCols(iFolderCategory, iFolderSubCategory, iCorrSource
                        ,iGenoKey, iCriteriaID, bIsPersonalFolder, ref sOtherColList);

                        iRet = oFramework.GetExplorerObjectDetailsNucleus(iGenoKey, this.oObjectType, "",
                        ref sOtherColList, 7, ref iRowCount, sSortOrder, ref oDsObjectItems, ref sErr);
                    }
                }
                else if (bIsPersonalFolder == true)
                {
                    // Personal folders use the personal-folder fetch with the same column list and
                    // the same one-retry pattern.
                    iRet = oFramework.GetObjectPersonalFolderDetails(iGenoKey, this.oObjectType, "",
                        ref sOtherColList, 7, ref iRowCount, sSortOrder, ref oDsObjectItems, ref sErr, -1, true);
                    if (iRet != 1)
                    {
                        RemoveInvalidCols(iFolderCategory, iFolderSubCategory, iCorrSource
                        ,iGenoKey, iCriteriaID, bIsPersonalFolder, ref sOtherColList);

                        iRet = oFramework.GetObjectPersonalFolderDetails(iGenoKey, this.oObjectType, "",
                        ref sOtherColList, 7, ref iRowCount, sSortOrder, ref oDsObjectItems, ref sErr, -1, true);
                    }
                }

                // A failed retry empties the grid and shows sErr, then resets the cache, except
                // iLastCorrSource.
                if (iRet != 1)
                {
                    gvObjects.Columns.Clear();
                    gvObjects.ActiveFilterString = null;
                    gcObjets.DataSource = null;
                    MessageBox.Show("Failed to retrieve data." + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    this.iLastSelObject = -1;
                    this.iLastSelObjType = -1;
                    this.iLastSelObjSubtype = -1;
                    this.iLastCriteriaID = -1;
                    return;
                }

                // A successful call that returns no table leaves the grid as it was and resets the
                // cache.
                if (oDsObjectItems == null || oDsObjectItems.Tables.Count == 0)
                {
                    this.iLastSelObject = -1;
                    this.iLastSelObjType = -1;
                    this.iLastSelObjSubtype = -1;
                    this.iLastCriteriaID = -1;
                    this.iLastCorrSource = -1;
                    return;
                }
                // Binding to DefaultView lets grid sorting and filtering act on a view of the
                // table.
                this.gcObjets.DataSource = oDsObjectItems.Tables[0].DefaultView;
                // Runs after binding because it finds grid columns by the table's column names.
                SetRepositoryForCommaSeperatedAndNumericDecimals(iFolderCategory);


                // Any IMAGE_INDEX returned is dropped and, except for correspondence, replaced
                // with an expression column OBJECT + 1, so OBJECT 4 gives icon index 5;
                // correspondence rows get no IMAGE_INDEX column.
                if (oDsObjectItems.Tables[0].Columns.Contains("IMAGE_INDEX"))
                    oDsObjectItems.Tables[0].Columns.Remove("IMAGE_INDEX");

                if (iFolderCategory != (int)Shared.Enumerators.Objects.Correspondence)
                {
                    oDsObjectItems.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int), "OBJECT + 1");
                }
                // Personal folders without criteria, other than gateway ones, get an empty int
                // ADDED_BY_USER column when the query did not return one.
                if (bIsPersonalFolder && iCriteriaID == 0)
                {
                    if (!(iFolderSubCategory == (int)Shared.Enumerators.SubCorrAttributes.Gateway))
                    {
                        if (!oDsObjectItems.Tables[0].Columns.Contains("ADDED_BY_USER"))
                            oDsObjectItems.Tables[0].Columns.Add("ADDED_BY_USER", typeof(int));
                    }
                }

                // Captions are set after the computed columns exist, so they can be captioned as
                // well.
                SetColumnCaption(iFolderCategory, iFolderSubCategory, iCorrSource
                    , iGenoKey, iCriteriaID, bIsPersonalFolder);
                ShowAddress();
                // Hidden here because content has now been loaded.
                lblShowContent.Visible = false;
            }
            catch (Exception ex)
            {
                // The full exception text is shown, then logged; a logging failure is ignored so
                // that the cache reset still runs. The grid is left as it was.
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillLeafLevelObjects", this.Name, "Framework");
                }
                catch
                { }
                iLastSelObject = -1;
                iLastSelObjType = -1;
                iLastSelObjSubtype = -1;
                iLastCriteriaID = -1;
                iLastCorrSource = -1;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
