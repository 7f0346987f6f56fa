namespace Calsaria.Support.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Calsaria.Support.TimeFormat;
    using Calsaria.Support.TimeFormat.TypeConversion;

    public class TimeSpanTextBox : UserControl
    {
        private const String CategoryTimeSpanTextBox = "Time span text box";

        // This field holds the value of property Checkable
        private bool _checkable;

        // Control contained; textBox holds time spans
        private readonly TextBox _textBox;

        // Control contained; control enabling/disabling (check/uncheck) `textBox'
        private readonly CheckBox _checkbox;

        // This field hold the value of the property Value (a long value)
        private long _ticks;

        // This field hold the value of the property MinimumValue (a long value)
        private long _minimumValue = TimeSpanFormatter.Parse("-1day");

        // This field hold the value of the property MaximumValue (a long value)
        private long _maximumValue = TimeSpanFormatter.Parse("+1day");

        // This fields holds the value of the property DefaultTimeUnit
        private TimeUnit _defaultTimeUnit = TimeUnit.Second;

        public TimeSpanTextBox()
        {
            this.MinimumSize = new Size(72, 0);

            this.AllowKbdUpDown = true;
            this.AllowMouseWheelUpDown = true;

            // Set up the text box
            _textBox = new TextBox();

            _textBox.MinimumSize = new Size(58, 0);
            _textBox.Dock = DockStyle.Fill;
            _textBox.TextChanged += TextChangedEvent;
            _textBox.KeyDown += new KeyEventHandler(this.TextKeyDownEvent);
            _textBox.MouseWheel += new MouseEventHandler(this.TextMouseWheelEvent);
            _textBox.LostFocus += FocusLostEvent;

            // Set up the checkbox
            _checkbox = new CheckBox();
            _checkbox.AutoSize = true;
            _checkbox.Dock = DockStyle.Left;
            _checkbox.CheckedChanged += CheckedChangedEvent;

            // Add the textbox always, and the checkbox et later (checkbox depends
            // on property Checkable
            Controls.Add(_textBox);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize
            Checkable = Checkable; // Force either show or hide the checkbox
            UpdateTextBoxStatus();
            PrintTextFromValue();
        }

        /// <summary>
        /// Event handler that is called when the checkbox is checked or unchecked.
        /// </summary>
        private void CheckedChangedEvent(object sender, EventArgs e)
        {
            UpdateTextBoxStatus();
            FireCheckedChangedEvent();
        }

        /// <summary>
        /// Updates the active state of the textbox in relation to this object an the checkbox (if present)
        /// </summary>
        private void UpdateTextBoxStatus()
        {
            _textBox.Enabled = Checked || !Checkable;
        }

        #region Properties
        /// <summary>
        /// Indicates whether the 'active' checkbox is present. If disabled, the
        /// embedded text box will always be enabled.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(false)]
        public bool Checkable
        {
            get
            {
                return _checkable;
            }
            set
            {
                _checkable = value;

                // Add or remove checkbox
                Controls.Remove(_checkbox);

                if (_checkable)
                {
                    Controls.Add(_checkbox);
                }

                UpdateTextBoxStatus();
            }
        }

        /// <summary>
        /// Controls the checkbox that is optionally provided to turn the control
        /// active/inactive.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return _checkbox.Checked;
            }
            set
            {
                _checkbox.Checked = value;
            }
        }

        /// <summary>
        /// Determines whether up and down key may be used to change the time value.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(true)]
        public bool AllowKbdUpDown { get; set; }

        /// <summary>
        /// Determines whether the mouse wheel may be used to change the time value.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(true)]
        public bool AllowMouseWheelUpDown { get; set; }

        /// <summary>
        /// Determines the time span unit used when parsing text into timespans, and
        /// when no fields are provided.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(TimeUnit.Second)]
        public TimeUnit DefaultTimeUnit
        {
            get
            {
                return _defaultTimeUnit;
            }
            set
            {
                _defaultTimeUnit = value;
            }
        }

        /// <summary>
        /// This event is raised when the value of the <code>Value</code> or <code>ValueAsTimeSpan</code>
        /// properties are changed.
        /// </summary>
        public event EventHandler ValueChanged;

        private void FireValueChangedEvent()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is raised when the checkbox state changes as when property
        /// <code>Checked</code>.
        /// </summary>
        public event EventHandler CheckedChanged;

        private void FireCheckedChangedEvent()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the current value of the time span text box as a number of ticks.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(0)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long Value
        {
            get
            {
                return _ticks;
            }
            set
            {
                _ticks = Math.Min(Math.Max(value, _minimumValue), _maximumValue);
                PrintTextFromValue();
                FireValueChangedEvent();
            }
        }

        /// <summary>
        /// Gets or sets the current value of the time span text box as a time span.
        /// </summary>
        public TimeSpan ValueAsTimeSpan
        {
            get
            {
                return TimeSpan.FromTicks(Value);
            }
            set
            {
                Value = value.Ticks;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value that may be assigned to property <code>Value</code>.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(-TimeSpan.TicksPerDay)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long MinimumValue
        {
            get
            {
                return _minimumValue;
            }
            set
            {
                _minimumValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value that may be assigned to property <code>Value</code>.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(TimeSpan.TicksPerDay)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long MaximumValue
        {
            get
            {
                return _maximumValue;
            }
            set
            {
                _maximumValue = value;
            }
        }
        #endregion

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, 20, specified);
        }

        private void TextKeyDownEvent(object sender, KeyEventArgs e)
        {
            // if up or down key then increment with 1 second
            // others ignore
            e.SuppressKeyPress = true;

            switch (e.KeyCode)
            {
                case Keys.PageUp:
                case Keys.Up:
                    if (AllowKbdUpDown)
                    {
                        Value += TimeSpan.TicksPerSecond;
                        PrintTextFromValue();
                    }
                    break;
                case Keys.PageDown:
                case Keys.Down:
                    if (AllowKbdUpDown)
                    {
                        Value -= TimeSpan.TicksPerSecond;
                        PrintTextFromValue();
                    }
                    break;
                case Keys.Enter:
                    ParseTextToValue();
                    break;

                case Keys.Escape:
                    PrintTextFromValue();
                    break;

                default:
                    e.SuppressKeyPress = false;
                    break;
            }
        }

        private void TextMouseWheelEvent(object sender, MouseEventArgs e)
        {
            if (AllowMouseWheelUpDown && e.Delta > 0)
            {
                Value += TimeSpan.TicksPerSecond;
                PrintTextFromValue();
            }
            if (AllowMouseWheelUpDown && e.Delta < 0)
            {
                Value -= TimeSpan.TicksPerSecond;
                PrintTextFromValue();
            }
        }

        private bool _printing;

        private void TextChangedEvent(object sender, EventArgs e)
        {
            // Can come here as a result of this.ParseTextToValue or this.PrintTextFromValue - if the
            // text has valid format but still is NOT 'legal', then the resulting printed text may not
            // be identical to the text being input from the user.
            //
            // When input from the user, the handler 'FocusLostEvent' is called to fix this,
            // but this cannot cope with paste or programatic change of .Text.
            //
            if (_printing)
            {
                return;
            }
        }

        private void FocusLostEvent(object sender, EventArgs e)
        {
            ParseTextToValue();
        }

        /// <summary>
        /// Parses a text string into it value
        /// </summary>
        /// <returns>True on success; false otherwise</returns>
        private bool ParseTextToValue()
        {
            long v;
            if (TimeSpanFormatter.TryParse(_textBox.Text, DefaultTimeUnit, out v))
            {
                Value = v;
                PrintTextFromValue();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prints the internal value into the texbox
        /// </summary>
        private void PrintTextFromValue()
        {
            _printing = true;
            _textBox.Text = TimeSpanFormatter.ToString(Value, TimeSpanFormatSettings.DefaultTimeSpanFormat);
            _printing = false;
        }
    }
}
