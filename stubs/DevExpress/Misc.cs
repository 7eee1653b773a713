// Stand-in for DevExpress: DevExpress.Utils (appearances, formats, tool tips, wait dialog),
// DevExpress.Data (sort order, selection events, filter criteria), the digital gauge's settings,
// and the namespaces that the program names only in using directives; built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>How a value is turned into text: FormatType plus a .NET format string.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }
        public string GetDisplayText(object val)
        {
            if (val == null || val == DBNull.Value) return "";
            // Text (as the database gives it) is shown as it is.
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString) || !(val is IFormattable f)) return val.ToString();
            try { return FormatString.Contains("{") ? string.Format(Format, FormatString, val) : f.ToString(FormatString, Format); }
            catch (FormatException) { return val.ToString(); }
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>Colours and font of one element; the controls apply the ones they can show.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class SuperToolTip { }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons b, int clicks, int x, int y, int delta) : base(b, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
            => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public object Object { get; set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control c, Point p) { SelectedControl = c; ControlMousePosition = p; }
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its handler, as the mouse moves over a control, which object is under it and
    /// what text to show; shows that text in a Windows Forms tool tip.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip oTip = new ToolTip();
        readonly List<Control> lstControls = new List<Control>();
        object oLastObject;
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        /// <summary>
        /// Rounded and ShowBeak are only stored in this stub, and the tip is always a plain Windows
        /// Forms tool tip, unlike DevExpress, whose tool tip controller draws rounded corners and a
        /// beak when these are set.
        /// </summary>
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }

        /// <summary>Called by the controls whose ToolTipController is set: mouse moves over src (a part
        /// of c) are reported as moves over c, in c's coordinates.</summary>
        internal void AddClientControl(Control c, Control src)
        {
            if (c == null || lstControls.Contains(c)) return;
            lstControls.Add(c);
            src.MouseMove += (s, e) => OnMove(c, src, c.PointToClient(src.PointToScreen(e.Location)));
            src.MouseLeave += (s, e) => { oTip.Hide(c); oLastObject = null; };
        }

        void OnMove(Control c, Control src, Point p)
        {
            if (GetActiveObjectInfo == null) return;
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(c, p);
            GetActiveObjectInfo(this, e);
            if (e.Info == null || string.IsNullOrEmpty(e.Info.Text)) { oTip.Hide(c); oLastObject = null; return; }
            if (Equals(e.Info.Object, oLastObject)) return;
            oLastObject = e.Info.Object;
            oTip.Show(e.Info.Text, c, p.X + 12, p.Y + 18, 5000);
        }
        protected override void Dispose(bool disposing) { if (disposing) oTip.Dispose(); base.Dispose(disposing); }
    }

}

namespace DevExpress.Utils.Forms
{
    /// <summary>A small top-most window that tells the user to wait (the program names it in an alias only).</summary>
    public class WaitDialogForm : Form
    {
        /// <summary>
        /// The window is only built here and stays hidden until the caller shows it, unlike
        /// DevExpress, whose WaitDialogForm shows itself from its constructor.
        /// </summary>
        public WaitDialogForm(string caption)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow; StartPosition = FormStartPosition.CenterScreen; TopMost = true;
            Size = new Size(280, 90); Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = caption });
        }
    }
}

namespace DevExpress.Utils.Drawing { public class ObjectPainter { } }
namespace DevExpress.Utils.Menu { class MenuPlaceholder { } }
namespace DevExpress.Utils.Controls { interface IXtraResizableControl { } }
namespace DevExpress.Utils.Frames { class NotePanel { } }

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public System.ComponentModel.CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
namespace DevExpress.Data.Filtering
{
    /// <summary>A filter condition, held as its text.</summary>
    public class CriteriaOperator
    {
        readonly string sText;
        protected CriteriaOperator(string s) { sText = s; }
        /// <summary>
        /// In this stub the text is kept exactly as given and the parameters are ignored, unlike
        /// DevExpress, which parses the criteria language, binds the parameters to its ?
        /// placeholders and throws on bad syntax.
        /// </summary>
        public static CriteriaOperator Parse(string s, params object[] p) => string.IsNullOrEmpty(s) ? null : new CriteriaOperator(s);
        public override string ToString() => sText;
        public static string ToString(CriteriaOperator c) => c?.ToString() ?? "";
    }
}
namespace DevExpress.Data.Filtering.Helpers { public enum FilterColumnClauseClass { Generic, String, DateTime, Lookup, Blob } }
namespace DevExpress.Data.Linq { class LinqServerModeSource { } }
namespace DevExpress.Data.Linq.Helpers { class ExpressionEvaluator { } }
namespace DevExpress.PivotGrid { class PivotPlaceholder { } }
namespace DevExpress.PivotGrid.Data { class PivotDataPlaceholder { } }
namespace DevExpress.PivotGrid.ServerMode { class PivotServerModePlaceholder { } }
namespace DevExpress.XtraPivotGrid
{
    public enum PivotChartItemType { RowItem, ColumnItem, CellItem }
    public class PivotCustomChartDataSourceDataEventArgs : EventArgs
    {
        public PivotChartItemType ItemType { get; set; }
        public object Value { get; set; }
    }
}
namespace DevExpress.XtraCharts { class ChartPlaceholder { } }
namespace DevExpress.XtraCharts.Native { class ChartNativePlaceholder { } }
namespace DevExpress.XtraPrinting { class PrintingPlaceholder { } }
namespace DevExpress.XtraVerticalGrid { class VerticalGridPlaceholder { } }
namespace DevExpress.XtraLayout { class LayoutPlaceholder { } }
namespace DevExpress.XtraLayout.Adapters { class LayoutAdaptersPlaceholder { } }
namespace DevExpress.XtraLayout.Customization { class LayoutCustomizationPlaceholder { } }
namespace DevExpress.XtraLayout.Customization.Native { class LayoutCustomizationNativePlaceholder { } }
namespace DevExpress.XtraLayout.Utils { class LayoutUtilsPlaceholder { } }
namespace DevExpress.Skins { class SkinsPlaceholder { } }

