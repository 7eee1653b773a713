/*
 * Chooses, restores and discards saved layouts for the explorer's object grid (gvObjects), and
 * supplies tooltip text for each object type. Each object type maps to a fixed XML file name under
 * the user's LocalUserAppDataPath\Cache folder. A level of -999 selects the type-specific file,
 * and any other level uses the shared General file. SetDefaultView first asks GetUserExplorerView
 * for a user view; a "Normal" answer or a missing file routes to SetNormalView, which restores the
 * normal layout and then deletes the matching default file through DeleteDeafultView. The view
 * methods store the path they used in sFileToReplace and swallow every exception.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using Shared;
using Message;
using System.IO;





namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        /// <summary>
        /// Casts the integer to Enumerators.Objects and writes the matching message into the ref
        /// string. Every path assigns it, so callers need not initialise it. Types without a case,
        /// such as BOMProductTree and ECN, and any integer outside the enum get an empty string.
        /// </summary>
        private void GetToolTipMessages(int iObject, ref String sToolTipMsg)
        {
            switch ((Enumerators.Objects)iObject)
            {
                case Enumerators.Objects.Project:
                    sToolTipMsg = "You can manage your purchase orders, internal orders and  R&D activities by creating a project.";
                    break;
                case Enumerators.Objects.Document:
                    sToolTipMsg = "You can manage all your designs, drawings and process documents in this module.";
                    break;
                case Enumerators.Objects.Activity:
                    sToolTipMsg = "You can manage your project task list, assign resources to each task, schedule activities and monitor it  in this module.";
                    break;
                case Enumerators.Objects.CR:
                    sToolTipMsg = "Create your change request for a change required for a released object.";
                    break;
                case Enumerators.Objects.CN:
                    sToolTipMsg = "Create your additional amendments /minor change notes here.";
                    break;
                case Enumerators.Objects.Part:
                    sToolTipMsg = "Manage your manufactured or procured assemblies , sub assemblies and component details here.";
                    break;
                case Enumerators.Objects.BOMEditor:
                    sToolTipMsg = "Manage your product list with specifications here.";
                    break;
                case Enumerators.Objects.RECORD:
                    sToolTipMsg = "You can monitor, track and report progress of Completion Records in this module.";
                    break;
                case Enumerators.Objects.FactoryOrder:
                    sToolTipMsg = "You can manage your Factory Orders here.";
                    break;
                case Enumerators.Objects.PersonalFolder:
                    sToolTipMsg = "You can manage your Smart Folder here.";
                    break;
                default:
                    sToolTipMsg = "";
                    break;
            }
        }

        private void SaveNormalView(int iObjectType, int iLevel)
        {

        }

        /// <summary>
        /// Restores the "Normal" layout for the object type into gvObjects. It then removes that
        /// type's default layout file, so a later SetDefaultView without a user view finds no
        /// default file and falls back here again.
        /// </summary>
        private void SetNormalView(int iObjectType, int iLevel)
        {
            string sViewFullPath = string.Empty;
            string sViewFilePath = string.Empty;
            try
            {
                // -999 marks a type-specific view, and every other level shares the General layout
                // file.
                if (iLevel == -999)
                {
                    switch (iObjectType)
                    {
                        case (int)Enumerators.Objects.Project:
                            sViewFilePath = "ViewNormalExplorerGridProject.XML";
                            break;
                        case (int)Enumerators.Objects.Activity:
                            sViewFilePath = "ViewNormalExplorerGridWBS.XML";
                            break;
                        case (int)Enumerators.Objects.CR:
                            sViewFilePath = "ViewNormalExplorerGridCR.XML";
                            break;
                        case (int)Enumerators.Objects.CN:
                            sViewFilePath = "ViewNormalExplorerGridCN.XML";
                            break;
                        case (int)Enumerators.Objects.Document:
                            sViewFilePath = "ViewNormalExplorerGridDocument.XML";
                            break;
                        case (int)Enumerators.Objects.Part:
                            sViewFilePath = "ViewNormalExplorerGridPart.XML";
                            break;
                        case (int)Enumerators.Objects.BOMEditor:
                            sViewFilePath = "ViewNormalExplorerGridBOM.XML";
                            break;
                        case (int)Enumerators.Objects.FactoryOrder:
                            sViewFilePath = "ViewNormalExplorerGridFO.XML";
                            break;
                        case (int)Enumerators.Objects.PersonalFolder:
                            sViewFilePath = "ViewNormalExplorerGridPersonalFolder.XML";
                            break;
                        // These types, PersonalFolder for the default files, and any unlisted
                        // value leave the file name empty.
                        case (int)Enumerators.Objects.BOMProductTree:
                        case (int)Enumerators.Objects.ECN:
                            break;
                    }
                }
                else
                {
                    sViewFilePath = "ViewNormalExplorerGridGeneral.XML";
                }

                // With an empty file name the path ends in "\Cache\", which names a folder.
                // File.Exists returns false for a folder, so no layout is restored and the grid
                // keeps its current state.
                sViewFullPath = oTools.LocalUserAppDataPath + "\\Cache\\" + sViewFilePath;

                if (File.Exists(sViewFullPath))
                {
                    gvObjects.RestoreLayoutFromXml(sViewFullPath);
                }

                // Runs after the restore and for every type, deleting only default-layout files,
                // never the normal ones.
                DeleteDeafultView(iObjectType, iLevel);

                // The auto-filter row is turned on whichever value iViewStyle holds.
                if (iViewStyle == 7)
                {
                    gvObjects.OptionsView.ShowAutoFilterRow = true;
                }
                else { gvObjects.OptionsView.ShowAutoFilterRow = true; }
                // Records the file this view came from, even when it did not exist and nothing was
                // restored.
                sFileToReplace = sViewFullPath;


            }
            catch (System.Exception)
            {
            }
        }

        private void SaveDeafultView(int iObjectType, int iLevel)
        {

        }

        /// <summary>
        /// Applies the layout a grid should open with. A user view from GetUserExplorerView is
        /// tried first, then the cached default file for the type, then the normal view.
        /// iDefaultViewId is filled only by GetUserExplorerView, so on the General path and the
        /// isParent return it keeps the caller's value.
        /// </summary>
        private void SetDefaultView(int iObjectType, int iLevel, ref int iDefaultViewId)
        {
            string sViewFullPath = string.Empty;
            string sViewFilePath = string.Empty;
            WBizLogics.CEnum.ReturnCodes eRetVal;
            try
            {
                // Cleared first so that a stale path from an earlier call cannot win the check
                // below. On every non -999 level it stays empty, so the General default file is
                // used.
                sUserViewFilePath = string.Empty;
                if (iLevel == -999)
                {
                    // In parent mode it returns before touching the grid or sFileToReplace,
                    // leaving the current layout in place.
                    if (isParent)
                    {
                        return;
                    }

                    eRetVal = GetUserExplorerView((Enumerators.Objects)iObjectType, ref sUserViewFilePath, ref iDefaultViewId, ref sErr);
                    // "Normal" is a marker rather than a path. It hands the whole job to
                    // SetNormalView, which also deletes the default file for this type.
                    if (eRetVal == WBizLogics.CEnum.ReturnCodes.SUCCESS && sUserViewFilePath == "Normal")
                    {
                        SetNormalView(iObjectType, iLevel);
                        return;
                    }

                    // The default file name is only picked when the lookup fails or returns no
                    // path. A successful non-empty result leaves sViewFilePath empty and is used
                    // as a full path below.
                    if (eRetVal != WBizLogics.CEnum.ReturnCodes.SUCCESS || sUserViewFilePath == string.Empty)
                    {
                        switch (iObjectType)
                        {
                            case (int)Enumerators.Objects.Project:
                                sViewFilePath = "ViewDefaultExplorerGridProject.XML";
                                break;
                            case (int)Enumerators.Objects.Activity:
                                sViewFilePath = "ViewDefaultExplorerGridWBS.XML";
                                break;
                            case (int)Enumerators.Objects.CR:
                                sViewFilePath = "ViewDefaultExplorerGridCR.XML";
                                break;
                            case (int)Enumerators.Objects.CN:
                                sViewFilePath = "ViewDefaultExplorerGridCN.XML";
                                break;
                            case (int)Enumerators.Objects.Document:
                                sViewFilePath = "ViewDefaultExplorerGridDocument.XML";
                                break;
                            case (int)Enumerators.Objects.Part:
                                sViewFilePath = "ViewDefaultExplorerGridPart.XML";
                                break;
                            case (int)Enumerators.Objects.FactoryOrder:
                                sViewFilePath = "ViewDefaultExplorerGridFO.XML";
                                break;
                            case (int)Enumerators.Objects.BOMEditor:
                                sViewFilePath = "ViewDefaultExplorerGridBOM.XML";
                                break;
                            // No default exists for these types, PersonalFolder or unlisted
                            // values. The path then names the Cache folder itself, File.Exists is
                            // false, and SetNormalView is used.
                            case (int)Enumerators.Objects.BOMProductTree:
                            case (int)Enumerators.Objects.ECN:
                                break;
                        }
                    }
                }
                else
                {
                    sViewFilePath = "ViewDefaultExplorerGridGeneral.XML";
                }

                // A non-empty user path is used as given, even if the lookup reported failure, and
                // it is not combined with the Cache folder.
                if (sUserViewFilePath != string.Empty)
                {
                    sViewFullPath = sUserViewFilePath;
                }
                else
                {
                    sViewFullPath = oTools.LocalUserAppDataPath + "\\Cache\\" + sViewFilePath;
                }

                // Example: a Project with no user view looks for
                // Cache\ViewDefaultExplorerGridProject.XML. If that file is gone, for instance
                // after an earlier SetNormalView deleted it, the normal Project layout is restored
                // instead.
                if (File.Exists(sViewFullPath))
                {
                    gvObjects.RestoreLayoutFromXml(sViewFullPath);
                }
                else SetNormalView(iObjectType, iLevel);
                // This runs after any SetNormalView fallback, so sFileToReplace ends up holding
                // this method's path, not the one SetNormalView stored.
                sFileToReplace = sViewFullPath;

            }
            catch (System.Exception)
            {

            }

        }

        /// <summary>
        /// Deletes the cached default layout file that SetDefaultView would read for the same type
        /// and level. It uses the same name table, without a PersonalFolder entry.
        /// </summary>
        private void DeleteDeafultView(int iObjectType, int iLevel)
        {
            string sViewFullPath = string.Empty;
            string sViewDefFilePath = string.Empty;
            try
            {
                if (iLevel == -999)
                {
                    switch (iObjectType)
                    {
                        case (int)Enumerators.Objects.Project:
                            sViewDefFilePath = "ViewDefaultExplorerGridProject.XML";
                            break;
                        case (int)Enumerators.Objects.Activity:
                            sViewDefFilePath = "ViewDefaultExplorerGridWBS.XML";
                            break;
                        case (int)Enumerators.Objects.CR:
                            sViewDefFilePath = "ViewDefaultExplorerGridCR.XML";
                            break;
                        case (int)Enumerators.Objects.CN:
                            sViewDefFilePath = "ViewDefaultExplorerGridCN.XML";
                            break;
                        case (int)Enumerators.Objects.Document:
                            sViewDefFilePath = "ViewDefaultExplorerGridDocument.XML";
                            break;
                        case (int)Enumerators.Objects.Part:
                            sViewDefFilePath = "ViewDefaultExplorerGridPart.XML";
                            break;
                        case (int)Enumerators.Objects.BOMEditor:
                            sViewDefFilePath = "ViewDefaultExplorerGridBOM.XML";
                            break;
                        case (int)Enumerators.Objects.FactoryOrder:
                            sViewDefFilePath = "ViewDefaultExplorerGridFO.XML";
                            break;
                        // For these types and unlisted values the path names the Cache folder.
                        // File.Exists is false for a folder, so nothing is deleted.
                        case (int)Enumerators.Objects.BOMProductTree:
                        case (int)Enumerators.Objects.ECN:
                            break;
                    }
                }
                else
                {
                    sViewDefFilePath = "ViewDefaultExplorerGridGeneral.XML";
                }

                sViewFullPath = oTools.LocalUserAppDataPath + "\\Cache\\" + sViewDefFilePath;
                // The existence check avoids deleting a file that is not there. Any other IO
                // failure, such as a locked file, is caught and ignored, and the file then stays.
                if (File.Exists(sViewFullPath))
                    File.Delete(sViewFullPath);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
