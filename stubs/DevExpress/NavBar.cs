// Stand-in for DevExpress.XtraNavBar: a navigation bar of groups holding item links (or a control
// container), built on Windows Forms panels, buttons and link labels. In the navigation pane view
// only the active group's content is shown, with a button per group below it; in the explorer
// view the groups are stacked and each expands on a click of its header.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, LargeIconsList, SmallIconsText, SmallIconsList, ControlContainer }
    [Flags] public enum NavBarDragDrop { None = 0, Default = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }
    public enum NavPaneState { Expanded, Collapsed }
    public enum NavBarHitTest { None, GroupCaption, GroupCaptionButton, GroupClient, Link, LinkCaption, LinkImage, ExpandButton, NavigationPaneOverflowPanel, NavigationPaneOverflowPanelButton, UpButton, DownButton, GroupBottom, GroupBottomButton }

    public class NavBarAppearances
    {
        public AppearanceObject Item { get; } = new AppearanceObject();
    }
    public class OptionsNavPane
    {
        internal Action Changed;
        NavPaneState eState;
        public int ExpandedWidth { get; set; } = 200;
        public NavPaneState NavPaneState { get => eState; set { eState = value; Changed?.Invoke(); } }
    }

    /// <summary>Base of groups and items: a caption, hint, images, visibility.</summary>
    public class NavElement : Component
    {
        internal NavBarControl oNavBar;
        string sCaption = "";
        bool bVisible = true;
        public string Name { get; set; } = "";
        public string Caption { get => sCaption; set { sCaption = value ?? ""; Changed(); } }
        public string Hint { get; set; } = "";
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => bVisible; set { if (bVisible == value) return; bVisible = value; Changed(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHotTracked { get; } = new AppearanceObject();
        protected void Changed() { oNavBar?.ElementChanged(this); }
        public override string ToString() => Caption;
    }

    /// <summary>An item: raises LinkClicked when one of its links is clicked.</summary>
    public class NavBarItem : NavElement
    {
        bool bEnabled = true;
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public bool Enabled { get => bEnabled; set { if (bEnabled == value) return; bEnabled = value; Changed(); } }
        public bool CanDrag { get; set; } = true;
        public List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseClicked(NavBarItemLink l, Point p)
        {
            var e = new NavBarLinkEventArgs(l, p);
            LinkClicked?.Invoke(this, e);
            oNavBar?.RaiseLinkClicked(e);
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; item.Links.Add(this); }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; internal set; }
        public string Caption => Item.Caption;
        public void PerformClick() => Item.RaiseClicked(this, Point.Empty);
    }

    public class NavBarItemLinkCollection : List<NavBarItemLink>
    {
        readonly NavBarGroup oGroup;
        internal NavBarItemLinkCollection(NavBarGroup g) { oGroup = g; }
        public new void Add(NavBarItemLink l) { l.Group = oGroup; base.Add(l); oGroup.oNavBar?.RequestLayout(); }
        public NavBarItemLink Add(NavBarItem i) { var l = new NavBarItemLink(i); Add(l); return l; }
        public new void AddRange(IEnumerable<NavBarItemLink> links) { foreach (var l in links) { l.Group = oGroup; base.Add(l); } oGroup.oNavBar?.RequestLayout(); }
        public new void Remove(NavBarItemLink l) { base.Remove(l); oGroup.oNavBar?.RequestLayout(); }
        public new void Clear() { base.Clear(); oGroup.oNavBar?.RequestLayout(); }
    }

    /// <summary>A group: a header and its item links or its control container.</summary>
    public class NavBarGroup : NavElement
    {
        bool bExpanded;
        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public NavBarItemLinkCollection ItemLinks { get; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        public int GroupClientHeight { get; set; } = 100;
        public bool NavigationPaneVisible { get; set; } = true;
        public int TopVisibleLinkIndex { get; set; }
        /// <summary>In the navigation pane only the active group is expanded: expanding a shown group activates it.</summary>
        public bool Expanded { get => bExpanded; set { if (bExpanded == value) return; bExpanded = value; Changed(); if (value && Visible && oNavBar != null && oNavBar.IsPane) oNavBar.ActiveGroup = this; } }
        public event EventHandler ItemChanged;
        internal void RaiseItemChanged() => ItemChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The panel holding a group's controls.</summary>
    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { }
    }

    /// <summary>
    /// Only Add and AddRange are replaced here. Remove, Insert and Clear come straight from List,
    /// so in this stub they neither tie a group to the bar nor lay the bar out again, unlike
    /// DevExpress's collection, which updates the control.
    /// </summary>
    public class NavBarGroupCollection : List<NavBarGroup>
    {
        readonly NavBarControl oNav;
        internal NavBarGroupCollection(NavBarControl n) { oNav = n; }
        public new void Add(NavBarGroup g) { g.oNavBar = oNav; base.Add(g); oNav.RequestLayout(); }
        public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
        public new void AddRange(IEnumerable<NavBarGroup> gs) { foreach (var g in gs) { g.oNavBar = oNav; base.Add(g); } oNav.RequestLayout(); }
        public NavBarGroup this[string name] => this.FirstOrDefault(g => g.Name == name);
    }
    public class NavBarItemCollection : List<NavBarItem>
    {
        readonly NavBarControl oNav;
        internal NavBarItemCollection(NavBarControl n) { oNav = n; }
        public new void Add(NavBarItem i) { i.oNavBar = oNav; base.Add(i); }
        public new void AddRange(IEnumerable<NavBarItem> items) { foreach (var i in items) Add(i); }
        public NavBarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
    }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link, Point p) { Link = link; Location = p; }
        public NavBarItemLink Link { get; }
        public Point Location { get; }
        public int X => Location.X;
        public int Y => Location.Y;
        public MouseButtons Button { get; set; } = MouseButtons.Left;
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup g) { Group = g; }
        public NavBarGroup Group { get; }
    }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);

    public class NavBarHitInfo
    {
        public NavBarGroup Group { get; internal set; }
        public NavBarItemLink Link { get; internal set; }
        public NavBarHitTest HitTest { get; internal set; }
        public Point HitPoint { get; internal set; }
    }

    /// <summary>The navigation bar control.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        NavBarGroup oActive;
        int iInit;
        ToolTipController oTip;
        readonly ToolTip oHint = new ToolTip();
        readonly Dictionary<Control, Tuple<NavBarGroup, NavBarItemLink, NavBarHitTest>> dicHits = new Dictionary<Control, Tuple<NavBarGroup, NavBarItemLink, NavBarHitTest>>();
        readonly List<Control> lstMine = new List<Control>();

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            Items = new NavBarItemCollection(this);
            OptionsNavPane.Changed = RequestLayout;
            BackColor = SystemColors.Control;
            Size = new Size(160, 300);
        }
        public NavBarGroupCollection Groups { get; }
        public NavBarItemCollection Items { get; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public string ContentButtonHint { get; set; }
        /// <summary>
        /// DragDropFlags, like the group's flags and the item's CanDrag, is only stored in this
        /// stub and no link is ever dragged, unlike DevExpress, which lets links be dragged and
        /// dropped as the flags allow.
        /// </summary>
        public NavBarDragDrop DragDropFlags { get; set; }
        public int ShowHintInterval { get => oHint.InitialDelay; set => oHint.InitialDelay = Math.Max(1, value); }
        public ToolTipController ToolTipController { get => oTip; set => oTip = value; }
        /// <summary>The paint style: a NavigationPaneViewInfoRegistrator shows one group at a time.</summary>
        ViewInfo.BaseViewInfoRegistrator oView = new ViewInfo.ExplorerBarViewInfoRegistrator();
        public ViewInfo.BaseViewInfoRegistrator View { get => oView; set { oView = value; RequestLayout(); } }
        internal bool IsPane => View is ViewInfo.NavigationPaneViewInfoRegistrator;
        public NavBarGroup ActiveGroup
        {
            get => oActive ?? Groups.FirstOrDefault(g => g.Visible);
            set
            {
                if (oActive == value) return;
                oActive = value;
                if (IsPane) foreach (var g in Groups) g.Expanded = g == value;
                RequestLayout();
                if (iInit == 0) ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(value));
            }
        }
        public void BeginInit() { iInit++; }
        public void EndInit() { if (--iInit <= 0) { iInit = 0; LayoutGroups(); } }
        public void BeginUpdate() { iInit++; }
        public void EndUpdate() => EndInit();

        internal void ElementChanged(NavElement e)
        {
            if (e is NavBarItem i) foreach (var g in Groups) if (g.ItemLinks.Any(l => l.Item == i)) g.RaiseItemChanged();
            RequestLayout();
        }
        internal void RaiseLinkClicked(NavBarLinkEventArgs e) => LinkClicked?.Invoke(this, e);

        bool bQueued;
        /// <summary>Lays the groups out once the current event is over (a click may hide the very link clicked).</summary>
        internal void RequestLayout()
        {
            if (!IsHandleCreated || iInit > 0) { LayoutGroups(); return; }
            if (bQueued) return;
            bQueued = true;
            BeginInvoke((Action)(() => { bQueued = false; LayoutGroups(); }));
        }
        /// <summary>Lays the groups out again (after a change of groups, items or state).</summary>
        internal void LayoutGroups()
        {
            if (iInit > 0) return;
            SuspendLayout();
            foreach (var c in lstMine) { Controls.Remove(c); if (!(c is NavBarGroupControlContainer)) c.Dispose(); }
            lstMine.Clear(); dicHits.Clear();
            foreach (var g in Groups) if (g.ControlContainer != null) g.ControlContainer.Visible = false;
            bool collapsed = IsPane && OptionsNavPane.NavPaneState == NavPaneState.Collapsed;
            if (IsPane)
            {
                AutoScroll = false;
                var act = ActiveGroup;
                var header = new Label { Text = collapsed ? ">" : act?.Caption ?? "", Dock = DockStyle.Top, Height = 24, Font = new Font(Font, FontStyle.Bold), BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight, TextAlign = ContentAlignment.MiddleLeft };
                var btnExpand = new Label { Text = collapsed ? ">>" : "<<", Dock = DockStyle.Right, Width = 24, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
                header.Controls.Add(btnExpand);
                Track(btnExpand, act, null, NavBarHitTest.ExpandButton);
                // Group buttons at the bottom, last group lowest.
                var vis = Groups.Where(g => g.Visible && g.NavigationPaneVisible).ToList();
                for (int i = vis.Count - 1; i >= 0; i--)
                {
                    var g = vis[i];
                    var b = new Button { Text = collapsed ? "" : g.Caption, Image = g.SmallImage, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, Dock = DockStyle.Bottom, Height = 28, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, Font = g == act ? new Font(Font, FontStyle.Bold) : Font, Tag = g };
                    Track(b, g, null, NavBarHitTest.GroupCaption);
                    if (!string.IsNullOrEmpty(g.Hint)) oHint.SetToolTip(b, g.Hint);
                }
                if (act != null && !collapsed) AddContent(act, DockStyle.Fill);
                Add(header);
            }
            else
            {
                AutoScroll = true;
                var vis = Groups.Where(g => g.Visible).ToList();
                for (int i = vis.Count - 1; i >= 0; i--)
                {
                    var g = vis[i];
                    if (g.Expanded) AddContent(g, DockStyle.Top);
                    var b = new Button { Text = g.Caption, Image = g.SmallImage, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, Dock = DockStyle.Top, Height = 26, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold), Tag = g };
                    Track(b, g, null, NavBarHitTest.GroupCaption);
                }
            }
            ResumeLayout(true);
        }
        void AddContent(NavBarGroup g, DockStyle dock)
        {
            if (g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null)
            {
                var cc = g.ControlContainer;
                if (cc.Parent != this) Controls.Add(cc);
                cc.Dock = dock; cc.Visible = true; if (dock == DockStyle.Top) cc.Height = g.GroupClientHeight;
                lstMine.Add(cc); dicHits[cc] = Tuple.Create(g, (NavBarItemLink)null, NavBarHitTest.GroupClient);
                cc.BringToFront();
                return;
            }
            var pnl = new FlowLayoutPanel { Dock = dock, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = dock == DockStyle.Fill, AutoSize = dock == DockStyle.Top, BackColor = SystemColors.Window, Padding = new Padding(4) };
            Track(pnl, g, null, NavBarHitTest.GroupClient);
            bool large = g.GroupStyle == NavBarGroupStyle.LargeIconsText || g.GroupStyle == NavBarGroupStyle.LargeIconsList;
            foreach (var l in g.ItemLinks.Where(l => l.Item.Visible))
            {
                var it = l.Item;
                var ll = new LinkLabel { Text = it.Caption, AutoSize = true, Enabled = it.Enabled, Image = large ? it.LargeImage ?? it.SmallImage : it.SmallImage, ImageAlign = ContentAlignment.MiddleLeft, Padding = new Padding(it.SmallImage != null || (large && it.LargeImage != null) ? 20 : 0, 2, 0, 2), LinkBehavior = LinkBehavior.HoverUnderline, Tag = l };
                if (it.Appearance.Options.UseForeColor && !it.Appearance.ForeColor.IsEmpty) ll.LinkColor = it.Appearance.ForeColor;
                if (it.Appearance.Options.UseFont && it.Appearance.Font != null) ll.Font = it.Appearance.Font;
                ll.LinkClicked += (s, e) => { var lk = (NavBarItemLink)((Control)s).Tag; if (lk.Item.Enabled) lk.Item.RaiseClicked(lk, PointToClient(Cursor.Position)); };
                if (!string.IsNullOrEmpty(it.Hint)) oHint.SetToolTip(ll, it.Hint);
                pnl.Controls.Add(ll);
                Track(ll, g, l, NavBarHitTest.Link);
            }
            pnl.BringToFront();
        }
        void Track(Control c, NavBarGroup g, NavBarItemLink l, NavBarHitTest t)
        {
            dicHits[c] = Tuple.Create(g, l, t);
            if (c.Parent == null) Add(c);
            c.MouseDown += (s, e) => OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, PointToClient(((Control)s).PointToScreen(e.Location)).X, PointToClient(((Control)s).PointToScreen(e.Location)).Y, e.Delta));
            if (t != NavBarHitTest.Link) c.Click += (s, e) => OnClick(e);
        }
        void Add(Control c) { Controls.Add(c); lstMine.Add(c); }

        /// <summary>Mouse-down events carry a DXMouseEventArgs, whose Handled stops the bar's own handling.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var a = e as DXMouseEventArgs ?? DXMouseEventArgs.GetMouseArgs(e);
            base.OnMouseDown(a);
            if (a.Handled || a.Button != MouseButtons.Left) return;
            // The bar's own handling: the expand button toggles the pane, a group header activates
            // (navigation pane) or expands / collapses (explorer bar) its group.
            var hi = CalcHitInfo(a.Location);
            if (hi.HitTest == NavBarHitTest.ExpandButton) OptionsNavPane.NavPaneState = OptionsNavPane.NavPaneState == NavPaneState.Expanded ? NavPaneState.Collapsed : NavPaneState.Expanded;
            else if (hi.HitTest == NavBarHitTest.GroupCaption && hi.Group != null)
            {
                if (!IsPane) hi.Group.Expanded = !hi.Group.Expanded;
                ActiveGroup = hi.Group;
            }
        }

        /// <summary>What is at a point of the control.</summary>
        public NavBarHitInfo CalcHitInfo(Point p)
        {
            // This stub finds the hit from the child controls it created, so it only ever reports
            // ExpandButton, GroupCaption, GroupClient, Link or None. DevExpress works from the
            // painted layout and also tells link caption from link image, and reports scroll
            // buttons and the overflow panel.
            var hi = new ViewInfo.NavBarNavigagationPaneHitInfo { HitPoint = p };
            Control c = GetChildAtPoint(p, GetChildAtPointSkip.Invisible);
            while (c != null)
            {
                if (dicHits.TryGetValue(c, out var t))
                {
                    hi.Group = t.Item1; hi.Link = t.Item2; hi.HitTest = t.Item3;
                    var inner = c.GetChildAtPoint(c.PointToClient(PointToScreen(p)), GetChildAtPointSkip.Invisible);
                    if (inner != null && dicHits.TryGetValue(inner, out var t2)) { hi.Group = t2.Item1; hi.Link = t2.Item2; hi.HitTest = t2.Item3; }
                    break;
                }
                c = c.Parent == this ? null : c.Parent;
            }
            return hi;
        }

        /// <summary>Saves the groups (visible, expanded), items (visible, enabled), the active group and the pane state.</summary>
        public void SaveToXml(string path)
        {
            // The XML written and read here is a small format used only by this stub. DevExpress's
            // SaveToXml writes its full layout in its own serializer format, so neither format is
            // restored by the other.
            var doc = new XmlDocument();
            var root = (XmlElement)doc.AppendChild(doc.CreateElement("NavBar"));
            root.SetAttribute("ActiveGroup", ActiveGroup?.Name ?? ""); root.SetAttribute("NavPaneState", OptionsNavPane.NavPaneState.ToString());
            foreach (var g in Groups) { var e = (XmlElement)root.AppendChild(doc.CreateElement("Group")); e.SetAttribute("Name", g.Name); e.SetAttribute("Visible", g.Visible.ToString()); e.SetAttribute("Expanded", g.Expanded.ToString()); }
            foreach (var i in Items) { var e = (XmlElement)root.AppendChild(doc.CreateElement("Item")); e.SetAttribute("Name", i.Name); e.SetAttribute("Visible", i.Visible.ToString()); e.SetAttribute("Enabled", i.Enabled.ToString()); }
            doc.Save(path);
        }
        public void RestoreFromXml(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            var root = doc.DocumentElement;
            BeginUpdate();
            try
            {
                foreach (XmlElement e in root.SelectNodes("Group")) { var g = Groups[e.GetAttribute("Name")]; if (g == null) continue; g.Visible = e.GetAttribute("Visible") != "False"; g.Expanded = e.GetAttribute("Expanded") == "True"; }
                foreach (XmlElement e in root.SelectNodes("Item")) { var i = Items[e.GetAttribute("Name")]; if (i == null) continue; i.Visible = e.GetAttribute("Visible") != "False"; i.Enabled = e.GetAttribute("Enabled") != "False"; }
                if (Enum.TryParse(root.GetAttribute("NavPaneState"), out NavPaneState st)) OptionsNavPane.NavPaneState = st;
                var ag = Groups[root.GetAttribute("ActiveGroup")];
                if (ag != null) oActive = ag;
            }
            finally { EndUpdate(); }
            ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(ActiveGroup));
        }

        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarGroupEventHandler ActiveGroupChanged;
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>Names a paint style of the nav bar.</summary>
    public class BaseViewInfoRegistrator { }
    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
    /// <summary>
    /// This stub has no layout for this view. Any registrator that is not the navigation pane is
    /// laid out as the explorer bar, unlike DevExpress, where the toolbox view draws groups in its
    /// own style.
    /// </summary>
    public class VSToolBoxViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class NavBarNavigagationPaneHitInfo : NavBarHitInfo { }
}