namespace DevExpress.LookAndFeel { class LookAndFeelPlaceholder { } }

namespace DevExpress.XtraGauges.Core.Base
{
    public struct PointF2D
    {
        public PointF2D(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
namespace DevExpress.XtraGauges.Core.Drawing
{
    public abstract class BaseShader { }
    public class GrayShader : BaseShader { public GrayShader(string s) { } }
    public class BrushObject { }
    /// <summary>A solid brush given as "Color:Name" or "Color:#AARRGGBB".</summary>
    public class SolidBrushObject : BrushObject
    {
        public SolidBrushObject(string s)
        {
            string c = s.StartsWith("Color:") ? s.Substring(6) : s;
            Color = c.StartsWith("#") ? Color.FromArgb(Convert.ToInt32(c.Substring(1), 16)) : Color.FromName(c);
        }
        public Color Color { get; }
    }
}
namespace DevExpress.XtraGauges.Core.Model
{
    public enum DigitalBackgroundShapeSetType { Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13 }
    public enum DigitalGaugeDisplayMode { SevenSegment, FourteenSegment, Matrix5x8, Matrix8x14 }
}
namespace DevExpress.XtraGauges.Core.Modeling { class ModelingPlaceholder { } }
namespace DevExpress.XtraGauges.Win.Gauges.State { class StatePlaceholder { } }
namespace DevExpress.XtraGauges.Win.Gauges.Digital
{
    using DevExpress.XtraGauges.Core.Base;
    using DevExpress.XtraGauges.Core.Drawing;
    using DevExpress.XtraGauges.Core.Model;

    public class DigitalBackgroundLayerComponent : Component, ISupportInitialize
    {
        public DigitalBackgroundLayerComponent() { }
        public DigitalBackgroundLayerComponent(string name) { Name = name; }
        public string Name { get; set; }
        public PointF2D TopLeft { get; set; }
        public PointF2D BottomRight { get; set; }
        public BaseShader Shader { get; set; }
        public DigitalBackgroundShapeSetType ShapeType { get; set; }
        public int ZOrder { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public class DigitalAppearance { public BrushObject ContentBrush { get; set; } }
    public class DigitalBackgroundLayerCollection : List<DigitalBackgroundLayerComponent> { }

    /// <summary>A digital read-out's settings and text (the program does not host it on a control).</summary>
    public class DigitalGauge : Component, ISupportInitialize
    {
        public string Name { get; set; }
        string sText = "";
        /// <summary>
        /// Setting Text draws nothing in this stub, unlike DevExpress, where the gauge renders its
        /// text inside the gauge control that hosts it.
        /// </summary>
        public string Text { get => sText; set => sText = value ?? ""; }
        public Rectangle Bounds { get; set; }
        public int DigitCount { get; set; }
        public DigitalGaugeDisplayMode DisplayMode { get; set; }
        public DigitalAppearance AppearanceOn { get; } = new DigitalAppearance();
        public DigitalAppearance AppearanceOff { get; } = new DigitalAppearance();
        public DigitalBackgroundLayerCollection BackgroundLayers { get; } = new DigitalBackgroundLayerCollection();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
namespace DevExpress.XtraGauges.Win { class GaugeWinPlaceholder { } }
namespace DevExpress.XtraTab { class TabPlaceholder { } }
namespace DevExpress.XtraTab.Buttons { class TabButtonsPlaceholder { } }
namespace DevExpress.XtraSplashScreen { class SplashScreenPlaceholder { } }
namespace DevExpress.XtraWaitForm { class WaitFormPlaceholder { } }
