// Stand-in for DevExpress.XtraEditors.Repository: the repository items, i.e. the settings and
// events of an editor, shared by a standalone editor and by the grid's / tree's in-place editors.
// Each item creates its editor (CreateEditor) and formats a value for display (DisplayText).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        /// <summary>The editor that owns these properties (a standalone editor), if any.</summary>
        public BaseEdit OwnerEdit { get; internal set; }
        public BaseEdit CreateEditor() { var e = NewEditor(); e.AssignProperties(this); return e; }
        protected virtual BaseEdit NewEditor() => new TextEdit();
        /// <summary>The text a cell shows for a value.</summary>
        public virtual string DisplayText(object value, bool forEdit = false)
        {
            if (value == null || value == DBNull.Value) return NullText ?? "";
            var f = forEdit && EditFormat.FormatType != FormatType.None ? EditFormat : DisplayFormat;
            return f.GetDisplayText(value);
        }

        public event EventHandler EditValueChanged, Click, DoubleClick, Enter, Leave;
        public event MouseEventHandler MouseDown;
        public void RaiseDoubleClick(object s, EventArgs e) => DoubleClick?.Invoke(s, e);
        public void RaiseMouseDown(object s, MouseEventArgs e) => MouseDown?.Invoke(s, e);
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public void RaiseEditValueChanged(object s, EventArgs e) => EditValueChanged?.Invoke(s, e);
        public void RaiseClick(object s, EventArgs e) => Click?.Invoke(s, e);
        public void RaiseEnter(object s, EventArgs e) => Enter?.Invoke(s, e);
        public void RaiseLeave(object s, EventArgs e) => Leave?.Invoke(s, e);
        public void RaiseKeyDown(object s, KeyEventArgs e) => KeyDown?.Invoke(s, e);
        public void RaiseKeyPress(object s, KeyPressEventArgs e) => KeyPress?.Invoke(s, e);
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public MaskProperties Mask { get; } = new MaskProperties();
        protected override BaseEdit NewEditor() => new TextEdit();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis)); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        protected override BaseEdit NewEditor() => new ButtonEdit();
        public event ButtonPressedEventHandler ButtonClick, ButtonPressed;
        public override void BeginInit() { Buttons.bReplaceDefault = true; }
        public override void EndInit() { Buttons.bReplaceDefault = false; }
        public void RaiseButtonClick(object s, ButtonPressedEventArgs e) => ButtonClick?.Invoke(s, e);
        public void RaiseButtonPressed(object s, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(s, e);
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public int DropDownRows { get; set; } = 7;
        public event EventHandler SelectedIndexChanged, SelectedValueChanged;
        public void RaiseSelectedIndexChanged(object s, EventArgs e) => SelectedIndexChanged?.Invoke(s, e);
        public void RaiseSelectedValueChanged(object s, EventArgs e) => SelectedValueChanged?.Invoke(s, e);
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        protected override BaseEdit NewEditor() => new ComboBoxEdit();
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        protected override BaseEdit NewEditor() => new ImageComboBoxEdit();
        public override string DisplayText(object value, bool forEdit = false)
        {
            var i = Items.GetItem(value);
            return i != null ? i.Description : base.DisplayText(value, forEdit);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        RepositoryItemDateEdit oTime;
        /// <summary>Settings of the time part of the drop-down.</summary>
        public RepositoryItemDateEdit VistaTimeProperties => oTime ?? (oTime = new RepositoryItemDateEdit());
        public RepositoryItemDateEdit CalendarTimeProperties => VistaTimeProperties;
        protected override BaseEdit NewEditor() => new DateEdit();
        public override string DisplayText(object value, bool forEdit = false)
        {
            if (value is string sv && DateTime.TryParse(sv, out var dv)) value = dv;
            if (value is DateTime d) { string f = DisplayFormat.FormatString; try { return string.IsNullOrEmpty(f) ? d.ToShortDateString() : d.ToString(f); } catch (FormatException) { return d.ToString(); } }
            return base.DisplayText(value, forEdit);
        }
    }

    /// <summary>
    /// Keeps the single Ellipsis button that RepositoryItemButtonEdit's constructor adds, so a spin
    /// editor here carries an ellipsis button; DevExpress gives RepositoryItemSpinEdit an up/down
    /// spin button instead.
    /// </summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
        protected override BaseEdit NewEditor() => new SpinEdit();
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public bool ShowIcon { get; set; } = true;
        protected override BaseEdit NewEditor() => new MemoExEdit();
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { Buttons.Clear(); }
        public bool SingleClick { get; set; }
        protected override BaseEdit NewEditor() => new HyperLinkEdit();
        public event OpenLinkEventHandler OpenLink;
        public void RaiseOpenLink(object s, OpenLinkEventArgs e) => OpenLink?.Invoke(s, e);
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public string Caption { get; set; } = "";
        protected override BaseEdit NewEditor() => new CheckEdit();
        public event EventHandler CheckedChanged, CheckStateChanged;
        public void RaiseCheckedChanged(object s, EventArgs e) => CheckedChanged?.Invoke(s, e);
        public void RaiseCheckStateChanged(object s, EventArgs e) => CheckStateChanged?.Invoke(s, e);
        /// <summary>Whether a cell value means "checked".</summary>
        public bool IsChecked(object v)
        {
            if (v == null || v == DBNull.Value) return false;
            if (Equals(v, ValueChecked) || v.ToString() == ValueChecked?.ToString()) return true;
            // With the default true / false values, 1 and "1" (as the database holds flags) count as checked.
            if (ValueChecked is bool) { var t = v.ToString(); return t == "1" || t.Equals("true", StringComparison.OrdinalIgnoreCase); }
            return false;
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        protected override BaseEdit NewEditor() => new PictureEdit();
        /// <summary>An Image from an Image or the bytes of an image file.</summary>
        public static Image ToImage(object v)
        {
            if (v is Image im) return im;
            if (v is byte[] b && b.Length > 0) try { return Image.FromStream(new MemoryStream(b)); } catch { }
            return null;
        }
    }

    /// <summary>The repository items of a grid or tree.</summary>
    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public new void AddRange(IEnumerable<RepositoryItem> items) { foreach (var i in items) if (!Contains(i)) Add(i); }
    }
}
