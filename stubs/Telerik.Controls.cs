// Stand-in for Telerik UI for WinForms (Telerik.WinControls, Telerik.WinControls.UI and related
// assemblies), which NuGet does not serve here: the form, buttons, labels, check boxes,
// group box, panel, page view, progress bar, track bar, range selector, radial gauge,
// status strip elements, themes and enums. Each control is a System.Windows.Forms control; only the
// types and members the project calls exist. ThemeName and the theme components are accepted and
// change nothing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls
{
    /// <summary>Visibility of a status strip element.</summary>
    public enum ElementVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>Style of a RadDropDownList: editable text or a fixed list.</summary>
    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }

    /// <summary>The root element settings the designers set; they change nothing.</summary>
    public class RootRadElement
    {
        public bool ApplyShapeToControl { get; set; }
        public Rectangle ControlBounds { get; set; }
        public bool StretchVertically { get; set; }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }

    public enum SortStyle
    {
        None,
        Ascending,
        Descending
    }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>A theme component. Placing it on a form changes nothing.</summary>
    public class Office2013LightTheme : Component
    {
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    /// <summary>Raised by RadDropDownList when its selected index changes.</summary>
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }
}

namespace Telerik.WinControls.UI
{
    internal static class UiThread
    {
        /// <summary>Runs the action on the control's thread (synchronously) when called from another one.</summary>
        public static void Run(Control owner, Action action)
        {
            if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
                owner.Invoke(action);
            else
                action();
        }

        /// <summary>Repaints a control from any thread.</summary>
        public static void Repaint(Control control)
        {
            if (!control.IsHandleCreated) return;
            if (control.InvokeRequired)
                control.BeginInvoke(new Action(control.Invalidate));
            else
                control.Invalidate();
        }
    }

    public class RadForm : Form, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public string ThemeName { get; set; }

        public ContentAlignment ImageAlignment
        {
            get => ImageAlign;
            set => ImageAlign = value;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            AutoSize = true;
        }

        public string ThemeName { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        public ToggleState ToggleState { get; }
    }

    /// <summary>A check box whose state is also a ToggleState; ToggleStateChanged follows every change.</summary>
    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public string ThemeName { get; set; }

        public event StateChangedEventHandler ToggleStateChanged;

