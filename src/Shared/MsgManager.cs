using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace WMsg
{
    /// <summary>
    /// The program's message texts by id ("M_825"): read from MessageMap.xml beside the program, the
    /// cache that the main window builds from LOC_MESSAGE_MASTER (MESSAGE_ID, MESSAGE); an id missing
    /// there is read from LOC_MESSAGE_MASTER on the server last connected to (before any, the one
    /// WrenchConfig.xml's SERVER_URL names). An unknown id is returned as it is.
    /// </summary>
    public static class MsgManager
    {
        #region Fields

        static readonly Dictionary<string, string> oMessages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static DateTime dtLoaded = DateTime.MinValue;
        /// <summary>The server the last Tools connected to (set by Shared.Tools).</summary>
        internal static ServerCore.AppServer oServer;

        static string MapFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MessageMap.xml"); }
        }

        #endregion

        #region Messages

        public static string GetMessage(string sMessageID)
        {
            if (string.IsNullOrEmpty(sMessageID)) return string.Empty;
            string sText;
            lock (oMessages)
            {
                Load();
                if (oMessages.TryGetValue(sMessageID.Trim(), out sText)) return sText;
                try
                {
                    if (oServer == null)
                    {
                        string sUrl = string.Empty, sErr = string.Empty;
                        Shared.Manager.ReadData("SERVER", "SERVER_URL", ref sUrl, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WrenchConfig.xml"), ref sErr);
                        Shared.Cryptography.Decrypt_String(sUrl, ref sUrl, ref sErr);
                        oServer = new Shared.Tools { ServerURL = sUrl }.Server;
                    }
                    object oMessage = oServer.Scalar("SELECT MESSAGE FROM LOC_MESSAGE_MASTER WHERE MESSAGE_ID = @p0", sMessageID.Trim());
                    if (oMessage != null && oMessage != DBNull.Value)
                    {
                        oMessages[sMessageID.Trim()] = oMessage.ToString();
                        return oMessage.ToString();
                    }
                }
                catch { }
            }
            return sMessageID;
        }

        static void Load()
        {
            try
            {
                if (!File.Exists(MapFile) || File.GetLastWriteTimeUtc(MapFile) == dtLoaded) return;
                DataSet oDs = new DataSet();
                oDs.ReadXml(MapFile);
                dtLoaded = File.GetLastWriteTimeUtc(MapFile);
                oMessages.Clear();
                if (oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains("MESSAGE_ID") || !oDs.Tables[0].Columns.Contains("MESSAGE")) return;
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                    oMessages[oDr["MESSAGE_ID"].ToString().Trim()] = oDr["MESSAGE"].ToString();
            }
            catch { }
        }

        #endregion
    }
}
