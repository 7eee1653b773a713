// Stand-in for DevExpress.XtraBars (docking panels), built on Windows Forms panels.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.ViewInfo { class BarViewInfoPlaceholder { } }
namespace DevExpress.XtraBars.Localization { class BarLocalizerPlaceholder { } }

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    /// <summary>The client area of a dock panel.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = System.Windows.Forms.DockStyle.Fill; }
    }

    /// <summary>The strip at a form's edge that holds auto-hidden panels.</summary>
    public class AutoHideContainer : Panel
    {
        public AutoHideContainer() { Dock = System.Windows.Forms.DockStyle.Left; AutoSize = true; }
    }

    /// <summary>A panel docked at one edge of its form, with a caption bar. Auto-hide panels show
    /// only their caption strip and slide open while the mouse is over them.</summary>
    public class DockPanel : Panel
    {
        readonly Label lblCaption = new Label { Dock = System.Windows.Forms.DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };
        DockingStyle eDock = DockingStyle.Left;
        DockVisibility eVisibility = DockVisibility.Visible;
        Size szOpen;

        public DockPanel()
        {
            Controls.Add(lblCaption);
            MouseEnter += (s, e) => SlideOpen(true);
            lblCaption.MouseEnter += (s, e) => SlideOpen(true);
            lblCaption.Click += (s, e) => SlideOpen(true);
        }
        public Guid ID { get; set; }
        public Size OriginalSize { get; set; }
        public Size FloatSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        /// <summary>
        /// Tabbed is only stored in this stub and changes no layout, while in DevExpress it makes
        /// the panel hold its child panels as tabs.
        /// </summary>
        public bool Tabbed { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; lblCaption.Text = value; } }

        public new DockingStyle Dock
        {
            get => eDock;
            set
            {
                eDock = value;
                // DockingStyle.Float only clears the Windows Forms dock (DockStyle.None) in this
                // stub, so the panel stays inside its parent; DevExpress moves a floating panel
                // into a float form of its own.
                base.Dock = value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom :
                    value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Fill ? DockStyle.Fill :
                    value == DockingStyle.Left ? DockStyle.Left : DockStyle.None;
            }
        }

        public DockVisibility Visibility
        {
            get => eVisibility;
            set
            {
                eVisibility = value;
                Visible = value != DockVisibility.Hidden;
                if (value == DockVisibility.AutoHide) SlideOpen(false);
                else if (!szOpen.IsEmpty) Size = szOpen;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); lblCaption.SendToBack(); }

        void SlideOpen(bool bOpen)
        {
            if (eVisibility != DockVisibility.AutoHide) return;
            if (szOpen.IsEmpty || bOpen) { if (Width > 24 && Height > 24) szOpen = Size; }
            if (bOpen) { if (!szOpen.IsEmpty) Size = szOpen; BringToFront(); HookLeave(); }
            else if (eDock == DockingStyle.Left || eDock == DockingStyle.Right) Width = 22;
            else if (eDock == DockingStyle.Top || eDock == DockingStyle.Bottom) Height = 22;
        }
        bool bHooked;
        void HookLeave()
        {
            if (bHooked) return;
            bHooked = true;
            var t = new Timer { Interval = 400 };
            t.Tick += (s, e) =>
            {
                if (IsDisposed) { t.Dispose(); return; }
                if (eVisibility != DockVisibility.AutoHide || !ClientRectangle.Contains(PointToClient(Cursor.Position)))
                { t.Stop(); t.Dispose(); bHooked = false; SlideOpen(false); }
            };
            t.Start();
        }
    }
}