        public ToggleState ToggleState
        {
            get => CheckState == CheckState.Checked ? ToggleState.On
                : CheckState == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
            set => CheckState = value == ToggleState.On ? CheckState.Checked
                : value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        // Mono raises CheckedChanged or CheckStateChanged depending on which property changed,
        // so both lead here and each change of state is reported once.
        private ToggleState _reported;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ReportToggleState();
        }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            ReportToggleState();
        }

        private void ReportToggleState()
        {
            var state = ToggleState;
            if (state == _reported) return;
            _reported = state;
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(state));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public string ThemeName { get; set; }

        public string HeaderText
        {
            get => Text;
            set => Text = value;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public string ThemeName { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A progress bar drawn by hand: the bar shows Value1 between 0 and Maximum and the Text in
    /// its middle. Values are kept inside the range. Setters may be called from any thread.
    /// </summary>
    public class RadProgressBar : Control, ISupportInitialize
    {
        private int _maximum = 100;
        private int _value1;

        public RadProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.ControlText;
        }

        public string ThemeName { get; set; }

        public int Maximum
        {
            get => _maximum;
            set
            {
                _maximum = Math.Max(0, value);
                _value1 = Clamp(_value1);
                UiThread.Repaint(this);
            }
        }

        public int Value1
        {
            get => _value1;
            set
            {
                _value1 = Clamp(value);
                UiThread.Repaint(this);
            }
        }

        private int Clamp(int value) => Math.Max(0, Math.Min(_maximum, value));

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            g.Clear(BackColor);
            if (_maximum > 0 && _value1 > 0)
            {
                var w = (int)Math.Round((double)_value1 / _maximum * (Width - 2));
                using (var brush = new SolidBrush(Color.FromArgb(0, 114, 198)))
                    g.FillRectangle(brush, 1, 1, w, Height - 2);
            }

            using (var pen = new Pen(SystemColors.ControlDark))
                g.DrawRectangle(pen, rect);
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Font, rect, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A track bar with float Value, Minimum and Maximum (whole steps).</summary>
    public class RadTrackBar : TrackBar
    {
        public RadTrackBar()
        {
            base.Maximum = 20;
            base.ValueChanged += (s, e) => { if (!_creatingHandle) ValueChanged?.Invoke(this, e); };
        }

        // Mono's TrackBar raises ValueChanged when its window is made, with no change of value;
        // RadTrackBar raises it only when the value changes.
        private bool _creatingHandle;

        public new event EventHandler ValueChanged;

        protected override void OnHandleCreated(EventArgs e)
        {
            _creatingHandle = true;
            try { base.OnHandleCreated(e); }
            finally { _creatingHandle = false; }
        }

        public string ThemeName { get; set; }

        public new float Value
        {
            get => base.Value;
            set => base.Value = Math.Max(base.Minimum, Math.Min(base.Maximum, (int)Math.Round(value)));
        }

        public new float Maximum
        {
            get => base.Maximum;
            set => base.Maximum = (int)Math.Round(value);
        }

        public new float Minimum
        {
            get => base.Minimum;
            set => base.Minimum = (int)Math.Round(value);
        }
    }

    /// <summary>
    /// Selects a range inside 0..100: StartRange and EndRange, each set by the user in its own
    /// spin box. StartRange never exceeds EndRange.
    /// </summary>
    public class RadRangeSelector : UserControl, ISupportInitialize
    {
        private readonly NumericUpDown _start;
        private readonly NumericUpDown _end;

        public RadRangeSelector()
        {
            _start = new NumericUpDown { Minimum = 0, Maximum = 100, DecimalPlaces = 0, Width = 60 };
            _end = new NumericUpDown { Minimum = 0, Maximum = 100, DecimalPlaces = 0, Width = 60, Value = 100 };
            var from = new Label { Text = "From", AutoSize = true, Margin = new Padding(0, 6, 2, 0) };
            var to = new Label { Text = "To", AutoSize = true, Margin = new Padding(6, 6, 2, 0) };
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            flow.Controls.Add(from);
            flow.Controls.Add(_start);
            flow.Controls.Add(to);
            flow.Controls.Add(_end);
            Controls.Add(flow);
            Size = new Size(220, 30);
            _start.ValueChanged += (s, e) => { if (_start.Value > _end.Value) _end.Value = _start.Value; };
            _end.ValueChanged += (s, e) => { if (_end.Value < _start.Value) _start.Value = _end.Value; };
        }

        public string ThemeName { get; set; }

        public float StartRange
        {
            get => (float)_start.Value;
            set => _start.Value = (decimal)Math.Max(0f, Math.Min(100f, value));
        }

        public float EndRange
        {
            get => (float)_end.Value;
            set => _end.Value = (decimal)Math.Max(0f, Math.Min(100f, value));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A page of a RadPageView.</summary>
    public class RadPageViewPage : TabPage
    {
    }

    /// <summary>The pages of a RadPageView, by index or by Name.</summary>
    public class RadPageViewPageCollection
    {
        private readonly RadPageView _owner;

        internal RadPageViewPageCollection(RadPageView owner)
        {
            _owner = owner;
        }

        public RadPageViewPage this[string name]
        {
            get
            {
                foreach (TabPage page in _owner.TabPages)
                    if (page.Name == name)
                        return (RadPageViewPage)page;
                return null;
            }
        }
    }

    /// <summary>
    /// Pages shown as tabs. The user cannot open a disabled page; code can (SelectedPage).
    /// </summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private bool _selectingInCode;

        public RadPageView()
        {
            Pages = new RadPageViewPageCollection(this);
        }

        public string ThemeName { get; set; }

        public RadPageViewPageCollection Pages { get; }

        public RadPageViewPage SelectedPage
        {
            get => SelectedTab as RadPageViewPage;
            set
            {
                _selectingInCode = true;
                try
                {
                    SelectedTab = value;
                }
                finally
                {
                    _selectingInCode = false;
                }
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (!_selectingInCode && e.TabPage != null && !e.TabPage.Enabled)
                e.Cancel = true;
            base.OnSelecting(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A status strip holding RadLabelElement and RadButtonElement items.</summary>
    public class RadStatusStrip : StatusStrip, ISupportInitialize
    {
        public string ThemeName { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A status strip text. Text and Visibility may be set from any thread: the change is made on
    /// the strip's thread. Hidden keeps the item's space and draws nothing; Collapsed removes it.
    /// </summary>
    public class RadLabelElement : ToolStripStatusLabel
    {
        private ElementVisibility _visibility;

        public override string Text
        {
            get => base.Text;
            set => UiThread.Run(Owner, () => base.Text = value);
        }

        public ElementVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                UiThread.Run(Owner, () =>
                {
                    Available = value != ElementVisibility.Collapsed;
                    Invalidate();
                });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_visibility == ElementVisibility.Hidden) return;
            base.OnPaint(e);
        }
    }

    /// <summary>A status strip button; same rules as RadLabelElement for Text and Visibility.</summary>
    public class RadButtonElement : ToolStripButton
    {
        private ElementVisibility _visibility;

        public override string Text
        {
            get => base.Text;
            set => UiThread.Run(Owner, () => base.Text = value);
        }

        public ElementVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                UiThread.Run(Owner, () =>
                {
                    Available = value != ElementVisibility.Collapsed;
                    Enabled = value == ElementVisibility.Visible;
                    Invalidate();
                });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_visibility == ElementVisibility.Hidden) return;
            base.OnPaint(e);
        }
    }
}

namespace Telerik.WinControls.UI.Gauges
{
    /// <summary>
    /// A radial gauge drawn by hand: a 270 degree arc filled up to Value (0..100) with
    /// the value written in its centre.
    /// </summary>
    public class RadRadialGauge : Control, ISupportInitialize
    {
        private float _value;

        public RadRadialGauge()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(150, 150);
        }

        public string ThemeName { get; set; }

        public float Value
        {
            get => _value;
            set
            {
                _value = value;
                UiThread.Repaint(this);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var size = Math.Min(Width, Height) - 20;
            if (size <= 0) return;
            var rect = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            var fraction = Math.Max(0f, Math.Min(1f, _value / 100f));
            using (var back = new Pen(Color.Gainsboro, 10))
                g.DrawArc(back, rect, 135, 270);
            if (fraction > 0)
                using (var fore = new Pen(Color.FromArgb(0, 114, 198), 10))
                    g.DrawArc(fore, rect, 135, 270 * fraction);
            TextRenderer.DrawText(g, _value.ToString("0.##"), Font, rect, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
