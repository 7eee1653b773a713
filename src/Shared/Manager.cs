/*
 * Provides the program's shared helpers: XML settings files read and written one key at a time,
 * AES encoding of settings values, URL checking, a per-server cache of whole lookup tables, and
 * form localisation from Localization.XML. ReadData and WriteData use one lock, so within a
 * process a load never overlaps a save, and both return 1, 0 or -1 with the message in sErr.
 * Encrypt_String produces exactly what Decrypt_String expects: a random 16-byte IV followed by the
 * cipher blocks, as Base64. CacheManager and CWEIManager each hold the Tools instance passed to
 * them and reach the database and the application folder through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Shared
{
    #region Manager class
    /// <summary>
    /// Settings files (WrenchConfig.xml, ...): &lt;ROOT&gt;&lt;SECTION&gt;&lt;KEY&gt;value&lt;/KEY&gt;&lt;/SECTION&gt;&lt;/ROOT&gt;.
    /// Return values: 1 success, 0 not found, -1 failure (sErr set).
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// Shared by ReadData and WriteData, so reads and writes in this process run one at a time,
        /// even when they touch different files.
        /// </summary>
        static readonly object oLock = new object();

        /// <summary>Reads SECTION/KEY of the file into sValue.</summary>
        public static int ReadData(string sSection, string sKey, ref string sValue, string sPath, ref string sErr)
        {
            try
            {
                lock (oLock)
                {
                    // A missing file gives -1 rather than 0, so a caller can tell a wrong path
                    // from a setting that is simply not set.
                    if (!File.Exists(sPath))
                    {
                        sErr = sPath + " was not found.";
                        return -1;
                    }
                    XmlDocument oDoc = new XmlDocument();
                    oDoc.Load(sPath);
                    // The XPath is SECTION/KEY relative to the root, so the root's name is never
                    // checked; ReadData("Server","URL",...) matches <AnyRoot><Server><URL>. If
                    // several nodes match, the first in document order wins.
                    XmlNode oNode = oDoc.DocumentElement == null ? null : oDoc.DocumentElement.SelectSingleNode(sSection + "/" + sKey);
                    if (oNode == null)
                    {
                        sErr = sSection + "/" + sKey + " is not set in " + sPath;
                        return 0;
                    }
                    // InnerText joins the text of the key and any child elements; an empty element
                    // gives an empty string with result 1.
                    sValue = oNode.InnerText;
                    return 1;
                }
            }
            catch (Exception ex)
            {
                // Load and XPath errors end here, and sValue keeps whatever the caller passed in.
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Writes sValue to SECTION/KEY of the file, creating the file, section or key as needed.</summary>
        public static int WriteData(string sSection, string sKey, string sValue, string sPath, ref string sErr)
        {
            try
            {
                lock (oLock)
                {
                    XmlDocument oDoc = new XmlDocument();
                    // A missing file starts as an empty document, so the first write creates it.
                    if (File.Exists(sPath)) oDoc.Load(sPath);
                    // The root is named after the file name without its extension, with every
                    // character outside A-Z, a-z, 0-9 and underscore turned into an underscore;
                    // "My-Config.xml" gives <My_Config>. A name beginning with a digit is still
                    // not a valid element name, so CreateElement throws and the call returns -1.
                    if (oDoc.DocumentElement == null)
                        oDoc.AppendChild(oDoc.CreateElement(Regex.Replace(Path.GetFileNameWithoutExtension(sPath), @"[^A-Za-z0-9_]", "_")));
                    // An existing section and key are reused, so repeated writes update in place,
                    // and missing ones are appended at the end. The names go both into XPath and
                    // into CreateElement, so each must be one valid element name.
                    XmlNode oSection = oDoc.DocumentElement.SelectSingleNode(sSection) ?? oDoc.DocumentElement.AppendChild(oDoc.CreateElement(sSection));
                    XmlNode oKey = oSection.SelectSingleNode(sKey) ?? oSection.AppendChild(oDoc.CreateElement(sKey));
                    // null is stored as an empty element, which ReadData then returns as an empty
                    // string with result 1.
                    oKey.InnerText = sValue ?? string.Empty;
                    // Setting Normal clears attributes such as read-only, so Save can overwrite
                    // the file.
                    if (File.Exists(sPath)) File.SetAttributes(sPath, FileAttributes.Normal);
                    // The whole document is rewritten on every call.
                    oDoc.Save(sPath);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
    }
    #endregion

    #region Cryptography class
    /// <summary>
    /// Encodes the settings values written to the settings files (server URLs, proxy credentials):
    /// AES with the program's fixed key, Base64 text. A value that is not in that form (a plain
    /// value typed into the file) decrypts to itself.
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// A SHA-256 digest is 32 bytes, so this is a 256-bit AES key. It is the same in every run,
        /// so a value saved by one run can be decrypted by another.
        /// </summary>
        static readonly byte[] aKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("WrenchENT.Shared.Settings"));

        public static int Encrypt_String(string sPlain, ref string sEncrypted, ref string sErr)
        {
            try
            {
                using (Aes oAes = Aes.Create())
                {
                    oAes.Key = aKey;
                    // A fresh IV on each call means the same text encrypts to a different string
                    // each time, and every one decrypts to the same value.
                    oAes.GenerateIV();
                    byte[] aPlain = Encoding.UTF8.GetBytes(sPlain ?? string.Empty);
                    // Aes.Create defaults to CBC with PKCS7 padding, so the cipher length is the
                    // next multiple of 16 above the plain length: 5 bytes give 16, and 16 bytes
                    // give 32.
                    byte[] aCipher = oAes.CreateEncryptor().TransformFinalBlock(aPlain, 0, aPlain.Length);
                    // Layout is the IV, then the cipher. For 5 plain bytes that is 16+16 = 32
                    // bytes, which is 44 Base64 characters.
                    sEncrypted = Convert.ToBase64String(oAes.IV.Concat(aCipher).ToArray());
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        public static int Decrypt_String(string sEncrypted, ref string sPlain, ref string sErr)
        {
            // null is treated as empty. An empty string decodes to zero bytes, so the length check
            // returns it unchanged.
            sEncrypted = sEncrypted ?? string.Empty;
            try
            {
                byte[] aAll = Convert.FromBase64String(sEncrypted);
                // Real output of Encrypt_String is at least 32 bytes (IV plus one block) and a
                // multiple of 16, and anything else is taken as a plain value. "true" is valid
                // Base64 for 3 bytes, so it comes back as "true".
                if (aAll.Length < 32 || aAll.Length % 16 != 0)
                {
                    sPlain = sEncrypted;
                    return 1;
                }
                using (Aes oAes = Aes.Create())
                {
                    oAes.Key = aKey;
                    // The first 16 bytes are the IV that Encrypt_String put in front, and
                    // decryption starts at offset 16.
                    oAes.IV = aAll.Take(16).ToArray();
                    sPlain = Encoding.UTF8.GetString(oAes.CreateDecryptor().TransformFinalBlock(aAll, 16, aAll.Length - 16));
                }
                return 1;
            }
            catch (FormatException)
            {
                // Text that is not Base64, as most typed-in values are, comes back unchanged with
                // result 1.
                sPlain = sEncrypted;
                return 1;
            }
            catch (CryptographicException)
            {
                // Padding that does not check out usually lands here, so a plain value that merely
                // looks like Base64 of a suitable length also comes back unchanged.
                sPlain = sEncrypted;
                return 1;
            }
            catch (Exception ex)
            {
                // Only errors other than format and padding errors give -1, and sPlain then keeps
                // the caller's value.
                sErr = ex.Message;
                return -1;
            }
        }
    }
    #endregion

    #region CustomRegularExpressions class
    public static class CustomRegularExpressions
    {
        /// <summary>True for an absolute http(s), ftp, file or local:// URL.</summary>
        public static bool IsValidURL(string sURL)
        {
            Uri oUri;
            return !string.IsNullOrEmpty(sURL) && Uri.TryCreate(sURL.Trim(), UriKind.Absolute, out oUri)
                && (oUri.Scheme == Uri.UriSchemeHttp || oUri.Scheme == Uri.UriSchemeHttps || oUri.Scheme == Uri.UriSchemeFtp || oUri.Scheme == Uri.UriSchemeFile || oUri.Scheme == "local");
        }
    }
    #endregion

    #region CacheManager class
    /// <summary>
    /// Lookup tables read once per server and kept for the session: the cache name is the table
    /// that holds it (MESSAGE_LOG, MESSAGE_INTERPRETER, HELP_CONTEXTS, MAIL_FILEATTACHTYPE, ...).
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// Static, so every CacheManager shares it. Keys ignore case, so "message_log" and
        /// "MESSAGE_LOG" for the same server hit one entry. Nothing here removes entries.
        /// </summary>
        static readonly Dictionary<string, DataTable> oCache = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        readonly Tools oTools;

        public CacheManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>A copy of the cached table in roDs. Returns 1, or -1 with sErr.</summary>
        public int GetFromCache(string sCacheName, ref DataSet roDs, ref string sErr)
        {
            try
            {
                // Only an identifier (a letter or underscore, then letters, digits or underscores)
                // passes, because the name is appended to the query text. "HELP_CONTEXTS" passes,
                // while "dbo.X" or "A B" throws and gives -1.
                if (!Regex.IsMatch(sCacheName ?? string.Empty, @"^[A-Za-z_][A-Za-z0-9_]*$")) throw new ArgumentException("Not a cache name: " + sCacheName);
                // The server URL is part of the key, so the same table from two servers is cached
                // separately.
                string sKey = oTools.ServerURL + "|" + sCacheName;
                DataTable oDt;
                // The lock is held across the fetch, so a second caller waits instead of loading
                // the same table again, but it also blocks lookups of other names meanwhile.
                lock (oCache)
                {
                    if (!oCache.TryGetValue(sKey, out oDt))
                    {
                        DataSet oDs = null;
                        // On any result other than 1, nothing is cached and sErr holds what
                        // GetData set.
                        if (oTools.GetData(oTools.Native, "*,SELECT * FROM " + sCacheName, ref oDs, ref sErr) != 1) return -1;
                        oDt = oDs.Tables[0];
                        // Renaming the table makes every copy handed out carry the cache name.
                        oDt.TableName = sCacheName;
                        oCache[sKey] = oDt;
                    }
                }
                roDs = new DataSet();
                // Callers get a copy, so changes to their table never reach the cached one.
                roDs.Tables.Add(oDt.Copy());
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
    }
    #endregion

    #region CWEIManager class
    /// <summary>
    /// Applies the localisation kept in Localization.XML (rows FORM_ID, CTRL_NAME, CTRL_TEXT,
    /// VISIBLE, CTRL_STATE, built by the main window from CTRL_TEXT_DTL) to a form when it opens.
    /// The form's FORM_ID comes from FORM_MSTR (FORM_ID, FORM_NAME, ASSEMBLY_NAME).
    /// </summary>
    public class CWEIManager
    {
        readonly Tools oTools;

        public CWEIManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Localises the form passed in oForm (its controls' texts, visibility and enabled state);
        /// sCaption gets the form's caption. Returns 1, 0 when nothing is stored for the form, -1 on failure.
        /// </summary>
        public int Initialise(string sAssemblyName, string sFormName, ref object oForm, ref string sCaption)
        {
            try
            {
                Form oFrm = oForm as Form;
                // Anything that is not a Form, null included, gives -1 without logging.
                if (oFrm == null) return -1;
                // Set before any early return, so a 0 result still reports the form's current
                // caption.
                sCaption = oFrm.Text;
                string sXml = Path.Combine(oTools.ApplicationPath, "Localization.XML");
                if (!File.Exists(sXml)) return 0;
                // The form is found by name, and a row with no ASSEMBLY_NAME matches any assembly.
                object oId = oTools.Server.Scalar("SELECT FORM_ID FROM FORM_MSTR WHERE FORM_NAME = @p0 AND (ASSEMBLY_NAME IS NULL OR ASSEMBLY_NAME = @p1)", sFormName, sAssemblyName);
                if (oId == null || oId == DBNull.Value) return 0;
                DataSet oDs = new DataSet();
                oDs.ReadXml(sXml);
                if (oDs.Tables.Count == 0 || !oDs.Tables[0].Columns.Contains("FORM_ID")) return 0;
                // Without a schema, ReadXml loads every column as text, hence the quoted number:
                // FORM_ID 12 filters on '12'.
                foreach (DataRow oDr in oDs.Tables[0].Select("FORM_ID = '" + Convert.ToInt32(oId) + "'"))
                {
                    string sName = oDr["CTRL_NAME"].ToString();
                    // A row naming the form itself only sets the caption; its VISIBLE and
                    // CTRL_STATE are ignored.
                    if (sName == oFrm.Name)
                    {
                        oFrm.Text = oDr["CTRL_TEXT"].ToString();
                        continue;
                    }
                    // The search covers all nesting levels, and the first control with that Name
                    // is used.
                    Control oCtl = oFrm.Controls.Find(sName, true).FirstOrDefault();
                    if (oCtl != null)
                    {
                        oCtl.Text = oDr["CTRL_TEXT"].ToString();
                        // Only the text "0" hides or disables. Any other value leaves the control
                        // as it was and never makes it visible again.
                        if (oDr.Table.Columns.Contains("VISIBLE") && oDr["VISIBLE"].ToString() == "0") oCtl.Visible = false;
                        if (oDr.Table.Columns.Contains("CTRL_STATE") && oDr["CTRL_STATE"].ToString() == "0") oCtl.Enabled = false;
                        continue;
                    }
                    // Menu and toolbar items are not in Controls, so names not found as controls
                    // are looked for in the ToolStrips. CTRL_STATE is not applied to these items.
                    ToolStripItem oItem = FindItem(oFrm, sName);
                    if (oItem != null)
                    {
                        oItem.Text = oDr["CTRL_TEXT"].ToString();
                        if (oDr.Table.Columns.Contains("VISIBLE") && oDr["VISIBLE"].ToString() == "0") oItem.Visible = false;
                    }
                }
                sCaption = oFrm.Text;
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Initialise", "CWEIManager", "Shared");
                return -1;
            }
        }

        /// <summary>
        /// Walks depth-first: each ToolStrip's items, drop-down children included, are searched
        /// before descending into child controls. The first hit wins, and null means no strip holds
        /// the name.
        /// </summary>
        static ToolStripItem FindItem(Control oParent, string sName)
        {
            foreach (Control oCtl in oParent.Controls)
            {
                ToolStrip oStrip = oCtl as ToolStrip;
                if (oStrip != null)
                {
                    ToolStripItem[] aItems = oStrip.Items.Find(sName, true);
                    if (aItems.Length > 0) return aItems[0];
                }
                ToolStripItem oItem = FindItem(oCtl, sName);
                if (oItem != null) return oItem;
            }
            return null;
        }
    }
    #endregion
}
