using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// The module windows that are open and the requests the main window and the explorer serve:
    /// task-bar buttons (EO_UIOperations, sender = the operation's name: "Load", "Close", ...),
    /// task-bar messages, show desktop, and the explorer's refreshes (EO_ExplorerViewOperations).
    /// </summary>
    public class UIOperations
    {
        #region Event arguments, delegates and events

        public class UIEventArgs : EventArgs
        {
            /// <summary>The window's code (its caption).</summary>
            public object ObjectCode;
            public object CurrentForm;
            /// <summary>Set to false by the main window when a window with this code was already open.</summary>
            public bool IsNewForm = true;
            public string CloseReason = string.Empty;
        }

        /// <summary>
        /// The explorer's operations. The explorer handles RefreshDeskTop, FillExplorer and
        /// RefreshSelectedItems by name; the others are passed on as one of these.
        /// </summary>
        public enum ExpViewOprTypes
        {
            RefreshDeskTop,
            FillExplorer,
            RefreshSelectedItems,
            Refresh,
            REFRESH,
            RefreshData,
            RefreshExplorer,
            REG_ALL,
            ExpViewFolderGridRefresh,
            Cut,
            HandleViewChanges,
            ClearTaskbar,
            DestoryAll
        }

        public delegate void EH_UIOperations(object sender, ref UIEventArgs e);
        public delegate void EH_ShowDesktop(object sender, EventArgs e);
        public delegate void EH_ExplorerViewOperations(ExpViewOprTypes eOperation);
        public delegate void ShowTaskBarMessage(string sMessage, Enumerators.Mail.MailOperation eOperation);
        public delegate void ShowMessageOnTaskBar(string sMessage, Enumerators.TaskBarMessage eTaskBarMessage);
        public delegate void ShowOutBoxPendingItem(bool isHide);
        public delegate void CheckMinimizedUIName(string sFormName, ref int iRet);

        public static event EH_UIOperations EO_UIOperations;
        /// <summary>Raised (by the modules' show-desktop buttons) to minimise every window.</summary>
        public static EH_ShowDesktop EO_ShowDesktop;
        public static event EH_ExplorerViewOperations EO_ExplorerViewOperations;
        public static event ShowTaskBarMessage eShowTaskBarMessage;
        public static event ShowMessageOnTaskBar eShowMessageOnTaskBar;
        /// <summary>Raised (by the outbox) to show or hide the pending-items button.</summary>
        public static ShowOutBoxPendingItem eShowOutBoxPendingItem;
        public static event CheckMinimizedUIName eCheckMinimizedUIName;

        #endregion

        #region Window operations

        static void Raise(string sOperation, UIEventArgs e)
        {
            if (EO_UIOperations != null) EO_UIOperations(sOperation, ref e);
        }

        /// <summary>
        /// A module window opens: the main window adds its task-bar button, or, when a window with
        /// this code is open already, brings that one forward and bIsNewForm becomes false.
        /// </summary>
        public static void Load(object oObjectCode, Form oForm, ref bool bIsNewForm)
        {
            UIEventArgs e = new UIEventArgs { ObjectCode = oObjectCode, CurrentForm = oForm };
            Raise("Load", e);
            bIsNewForm = e.IsNewForm;
            // On closing (not closed): the main window finds the window among its MDI children only until then.
            if (oForm != null)
                oForm.FormClosing += new FormClosingEventHandler(oForm_FormClosing);
        }

        /// <summary>A module window that Load was given closes (unless the closing is cancelled): its task-bar button goes.</summary>
        private static void oForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form oForm = (Form)sender;
            if (!e.Cancel)
            {
                Raise("Close", new UIEventArgs { ObjectCode = oForm.Text, CurrentForm = oForm, CloseReason = e.CloseReason.ToString() });
            }
        }

        /// <summary>A module window closes: its task-bar button goes (sCloseReason: "" or "UserClosing" removes it).</summary>
        public static void Close(string sObjectCode, Form oForm, string sCloseReason = "")
        {
            Raise("Close", new UIEventArgs { ObjectCode = sObjectCode, CurrentForm = oForm, CloseReason = sCloseReason ?? string.Empty });
        }

        public static void showTaskBarMessage(string sMessage, Enumerators.Mail.MailOperation eOperation)
        {
            if (eShowTaskBarMessage != null) eShowTaskBarMessage(sMessage, eOperation);
        }

        /// <summary>Asks the main window whether the named window is open minimised (iRet 1: it was restored).</summary>
        public static void CheckMinimizedFormName(string sFormName, ref int iRet)
        {
            if (eCheckMinimizedUIName != null) eCheckMinimizedUIName(sFormName, ref iRet);
        }

        #endregion

        #region Explorer operations

        /// <summary>Passes an operation to the explorer (or, for the task bar, to the main window).</summary>
        public static void ExplorerViewOperations(ExpViewOprTypes eOperation)
        {
            switch (eOperation)
            {
                // Both follow Show Desktop (the task-bar button and the menu entry): the windows are
                // minimised, their task-bar buttons go; nothing is closed (closing the explorer ends the program).
                // The main window clears the buttons and the separator of the window named, so each open window is named.
                case ExpViewOprTypes.ClearTaskbar:
                case ExpViewOprTypes.DestoryAll:
                    List<string> lstCodes = new List<string>();
                    foreach (Form oFrm in Application.OpenForms)
                    {
                        if (oFrm.IsMdiChild && !lstCodes.Contains(oFrm.Text))
                            lstCodes.Add(oFrm.Text);
                    }
                    if (lstCodes.Count == 0)
                        lstCodes.Add(string.Empty);
                    foreach (string sCode in lstCodes)
                        Raise("ClearTaskBar", new UIEventArgs { ObjectCode = sCode });
                    return;
                case ExpViewOprTypes.Refresh:
                case ExpViewOprTypes.REFRESH:
                case ExpViewOprTypes.RefreshExplorer:
                case ExpViewOprTypes.REG_ALL:
                case ExpViewOprTypes.ExpViewFolderGridRefresh:
                    eOperation = ExpViewOprTypes.FillExplorer;
                    break;
                case ExpViewOprTypes.RefreshData:
                case ExpViewOprTypes.Cut:
                    eOperation = ExpViewOprTypes.RefreshSelectedItems;
                    break;
                case ExpViewOprTypes.HandleViewChanges:
                    eOperation = ExpViewOprTypes.RefreshDeskTop;
                    break;
            }
            // A request from another thread (the download manager's) is run on the explorer's own thread.
            if (EO_ExplorerViewOperations != null)
            {
                foreach (EH_ExplorerViewOperations oHandler in EO_ExplorerViewOperations.GetInvocationList())
                {
                    Control oCtl = oHandler.Target as Control;
                    if (oCtl != null && oCtl.InvokeRequired)
                        oCtl.BeginInvoke(oHandler, eOperation);
                    else
                        oHandler(eOperation);
                }
            }
        }

        #endregion

        #region Open windows

        /// <summary>The open window whose caption (or tag) is sCode, or null.</summary>
        public Form GetExistingFormObject(string sCode)
        {
            foreach (Form oFrm in Application.OpenForms)
            {
                if (!oFrm.IsDisposed && (oFrm.Text == sCode || (oFrm.Tag != null && oFrm.Tag.ToString() == sCode)))
                    return oFrm;
            }
            return null;
        }

        /// <summary>Brings forward the open window with this caption: 1 when one was found, 0 when none.</summary>
        public int ShowExistingForm(string sCode)
        {
            Form oFrm = GetExistingFormObject(sCode);
            if (oFrm == null) return 0;
            // A minimised module window goes through the main window's Load, which restores it at its size and
            // gives it back the task-bar button that Show Desktop cleared.
            if (oFrm.WindowState == FormWindowState.Minimized && oFrm.IsMdiChild) Raise("Load", new UIEventArgs { ObjectCode = oFrm.Text, CurrentForm = oFrm });
            else if (oFrm.WindowState == FormWindowState.Minimized) oFrm.WindowState = FormWindowState.Normal;
            oFrm.Show();
            oFrm.BringToFront();
            oFrm.Activate();
            return 1;
        }

        /// <summary>Closes and disposes the open window with this caption (a transmittal window reopened fresh).</summary>
        public void DisposeExistingTransForm(string sCode)
        {
            Form oFrm = GetExistingFormObject(sCode);
            if (oFrm == null) return;
            Close(sCode, oFrm);
            oFrm.Close();
            oFrm.Dispose();
        }

        #endregion
    }
}
