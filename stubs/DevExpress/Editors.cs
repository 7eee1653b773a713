// Stand-in for DevExpress.XtraEditors: the editors (text, button, combo, image combo, check, date,
// spin, memo, hyperlink, picture), buttons, split containers and the editor-side types of
// XtraEditors.Controls, built on Windows Forms controls. Their settings and events live in
// their Properties (a repository item, see Repository.cs), as the grid's in-place editors share them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Delete, OK, Plus, Minus, Redo, Undo, Search, Clear, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Flat, HotFlat, UltraFlat, Simple, Office2003, Style3D }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }

    /// <summary>A button shown at the right of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// Only kind, caption, width, enabled, visible, image and tag are kept in this stub;
        /// isLeft, the image location, shortcut, appearance, tool tip, super tip and transparency
        /// flag are ignored, while DevExpress applies them to the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; Image = image; Tag = tag; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, true) { }
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Image Image { get; set; }
        public object Tag { get; set; }
        public int Index { get; internal set; }
        /// <summary>The text drawn on the button for its kind.</summary>
        internal string Glyph => !string.IsNullOrEmpty(Caption) ? Caption : Kind == ButtonPredefines.Ellipsis ? "..." :
            Kind == ButtonPredefines.Combo || Kind == ButtonPredefines.DropDown || Kind == ButtonPredefines.Down ? "v" :
            Kind == ButtonPredefines.Close || Kind == ButtonPredefines.Delete || Kind == ButtonPredefines.Clear ? "x" :
            Kind == ButtonPredefines.Plus ? "+" : Kind == ButtonPredefines.Minus ? "-" : Kind == ButtonPredefines.OK ? "OK" : "...";
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public new void Add(EditorButton b) { b.Index = Count; base.Add(b); }
        /// <summary>Set while the owner initialises: the designer's list replaces the default button.</summary>
        internal bool bReplaceDefault;
        public new void AddRange(IEnumerable<EditorButton> bs) { if (bReplaceDefault) Clear(); bReplaceDefault = false; foreach (var b in bs) Add(b); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object link) { EditValue = link; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>An item of an image combo box: the shown Description, the stored Value and an image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; Description = value?.ToString(); }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description ?? "";
    }

    public class ComboBoxItemCollection : List<object>
    {
        public void AddRange(object[] items) { base.AddRange(items); }
    }
    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void AddRange(object[] items) { foreach (var o in items) Add(o as ImageComboBoxItem ?? new ImageComboBoxItem(o)); }
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (var i in this) if (Equals(i.Value, value) || (i.Value != null && value != null && i.Value.ToString() == value.ToString())) return i;
            return null;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    /// <summary>Base of all editors: an EditValue shown by an inner Windows Forms control.
    /// Its events are those of its Properties, raised with the editor as sender.</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control
    {
        RepositoryItem oProps;
        protected object oValue;
        protected bool bSetting;
        public BaseEdit() { Size = new Size(100, 20); }

        public RepositoryItem Properties
        {
            get { if (oProps == null) { oProps = CreateRepositoryItem(); oProps.OwnerEdit = this; } return oProps; }
        }
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        /// <summary>Makes this editor show and raise the events of a grid's repository item.</summary>
        public virtual void AssignProperties(RepositoryItem item) { oProps = item; ApplyProperties(); }
        protected virtual void ApplyProperties() { }

        public virtual object EditValue
        {
            get => oValue;
            set
            {
                if (Equals(oValue, value)) { ShowValue(); return; }
                oValue = value; ShowValue();
                Properties.RaiseEditValueChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>Shows EditValue in the inner control.</summary>
        protected virtual void ShowValue() { }
        /// <summary>Called by the inner control when the user changed the value.</summary>
        protected void UserChanged(object v) { if (bSetting) return; bSetting = true; try { EditValue = v; } finally { bSetting = false; } }
        public override string Text { get => Properties.DisplayText(EditValue); set => EditValue = value; }
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }

        public event EventHandler EditValueChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }

        /// <summary>Forwards the inner control's input events to this editor and to its Properties.</summary>
        protected void Hook(Control c)
        {
            c.Dock = DockStyle.Fill;
            c.KeyDown += (s, e) => { OnKeyDown(e); Properties.RaiseKeyDown(this, e); };
            c.KeyPress += (s, e) => { OnKeyPress(e); Properties.RaiseKeyPress(this, e); };
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.Click += (s, e) => { OnClick(e); Properties.RaiseClick(this, e); };
            c.DoubleClick += (s, e) => { OnDoubleClick(e); Properties.RaiseDoubleClick(this, e); };
            c.MouseDown += (s, e) => { OnMouseDown(e); Properties.RaiseMouseDown(this, e); };
            c.MouseUp += (s, e) => OnMouseUp(e);
            c.MouseMove += (s, e) => OnMouseMove(e);
            c.Enter += (s, e) => { Properties.RaiseEnter(this, e); };
            c.Leave += (s, e) => { Properties.RaiseLeave(this, e); };
            Controls.Add(c);
        }
    }

    /// <summary>A one-line text editor.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox txt = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        public TextEdit()
        {
            txt.TextChanged += (s, e) => { if (!bSetting) UserChanged(txt.Text); OnTextChanged(e); };
            Hook(txt);
        }
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        protected override void ShowValue() { bool b = bSetting; bSetting = true; try { string s = Properties.DisplayText(oValue, true); if (txt.Text != s) txt.Text = s; } finally { bSetting = b; } }
        protected override void ApplyProperties() { txt.ReadOnly = Properties.ReadOnly; if (Properties.MaxLength > 0) txt.MaxLength = Properties.MaxLength; }
        public override string Text { get => txt.Text; set => EditValue = value; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); txt.Focus(); }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { txt.Multiline = true; txt.ScrollBars = ScrollBars.Vertical; }
    }

    /// <summary>A text editor with buttons (Properties.Buttons, in their order) at its right; raises ButtonClick. A button shows its Image only for Kind Glyph, as DevExpress draws it.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.LeftToRight, WrapContents = false, Margin = Padding.Empty };
        public ButtonEdit() { Controls.Add(pnlButtons); pnlButtons.SendToBack(); txt.BringToFront(); }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        protected override void OnCreateControl() { base.OnCreateControl(); ApplyProperties(); }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            txt.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            pnlButtons.Controls.Clear();
            foreach (var b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var btn = new Button { Text = b.Image == null || b.Kind != ButtonPredefines.Glyph ? b.Glyph : "", Image = b.Kind == ButtonPredefines.Glyph ? b.Image : null, Enabled = b.Enabled, Width = b.Width > 0 ? b.Width : 24, Height = Math.Max(20, Height), Margin = Padding.Empty, Padding = Padding.Empty, Tag = b, Font = new Font(Font.FontFamily, 7f) };
                btn.Click += (s, e) => PerformClick((EditorButton)((Control)s).Tag);
                pnlButtons.Controls.Add(btn);
            }
        }
        /// <summary>Raises ButtonPressed and ButtonClick for a button.</summary>
        internal void PerformClick(EditorButton b)
        {
            Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(b));
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(b));
        }
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }
    }

    /// <summary>A hyperlink editor: clicking the text raises OpenLink, then opens the link unless handled.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            txt.ForeColor = Color.Blue; txt.Font = new Font(txt.Font, FontStyle.Underline); txt.Cursor = Cursors.Hand; txt.ReadOnly = true;
            txt.Click += (s, e) => { if (Properties.SingleClick) ShowLink(); };
            txt.DoubleClick += (s, e) => { if (!Properties.SingleClick) ShowLink(); };
        }
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();
        internal void ShowLink()
        {
            var e = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, e);
            if (!e.Handled && e.EditValue != null && e.EditValue.ToString().Length > 0)
                try { System.Diagnostics.Process.Start(e.EditValue.ToString()); } catch { }
        }
        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }
    }

    /// <summary>A drop-down list editor; the text can be typed unless TextEditStyle disables it.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        protected readonly ComboBox cbo = new ComboBox();
        public ComboBoxEdit()
        {
            cbo.SelectedIndexChanged += (s, e) => { if (!bSetting) { UserChanged(ItemValue(cbo.SelectedItem)); Properties.RaiseSelectedIndexChanged(this, e); Properties.RaiseSelectedValueChanged(this, e); } };
            cbo.TextChanged += (s, e) => { if (!bSetting && cbo.DropDownStyle == ComboBoxStyle.DropDown && cbo.SelectedIndex < 0) UserChanged(cbo.Text); };
            cbo.DropDown += (s, e) => Fill();
            Hook(cbo);
        }
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        protected virtual object ItemValue(object item) => item;
        protected virtual IList Items => Properties.Items;
        protected override void OnCreateControl() { base.OnCreateControl(); ApplyProperties(); }
        protected override void ApplyProperties()
        {
            cbo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            cbo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            Fill();
        }
        void Fill()
        {
            bool b = bSetting; bSetting = true;
            try { cbo.Items.Clear(); foreach (var o in Items) cbo.Items.Add(o); } finally { bSetting = b; }
            ShowValue();
        }
        protected override void ShowValue()
        {
            bool b = bSetting; bSetting = true;
            try
            {
                int i = -1;
                for (int n = 0; n < cbo.Items.Count; n++) if (Equals(ItemValue(cbo.Items[n])?.ToString(), oValue?.ToString())) { i = n; break; }
                if (i >= 0) cbo.SelectedIndex = i;
                else if (cbo.DropDownStyle == ComboBoxStyle.DropDown) cbo.Text = oValue?.ToString() ?? "";
                else cbo.SelectedIndex = -1;
            }
            finally { bSetting = b; }
        }
        public override string Text { get => cbo.Text; set => EditValue = value; }
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }
    }

    /// <summary>A combo box whose items show a Description and store a Value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
        /// <summary>
        /// Items show only their Description in this stub, and ImageIndex draws no image, unlike
        /// DevExpress, which draws each item's image beside its text.
        /// </summary>
        protected override object ItemValue(object item) => (item as ImageComboBoxItem)?.Value;
        protected override IList Items => Properties.Items;
        protected override void ApplyProperties() { base.ApplyProperties(); cbo.DropDownStyle = ComboBoxStyle.DropDownList; }
    }

    /// <summary>A date editor.</summary>
    public class DateEdit : BaseEdit
    {
        /// <summary>
        /// A null value shows as an unchecked check box in this stub, through ShowCheckBox, where a
        /// DevExpress DateEdit shows an empty text box.
        /// </summary>
        readonly DateTimePicker dtp = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short };
        public DateEdit()
        {
            dtp.ValueChanged += (s, e) => { if (!bSetting) UserChanged(dtp.Checked ? (object)dtp.Value : null); };
            Hook(dtp);
        }
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        protected override void ApplyProperties()
        {
            string f = Properties.EditFormat.FormatString;
            if (string.IsNullOrEmpty(f)) f = Properties.Mask.EditMask;
            if (!string.IsNullOrEmpty(f) && f.Length > 1) { dtp.Format = DateTimePickerFormat.Custom; dtp.CustomFormat = f; }
        }
        protected override void ShowValue()
        {
            bool b = bSetting; bSetting = true;
            try
            {
                if (oValue is DateTime d) { dtp.Value = d; dtp.Checked = true; }
                else if (oValue != null && DateTime.TryParse(oValue.ToString(), out var d2)) { dtp.Value = d2; dtp.Checked = true; }
                else dtp.Checked = false;
            }
            finally { bSetting = b; }
        }
        public DateTime DateTime { get => oValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        public RepositoryItemDateEdit CalendarTimeProperties => Properties.VistaTimeProperties;
    }

    /// <summary>A numeric editor with up/down buttons.</summary>
    public class SpinEdit : BaseEdit
    {
        readonly NumericUpDown num = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
        public SpinEdit()
        {
            num.ValueChanged += (s, e) => { if (!bSetting) UserChanged(num.Value); };
            Hook(num);
        }
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        protected override void ApplyProperties()
        {
            if (Properties.MaxValue > Properties.MinValue) { num.Minimum = Properties.MinValue; num.Maximum = Properties.MaxValue; }
            // The shown decimals are a fixed value in this stub, two for float values and none
            // otherwise, while DevExpress formats the number by the editor's mask.
            num.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
        }
        protected override void ShowValue()
        {
            bool b = bSetting; bSetting = true;
            try { decimal d; if (oValue != null && decimal.TryParse(oValue.ToString(), out d)) num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, d)); }
            finally { bSetting = b; }
        }
        public decimal Value { get { decimal d; return oValue != null && decimal.TryParse(oValue.ToString(), out d) ? d : 0; } set => EditValue = value; }
    }

    /// <summary>A check box whose EditValue is ValueChecked / ValueUnchecked / ValueGrayed.</summary>
    public class CheckEdit : BaseEdit
    {
        readonly CheckBox chk = new CheckBox();
        public CheckEdit()
        {
            chk.CheckStateChanged += (s, e) =>
            {
                if (bSetting) return;
                var p = Properties;
                UserChanged(chk.CheckState == CheckState.Checked ? p.ValueChecked : chk.CheckState == CheckState.Unchecked ? p.ValueUnchecked : p.ValueGrayed);
            };
            Hook(chk);
        }
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        protected override void ApplyProperties() { chk.ThreeState = Properties.AllowGrayed; chk.Text = Properties.Caption; }
        public override object EditValue
        {
            get => oValue;
            set
            {
                var old = CheckState;
                base.EditValue = value;
                if (CheckState != old)
                {
                    Properties.RaiseCheckedChanged(this, EventArgs.Empty);
                    Properties.RaiseCheckStateChanged(this, EventArgs.Empty);
                }
            }
        }
        protected override void ShowValue() { bool b = bSetting; bSetting = true; try { chk.CheckState = CheckState; } finally { bSetting = b; } }
        public CheckState CheckState
        {
            get
            {
                var p = Properties;
                if (Same(oValue, p.ValueChecked)) return CheckState.Checked;
                if (Same(oValue, p.ValueUnchecked)) return CheckState.Unchecked;
                if (p.IsChecked(oValue)) return CheckState.Checked;
                if (p.ValueChecked is bool && oValue != null && oValue != DBNull.Value) return CheckState.Unchecked;
                return p.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
            }
            set => EditValue = value == CheckState.Checked ? Properties.ValueChecked : value == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed;
        }
        static bool Same(object a, object b) => Equals(a, b) || (a != null && b != null && a.ToString() == b.ToString());
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public override string Text { get => chk.Text; set { chk.Text = value; Properties.Caption = value; } }
        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }
    }

    /// <summary>An image viewer.</summary>
    public class PictureEdit : BaseEdit
    {
        /// <summary>
        /// The image is only shown in this stub; a DevExpress PictureEdit also offers its context
        /// menu to load, copy, paste or clear the image.
        /// </summary>
        readonly PictureBox pic = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        public PictureEdit() { Hook(pic); }
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        protected override void ShowValue() { pic.Image = RepositoryItemPictureEdit.ToImage(oValue); }
    }

    /// <summary>A memo editor shown in a drop-down; here a multi-line text box.</summary>
    public class MemoExEdit : MemoEdit
    {
        public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoExEdit();
    }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
        /// <summary>
        /// ButtonStyle and Appearance are only stored in this stub and the button draws as a plain
        /// Windows Forms button, while DevExpress paints it with both.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel : Panel { }

    /// <summary>Two panels side by side (or one above the other when Horizontal is false), with a
    /// splitter between them.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly SplitContainer spl = new SplitContainer { Dock = DockStyle.Fill };
        int iPos = -1;
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill }; Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            spl.Panel1.Controls.Add(Panel1); spl.Panel2.Controls.Add(Panel2);
            spl.SplitterMoved += (s, e) => iPos = spl.SplitterDistance;
            Controls.Add(spl);
        }
        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public bool Horizontal { get => spl.Orientation == Orientation.Vertical; set => spl.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public int SplitterPosition
        {
            get => iPos >= 0 ? iPos : spl.SplitterDistance;
            set { iPos = value; ApplyPos(); }
        }
        void ApplyPos()
        {
            int max = (Horizontal ? spl.Width : spl.Height) - spl.Panel2MinSize - spl.SplitterWidth;
            if (iPos > spl.Panel1MinSize && iPos < max) try { spl.SplitterDistance = iPos; } catch { }
        }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (iPos >= 0) ApplyPos(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A splitter bar.</summary>
    public class SplitterControl : Splitter { }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
    /// <summary>
    /// Only stored in this stub: no editor restricts input by the mask, and DateEdit alone reads
    /// EditMask, as its date format when EditFormat has none, whereas DevExpress editors enforce
    /// the mask while typing.
    /// </summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
    }
}
namespace DevExpress.XtraEditors.ViewInfo { class EditorViewInfoPlaceholder { } }

namespace DevExpress.XtraEditors.DXErrorProvider { class ErrorProviderPlaceholder { } }
