/*
 * Keeps the start menu's pinned entries and handles the entries' clicks. A fixed array of pinned
 * menu items turns each entry into a number. The set of pinned numbers is stored as a
 * comma-separated string in WrenchConfig.xml beside the executable, under PINNED_ITEMS and a key
 * built from the login name. A right click on an entry, or on its pinned copy, hands that entry's
 * number to ShowPinUnpinMenu, which keeps it in iPinIndex and opens the pin or unpin menu. Those
 * menus read the list, change it, write it back and redraw the pinned entries. Click handlers
 * forward to shared routines such as BulkAttach.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Shared;

namespace WelleRa
{
    // The start menu's handlers that the designer code wires and the first commit lacks: the
    // pinned items (kept per login in WrenchConfig.xml) and the menu entries without a handler.
    public partial class frmMain
    {
        #region Pinned items

        // The item that the pin or unpin menu acts on: the index that ShowPinUnpinMenu was given.
        private int iPinIndex = -1;

        /// <summary>
        /// The pinned entries in the order of the indexes the MouseUp handlers hand to
        /// ShowPinUnpinMenu (0 admin reports ... 6 MOM, then the later entries).
        /// </summary>
        private ToolStripMenuItem[] PinItems()
        {
            // An entry's position in this array is the number every MouseUp handler passes and the
            // number stored in the file. Inserting or reordering entries therefore changes which
            // entry an already saved number shows. Example: tsmPinPrintManager sits at 7, matching
            // both tsmPrintManager_MouseUp and tsmPinPrintManager_MouseUp.
            return new ToolStripMenuItem[] { tsmPinAdminReports, tsmPinBulkAttach, tsmPinBulkReplace, tsmPinCustomReport,
                tsmPinDashBoard, tsmPinMail, tsmPinMOM, tsmPinPrintManager, tsmPinReassignUser, tsmPinScanManager,
                tsmPinTimeSheet, tsmPinTransmittal, tsmPinWrenchBlog, tsmPinBulkAttachComments, tsmPinBulkAttachAttachments,
                tsmPinBulkAttachMarkUps, tsmPinDocSubmittal, tsmPinBulkReassign };
        }

        private string PinnedKey()
        {
            // Every character other than a letter, digit or underscore becomes an underscore, and
            // a null login gives just "LOGIN_". For example, "ab.c-1" becomes "LOGIN_ab_c_1".
            // Logins that differ only in such characters, such as "a.b" and "a-b", map to one key
            // and share one pin list.
            return "LOGIN_" + Regex.Replace(oTools.LoginName ?? string.Empty, "[^A-Za-z0-9_]", "_");
        }

        private List<int> ReadPinned()
        {
            string sPinned = string.Empty;
            string sErr = string.Empty;
            // The file is read on every call, so the list always reflects what was last stored.
            // The local sErr hides the form field of the same name, and its value is not examined
            // after the call.
            Manager.ReadData("PINNED_ITEMS", PinnedKey(), ref sPinned, Path.Combine(Application.StartupPath, "WrenchConfig.xml"), ref sErr);
            List<int> lstPinned = new List<int>();
            // Example: "3,,x,5,3" splits into "3", "x", "5", "3", with the empty piece dropped.
            // "x" fails to parse and the second "3" is a duplicate, so the result is [3, 5]. A
            // null or empty string gives an empty list.
            foreach (string sIndex in (sPinned ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iIndex;
                if (int.TryParse(sIndex, out iIndex) && !lstPinned.Contains(iIndex))
                    lstPinned.Add(iIndex);
            }
            return lstPinned;
        }

        private void WritePinned(List<int> lstPinned)
        {
            string sErr = string.Empty;
            string[] aPinned = new string[lstPinned.Count];
            for (int iCount = 0; iCount < lstPinned.Count; iCount++)
            {
                aPinned[iCount] = lstPinned[iCount].ToString();
            }
            // The list is stored comma-separated: [3, 5] as "3,5", and an empty list as an empty
            // string.
            Manager.WriteData("PINNED_ITEMS", PinnedKey(), string.Join(",", aPinned), Path.Combine(Application.StartupPath, "WrenchConfig.xml"), ref sErr);
            // The menu is redrawn from what ReadPinned gets back from the file, not from
            // lstPinned, so what is shown matches what was stored.
            ShowPinnedItems();
        }

        /// <summary>Shows the pinned entries at the top of the start menu and hides the others.</summary>
        private void ShowPinnedItems()
        {
            List<int> lstPinned = ReadPinned();
            ToolStripMenuItem[] aPinItems = PinItems();
            // An entry is visible exactly when its position is in the stored list, so this also
            // hides an entry that was just unpinned.
            for (int i = 0; i < aPinItems.Length; i++)
                aPinItems[i].Visible = lstPinned.Contains(i);
            bool bAnyPinned = false;
            // Numbers outside 0 to 17 show nothing and do not count here. A stored list of just
            // "25" hides every pinned entry and the separator.
            foreach (int iIndex in lstPinned)
            {
                if (iIndex >= 0 && iIndex < aPinItems.Length)
                {
                    bAnyPinned = true;
                }
            }
            tssPinSeperator.Visible = bAnyPinned;
        }

        #endregion

        #region Pin and unpin menus

        /// <summary>
        /// A right click on a start-menu entry offers to pin it; on a pinned entry, to unpin it.
        /// </summary>
        private void ShowPinUnpinMenu(int iIndex, object sender, MouseEventArgs e)
        {
            // Only the right button opens a pin menu; other buttons do nothing here.
            if (e.Button != MouseButtons.Right)
                return;
            // Kept in a field because the pin menus' Click handlers receive only the menu item,
            // not the number.
            iPinIndex = iIndex;
            // sender is the clicked entry. If it is one of the pinned copies in PinItems, it gets
            // the unpin menu; otherwise it is an entry in its normal place and gets the pin menu.
            // Example: right-clicking tsmMailNew opens cmsPinItems, and right-clicking tsmPinMail
            // opens cmsUnpinItems. Cursor.Position is in screen coordinates, which Show takes.
            if (Array.IndexOf(PinItems(), sender) >= 0)
                cmsUnpinItems.Show(Cursor.Position);
            else
                cmsPinItems.Show(Cursor.Position);
        }

        private void cmnuPin_Click(object sender, EventArgs e)
        {
            List<int> lstPinned = ReadPinned();
            // iPinIndex is -1 until a right click sets it, and this check keeps -1 out of the
            // file. A number already listed is not added twice, but the list is rewritten even
            // when unchanged.
            if (iPinIndex >= 0 && !lstPinned.Contains(iPinIndex))
                lstPinned.Add(iPinIndex);
            WritePinned(lstPinned);
        }

        private void cmnuUnpin_Click(object sender, EventArgs e)
        {
            List<int> lstPinned = ReadPinned();
            // Remove deletes the first match. Because ReadPinned drops duplicates, this removes
            // the number completely; a number not in the list leaves the list as it was.
            lstPinned.Remove(iPinIndex);
            WritePinned(lstPinned);
        }

        // While the pin menu is open the start menu stays open, so the user sees the change.
        private void cmsPinItems_Opening(object sender, CancelEventArgs e)
        {
            // Pin is greyed out when the entry is already pinned, for example on right-clicking
            // tsmMailNew while 5 is stored.
            cmnuPin.Enabled = !ReadPinned().Contains(iPinIndex);
            tsbStartMenu.DropDown.AutoClose = false;
        }

        private void cmsPinItems_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Restores AutoClose however the pin menu was dismissed, so the start menu closes
            // normally again.
            tsbStartMenu.DropDown.AutoClose = true;
        }

        private void cmsUnpinItems_Opening(object sender, CancelEventArgs e)
        {
            // Same AutoClose handling as the pin menu; there is no enabled check because an entry
            // shown in this menu is always pinned.
            tsbStartMenu.DropDown.AutoClose = false;
        }

        private void cmsUnpinItems_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            tsbStartMenu.DropDown.AutoClose = true;
        }

        #endregion

        #region Start menu entries: right click

        /// <summary>
        /// The number must match this entry's position in PinItems, where tsmPinPrintManager is 7.
        /// The pinned copy passes the same number, so pin and unpin act on one stored value.
        /// </summary>
        private void tsmPrintManager_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(7, sender, e);
        }

        private void tsmReassign_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(8, sender, e);
        }

        private void tsmScan_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(9, sender, e);
        }

        private void tsmTimeSheetNew_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(10, sender, e);
        }

        private void tsmTransmittal_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(11, sender, e);
        }

        private void tsmWrenchBlog_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(12, sender, e);
        }

        private void tsmBulkAttachComments_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(13, sender, e);
        }

        private void tsmBulkAttachAttachments_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(14, sender, e);
        }

        private void tsmBulkAttachMarkups_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(15, sender, e);
        }

        private void tsmDocSubmittal_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(16, sender, e);
        }

        private void tsmBulkReassign_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(17, sender, e);
        }

        /// <summary>
        /// 5 is the position of tsmPinMail, the same number its own handler passes below.
        /// </summary>
        private void tsmMailNew_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(5, sender, e);
        }

        /// <summary>
        /// From here on, the handlers belong to the pinned copies; their sender is in PinItems, so
        /// they always open the unpin menu.
        /// </summary>
        private void tsmPinAdminReports_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(0, sender, e);
        }

        private void tsmPinBulkAttach_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(1, sender, e);
        }

        private void tsmPinBulkReplace_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(2, sender, e);
        }

        private void tsmPinCustomReport_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(3, sender, e);
        }

        private void tsmPinDashBoard_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(4, sender, e);
        }

        private void tsmPinMail_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(5, sender, e);
        }

        private void tsmPinMOM_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(6, sender, e);
        }

        private void tsmPinPrintManager_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(7, sender, e);
        }

        private void tsmPinReassignUser_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(8, sender, e);
        }

        private void tsmPinScanManager_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(9, sender, e);
        }

        private void tsmPinTimeSheet_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(10, sender, e);
        }

        private void tsmPinTransmittal_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(11, sender, e);
        }

        private void tsmPinWrenchBlog_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(12, sender, e);
        }

        private void tsmPinBulkAttachComments_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(13, sender, e);
        }

        private void tsmPinBulkAttachAttachments_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(14, sender, e);
        }

        private void tsmPinBulkAttachMarkUps_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(15, sender, e);
        }

        private void tsmPinDocSubmittal_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(16, sender, e);
        }

        private void tsmPinBulkReassign_MouseUp(object sender, MouseEventArgs e)
        {
            ShowPinUnpinMenu(17, sender, e);
        }

        #endregion

        #region Start menu entries: click

        private void tsmMailNew_Click(object sender, EventArgs e)
        {
            tsmMail_Click(sender, e);
        }

        private void tsmTimeSheetNew_Click(object sender, EventArgs e)
        {
            tsmTimeSheet_Click(sender, e);
        }

        private void tsmBulkReassign_Click(object sender, EventArgs e)
        {
            ShowBulkReAssignUser();
        }

        private void tsmDocSubmittal_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception, including one from a null oTools, is logged instead of leaving
                // the handler.
                oTools.oIShowObj.ShowDocSubmittal(0);
            }
            catch (Exception ex)
            {
                try
                {
                    // The empty catch below keeps a failure inside ErrorLog itself from escaping
                    // the event handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmDocSubmittal_Click", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        private void tsmPinDocSubmittal_Click(object sender, EventArgs e)
        {
            tsmDocSubmittal_Click(sender, e);
        }

        /// <summary>
        /// The bulk attach tool in the mode of the entry: 1 specter (tsmBulkAttach), 2 comments,
        /// 3 attachments, 4 markups.
        /// </summary>
        private void BulkAttach(int iAttachMode)
        {
            try
            {
                // A window is built only when none exists or the last one was disposed. It
                // receives oTools by reference and an empty DataTable, and iAttachMode selects the
                // mode listed above.
                if ((oBulkAttach == null) || (oBulkAttach.IsDisposed))
                    oBulkAttach = new Document.frmBulkAttachSpector(false, ref oTools, 0, iAttachMode, new System.Data.DataTable());
                oBulkAttach.ShowDialog();
                // Disposing as soon as the modal dialog returns means the next call finds
                // IsDisposed true, so each call shows a newly built window.
                oBulkAttach.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkAttach", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        private void tsmBulkAttachComments_Click(object sender, EventArgs e)
        {
            // Modes 2, 3 and 4 are shared by the normal entries and their pinned copies below.
            BulkAttach(2);
        }

        private void tsmBulkAttachAttachments_Click(object sender, EventArgs e)
        {
            BulkAttach(3);
        }

        private void tsmBulkAttachMarkups_Click(object sender, EventArgs e)
        {
            BulkAttach(4);
        }

        private void tsmPinBulkAttachComments_Click(object sender, EventArgs e)
        {
            BulkAttach(2);
        }

        private void tsmPinBulkAttachAttachments_Click(object sender, EventArgs e)
        {
            BulkAttach(3);
        }

        private void tsmPinBulkAttachMarkUps_Click(object sender, EventArgs e)
        {
            BulkAttach(4);
        }

        #endregion
    }
}
