// Stand-in for DevExpress.XtraWizard: a wizard of pages with Back / Next / Finish / Cancel
// buttons, built on Windows Forms panels. Stepping raises SelectedPageChanging (which may redirect
// or cancel the step) and then SelectedPageChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// Pages in Pages are shown one at a time in a shared panel. Back and Next step by list index,
    /// raise SelectedPageChanging, whose handler can change Page to redirect the step or to stay,
    /// and then raise SelectedPageChanged. Next on a CompletionWizardPage or on the last page
    /// raises FinishClick instead, and Cancel raises CancelClick; each closes the form unless the
    /// handler cancels. Adopt gives each page a reference to its wizard, so that changing a page's
    /// Allow flags or text updates the buttons and header at once.
    /// </summary>
    public enum Direction { Backward, Forward }

    /// <summary>Base of the wizard pages.</summary>
    public class BaseWizardPage : Panel
    {
        bool bBack = true, bNext = true, bCancel = true;
        internal WizardControl oWizard;
        public BaseWizardPage() { Dock = DockStyle.Fill; Visible = false; }
        public bool AllowBack { get => bBack; set { bBack = value; oWizard?.UpdateButtons(); } }
        public bool AllowNext { get => bNext; set { bNext = value; oWizard?.UpdateButtons(); } }
        public bool AllowCancel { get => bCancel; set { bCancel = value; oWizard?.UpdateButtons(); } }
        public override string Text { get => base.Text; set { base.Text = value; oWizard?.UpdateHeader(); } }
    }
    /// <summary>An interior page with a title and description.</summary>
    public class WizardPage : BaseWizardPage
    {
        string sDescription = "";
        public string DescriptionText { get => sDescription; set { sDescription = value ?? ""; oWizard?.UpdateHeader(); } }
    }
    /// <summary>The first page, with its introduction text.</summary>
    public class WelcomeWizardPage : BaseWizardPage
    {
        readonly Label lbl = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
        public WelcomeWizardPage() { Controls.Add(lbl); }
        public string IntroductionText { get => lbl.Text; set => lbl.Text = value; }
    }
    /// <summary>The last page, with its finishing text above the page's own controls.</summary>
    public class CompletionWizardPage : BaseWizardPage
    {
        readonly Label lbl = new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(12) };
        public CompletionWizardPage() { Controls.Add(lbl); }
        public string FinishText { get => lbl.Text; set => lbl.Text = value; }
    }

    public class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage page, Direction d) { Page = page; Direction = d; }
        /// <summary>The page to go to; a handler may set another one (or the current page to stay).</summary>
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage page, Direction d) { Page = page; Direction = d; }
        public BaseWizardPage Page { get; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardPageCollection : List<BaseWizardPage>
    {
        readonly WizardControl oWizard;
        internal WizardPageCollection(WizardControl w) { oWizard = w; }
        public new void Add(BaseWizardPage p) { base.Add(p); oWizard.Adopt(p); }
        public new void AddRange(IEnumerable<BaseWizardPage> ps) { foreach (var p in ps) Add(p); }
    }

    /// <summary>The wizard control.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Panel pnlHeader = new Panel { Dock = DockStyle.Top, Height = 56, BackColor = SystemColors.Window };
        readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Padding = new Padding(8, 4, 0, 0) };
        readonly Label lblDesc = new Label { Dock = DockStyle.Fill, Padding = new Padding(16, 2, 0, 0) };
        readonly Panel pnlPages = new Panel { Dock = DockStyle.Fill };
        readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
        readonly Button btnBack = new Button { Text = "< Back" }, btnNext = new Button { Text = "Next >" }, btnCancel = new Button { Text = "Cancel" };
        BaseWizardPage oSelected;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            pnlHeader.Controls.Add(lblDesc); pnlHeader.Controls.Add(lblTitle);
            pnlButtons.Controls.Add(btnCancel); pnlButtons.Controls.Add(btnNext); pnlButtons.Controls.Add(btnBack);
            Controls.Add(pnlPages); Controls.Add(pnlHeader); Controls.Add(pnlButtons);
            btnBack.Click += (s, e) => Step(Direction.Backward);
            btnNext.Click += (s, e) => { if (oSelected is CompletionWizardPage || Pages.IndexOf(oSelected) == Pages.Count - 1) Finish(); else Step(Direction.Forward); };
            btnCancel.Click += (s, e) => { var c = new CancelEventArgs(); CancelClick?.Invoke(this, c); if (!c.Cancel) FindForm()?.Close(); };
            Size = new Size(500, 400);
        }
        public WizardPageCollection Pages { get; }
        public string FinishText { get; set; } = "&Finish";
        public void BeginInit() { }
        public void EndInit() { if (oSelected == null && Pages.Count > 0) Show(Pages[0]); }

        /// <summary>Pages added through Controls.Add (as the designer does) go into the page area.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage p) { Controls.Remove(p); Adopt(p); }
        }
        internal void Adopt(BaseWizardPage p)
        {
            p.oWizard = this;
            if (p.Parent != pnlPages) pnlPages.Controls.Add(p);
            p.Visible = p == oSelected;
            if (oSelected == null && Pages.Count > 0 && Pages[0] == p) Show(p);
            UpdateButtons();   // a page added after the shown one makes it no longer the last
        }
        public BaseWizardPage SelectedPage
        {
            get => oSelected;
            set
            {
                if (value == null || value == oSelected) return;
                int from = Pages.IndexOf(oSelected), to = Pages.IndexOf(value);
                var dir = to >= from ? Direction.Forward : Direction.Backward;
                var prev = oSelected;
                Show(value);
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(value, dir));
            }
        }

        void Step(Direction d)
        {
            int i = Pages.IndexOf(oSelected);
            int j = d == Direction.Forward ? i + 1 : i - 1;
            if (j < 0 || j >= Pages.Count) return;
            var e = new WizardPageChangingEventArgs(Pages[j], d);
            SelectedPageChanging?.Invoke(this, e);
            if (e.Page == null || e.Page == oSelected) return;
            var prev = oSelected;
            Show(e.Page);
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(e.Page, d));
        }
        void Finish()
        {
            var c = new CancelEventArgs();
            FinishClick?.Invoke(this, c);
            if (!c.Cancel) FindForm()?.Close();
        }
        void Show(BaseWizardPage p)
        {
            oSelected = p;
            foreach (var x in Pages) x.Visible = x == p;
            p.BringToFront();
            UpdateHeader(); UpdateButtons();
        }
        internal void UpdateHeader()
        {
            bool interior = oSelected is WizardPage;
            pnlHeader.Visible = interior;
            lblTitle.Text = oSelected?.Text ?? "";
            lblDesc.Text = (oSelected as WizardPage)?.DescriptionText ?? "";
        }
        internal void UpdateButtons()
        {
            if (oSelected == null) return;
            int i = Pages.IndexOf(oSelected);
            bool last = oSelected is CompletionWizardPage || i == Pages.Count - 1;
            btnBack.Enabled = i > 0 && oSelected.AllowBack;
            btnNext.Enabled = last || oSelected.AllowNext;
            // This stub strips the '&' from FinishText, so the button shows no access key, unlike
            // a Windows Forms button, which would underline the following letter.
            btnNext.Text = last ? FinishText.Replace("&", "") : "Next >";
            btnCancel.Enabled = oSelected.AllowCancel;
        }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler CancelClick, FinishClick;
    }
}
