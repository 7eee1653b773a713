using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Shared
{
    /// <summary>Version checks of the program's components, files from the server's vault, recent items.</summary>
    public partial class Tools
    {
        #region Versions and files
        /// <summary>The server's list of components (VERSION_INDEX: VI_ID, VI_COMPONENT, VI_VERSION, FILE_VERSION, FILE_TYPE, VI_TARGET_PATH, VI_VAULT_PATH, VI_IS_ESSENTIAL, IS_COMPONENT).</summary>
        public int GetVersionIndex(ref DataSet roDs, ref string rsErr)
        {
            return GetData(Native, "*,SELECT * FROM VERSION_INDEX", ref roDs, ref rsErr) == 1 ? 1 : -1;
        }

        /// <summary>Where a component (row of VERSION_INDEX or Version.xml) lives on this machine.</summary>
        string LocalComponentPath(DataRow oDr)
        {
            string sTarget = oDr.Table.Columns.Contains("VI_TARGET_PATH") ? oDr["VI_TARGET_PATH"].ToString().Trim() : string.Empty;
            string sName = oDr["VI_COMPONENT"].ToString().Trim();
            if (sTarget.Length > 2 && sTarget[1] == ':') return Path.Combine(sTarget, sName);
            return Path.Combine(sTarget.Length > 0 ? Path.Combine(ApplicationPath, sTarget) : ApplicationPath, sName);
        }

        static string FileVersionOf(string sPath)
        {
            if (!File.Exists(sPath)) return string.Empty;
            try
            {
                return FileVersionInfo.GetVersionInfo(sPath).FileVersion ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills FILE_VERSION of each row of the table with the version of the component's file on
        /// this machine ("" when it is missing). False when the table or its columns are missing.
        /// </summary>
        public bool CreateLocalVersionOfFile(ref DataSet roDs, string sTableName)
        {
            try
            {
                DataTable oDt = roDs.Tables.Contains(sTableName) ? roDs.Tables[sTableName] : roDs.Tables[0];
                if (!oDt.Columns.Contains("VI_COMPONENT")) return false;
                if (!oDt.Columns.Contains("FILE_VERSION")) oDt.Columns.Add("FILE_VERSION", typeof(string));
                DataColumn oDc = oDt.Columns["FILE_VERSION"];
                if (oDc.Expression != null && oDc.Expression.Length > 0) oDc.Expression = string.Empty;
                foreach (DataRow oDr in oDt.Rows)
                    oDr["FILE_VERSION"] = FileVersionOf(LocalComponentPath(oDr));
                oDt.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "CreateLocalVersionOfFile", "Tools", "Shared");
                return false;
            }
        }

        /// <summary>
        /// Compares a component on this machine with the server's row: 1 when it is up to date (its
        /// file version equals the server's FILE_VERSION, or, when the server gives none, the client
        /// row's VI_VERSION is not older), 0 when it needs updating, -2 with rsErr when it cannot be checked.
        /// </summary>
        public int CheckVersion(string sPath, DataRow drClient, DataRow drServer, ref string rsErr)
        {
            try
            {
                string sServerVersion = drServer.Table.Columns.Contains("FILE_VERSION") ? drServer["FILE_VERSION"].ToString().Trim() : string.Empty;
                if (sServerVersion.Length > 0)
                    return FileVersionOf(sPath) == sServerVersion ? 1 : 0;
                return ConvertToInt(drClient["VI_VERSION"].ToString()) >= ConvertToInt(drServer["VI_VERSION"].ToString()) ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -2;
            }
        }

        /// <summary>1 when the file just fetched has the version the server lists for it; else -1 with rsErr.</summary>
        public int CheckVersionWithServer(string sPath, DataRow drServer, ref string rsErr)
        {
            if (!File.Exists(sPath))
            {
                rsErr = sPath + " was not found.";
                return -1;
            }
            string sServerVersion = drServer.Table.Columns.Contains("FILE_VERSION") ? drServer["FILE_VERSION"].ToString().Trim() : string.Empty;
            if (sServerVersion.Length == 0 || FileVersionOf(sPath) == sServerVersion) return 1;
            rsErr = sPath + ": version " + FileVersionOf(sPath) + " found, " + sServerVersion + " expected.";
            return -1;
        }

        /// <summary>
        /// Copies a file from the vault of the server at oServerURL (ServerURL when Type.Missing or
        /// empty) to sLocalPath. sVaultPath may be absolute under the vault folder or relative to it.
        /// Returns 1, or -1 with rsErr.
        /// </summary>
        public int GetFile(string sVaultPath, string sLocalPath, object oServerURL, ref string rsErr)
        {
            try
            {
                string sUrl = oServerURL as string;
                ServerCore.AppServer oSrv = string.IsNullOrEmpty(sUrl) || sUrl == ServerURL ? Server : ServerCore.AppServer.Connect(sUrl);
                string sName = sVaultPath.Replace('\\', '/');
                string sVault = oSrv.VaultFolder.Replace('\\', '/').TrimEnd('/') + "/";
                if (sName.StartsWith(sVault, StringComparison.OrdinalIgnoreCase)) sName = sName.Substring(sVault.Length);
                string sDir = Path.GetDirectoryName(sLocalPath);
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                if (!oSrv.GetFile(sName.TrimStart('/'), sLocalPath))
                {
                    rsErr = sVaultPath + " is not in the vault.";
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
        #endregion

        #region Recent items
        string RecentFile
        {
            get { return Path.Combine(ApplicationPath, "RecentOpend.xml"); }
        }

        const int MAX_RECENT_ITEMS = 20;

        static DataTable NewRecentTable()
        {
            DataTable oDt = new DataTable("RECENT_ITEMS");
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Columns.Add("OBJECT_TYPE", typeof(int));
            oDt.Columns.Add("OBJECT_NAME", typeof(string));
            oDt.Columns.Add("ICON_TYPE", typeof(string));
            oDt.Columns.Add("LOGIN_NAME", typeof(string));
            oDt.Columns.Add("LAST_USED_DATE", typeof(DateTime));
            oDt.Columns.Add("GROUP_TYPE", typeof(int)); // the explorer's recent-list groups: 0 pinned, 1 recent
            return oDt;
        }

        DataTable ReadRecent()
        {
            DataTable oDt = NewRecentTable();
            if (File.Exists(RecentFile)) oDt.ReadXml(RecentFile);
            return oDt;
        }

        /// <summary>
        /// The user's recently opened objects, newest first: OBJECT_ID, OBJECT_TYPE (1 document,
        /// 2 WBS, 3 transmittal, 4 project, 5 change request, 6 change notice), OBJECT_NAME,
        /// ICON_TYPE, LOGIN_NAME, LAST_USED_DATE. Kept in RecentOpend.xml.
        /// </summary>
        public int LoadRecentItems(ref DataSet roDs, string sLoginName, ref string rsErr)
        {
            try
            {
                DataTable oDt = ReadRecent();
                DataTable oDtUser = oDt.Clone();
                foreach (DataRow oDr in oDt.Select("LOGIN_NAME = '" + CompileSQL(sLoginName) + "'", "LAST_USED_DATE DESC")) oDtUser.ImportRow(oDr);
                roDs = new DataSet();
                roDs.Tables.Add(oDtUser);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Records that the user opened an object (moves it to the top of the recent items) in the
        /// group iGroupType: 0 pinned (the explorer's tsmPin_Click), 1 recent.
        /// </summary>
        public int saveRecentItems(int iObjectID, int iObjectType, int iGroupType, string sObjectName, string sIconType, string sLoginName, ref string rsErr)
        {
            try
            {
                lock (typeof(Tools))
                {
                    DataTable oDt = ReadRecent();
                    foreach (DataRow oDr in oDt.Select("LOGIN_NAME = '" + CompileSQL(sLoginName) + "' AND OBJECT_ID = " + iObjectID + " AND OBJECT_TYPE = " + iObjectType)) oDr.Delete();
                    oDt.Rows.Add(iObjectID, iObjectType, sObjectName, sIconType, sLoginName, DateTime.Now, iGroupType);
                    DataRow[] aUser = oDt.Select("LOGIN_NAME = '" + CompileSQL(sLoginName) + "'", "LAST_USED_DATE DESC");
                    foreach (DataRow oDr in aUser.Skip(MAX_RECENT_ITEMS)) oDr.Delete();
                    oDt.AcceptChanges();
                    if (File.Exists(RecentFile)) File.SetAttributes(RecentFile, FileAttributes.Normal);
                    oDt.WriteXml(RecentFile, XmlWriteMode.WriteSchema);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
        #endregion
    }
}
