using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Support.AngleFormat;
using Calsaria.Support.AngleFormat.TypeConversion;

namespace Calsaria.Support.Controls
{
    /// <summary>
    /// This is a replacement for the default text box. It allows entering and displaying of angle values.
    /// </summary>
    [DefaultEvent("ValueChanged")]
    public class AngleTextBox : TextBox
    {
        #region Private data

        /// <summary>
        /// Set on every text edit and cleared whenever the text is rewritten from the value, so
        /// losing focus only reparses real user edits.
        /// </summary>
        private bool _textChanged;
        private AngleFormatter _angle;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text of the AngleTextBox. Use <see cref="Value"/> to set the value
        /// of the control.
        /// </summary>
        /// <value>The text.</value>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the AngleTextBox. It automatically parses the value string and sets the control
        /// to the given value. All strings are accepted if they contain a reference to an angular unit.
        /// </summary>
        /// <value>The value.</value>
        [Category("Angle Text Box"), Browsable(true)]
        public string Value
        {
            get
            {
                return _angle.ToString();
            }
            set
            {
                // A failed parse leaves the earlier value in place, and it is still clamped and
                // redrawn.
                _angle.TryParseFrom(value);

                // Keep value in bounds
                if (_angle.Value < _minimumValue)
                {
                    // Clamp to the lower bound first, then the upper bound; if the minimum is
                    // greater than the maximum, the maximum wins.
                    _angle.Value = _minimumValue;
                }
                if (_angle.Value > _maximumValue)
                {
                    _angle.Value = _maximumValue;
                }

                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        /// <summary>
        /// The minimum value allowed in this control
        /// </summary>
        /// <value>The minimum value.</value>
        [Category("Angle Text Box"), Browsable(true), DefaultValue(-Math.PI)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double MinimumValue
        {
            get
            {
                return _minimumValue;
            }
            set
            {
                _minimumValue = value;
                // Lowering or raising a bound pulls the current value back inside the new range at
                // once.
                if (this.RadianValue < _minimumValue)
                {
                    RadianValue = _minimumValue;
                }
            }
        }
        private double _minimumValue = -Math.PI;

        /// <summary>
        /// The maximum value allowed in this control
        /// </summary>
        /// <value>The maximum value.</value>
        [Category("Angle Text Box"), Browsable(true), DefaultValue(Math.PI)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double MaximumValue
        {
            get
            {
                return _maximumValue;
            }
            set
            {
                _maximumValue = value;
                if (this.RadianValue > _maximumValue)
                {
                    RadianValue = _maximumValue;
                }
            }
        }
        private double _maximumValue = Math.PI;

        /// <summary>
        /// Gets ar sets the angle/double value in radian
        /// </summary>
        /// <value>The double value in radian</value>
        /// <value>The radian value.</value>
        [Category("Angle Text Box"), Browsable(true), TypeConverter(typeof(DoubleTypeConverter))]
        public double RadianValue
        {
            get
            {
                return _angle.Value;
            }
            set
            {
                // The bounds are in radians, like this value, and are checked after it is set.
                _angle.Value = value;

                // Keep value in bounds
                if (_angle.Value < _minimumValue)
                {
                    _angle.Value = _minimumValue;
                }
                if (_angle.Value > _maximumValue)
                {
                    _angle.Value = _maximumValue;
                }

                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        /// <summary>
        /// Gets or sets the display unit used in presenting the value as a text
        /// </summary>
        /// <value>The display unit.</value>
        [DefaultValue(DisplayUnit.Degree_dms)]
        [Browsable(true), Category("Angle Text Box")]
        public DisplayUnit DisplayUnit
        {
            get
            {
                return _angle.DisplayUnit;
            }
            set
            {
                _angle.DisplayUnit = value;
                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        /// <summary>
        /// Gets or sets the number of leading digits for the display text format.
        /// </summary>
        /// <value>The number of leading digits.</value>
        [DefaultValue(2)]
        [Category("Angle Text Box"), Browsable(true)]
        public int LeadingDigits
        {
            get
            {
                return _angle.FormatSettings.LeadingDigits;
            }
            set
            {
                // The setter replaces the whole struct so that both format strings are rebuilt.
                _angle.FormatSettings = new FormatSettings(value, this.TrailingDigits);
                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        /// <summary>
        /// Gets or sets the number of trailing digits for the display text format.
        /// </summary>
        /// <value>The number of trailing digits.</value>
        [DefaultValue(0)]
        [Category("Angle Text Box"), Browsable(true)]
        public int TrailingDigits
        {
            get
            {
                return _angle.FormatSettings.TrailingDigits;
            }
            set
            {
                _angle.FormatSettings = new FormatSettings(this.LeadingDigits, value);
                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        /// <summary>
        /// Gets or sets the step size for scrolling through this control, e.g. (1, 2, -5, 10).
        /// It may be negative, but not 0
        /// </summary>
        /// <value>The step size.</value>
        [DefaultValue(1)]
        [Category("Angle Text Box"), Browsable(true)]
        public int StepSize
        {
            get
            {
                return _angle.StepSize;
            }
            set
            {
                _angle.StepSize = value;
                this.Text = _angle.ToString();
                _textChanged = false;
            }
        }

        private bool _allowKbdUpDown = true;

        /// <summary>
        /// Gets or sets <strong>true</strong> if using the keyboard up/down arrow keys are allowed for 
        /// increasing/decreasing the value, otherwise <strong>false</strong>. The default is <strong>true</strong>
        /// </summary>
        /// <value>
        /// 	<c>true</c> if up/down keystrokes are allowed, otherwise <c>false</c>.
        /// </value>
        [Category("Angle Text Box"), Browsable(true), DefaultValue(true)]
        public bool AllowKbdUpDown
        {
            get
            {
                return _allowKbdUpDown;
            }
            set
            {
                _allowKbdUpDown = value;
            }
        }

        private bool _allowMouseWheelScroll = true;

        /// <summary>
        /// Gets or sets <strong>true</strong> if scrolling through the mouse wheel changes values in this session.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if mouse wheel scrolling is allowed, otherwise <c>false</c>.
        /// </value>
        [Browsable(true), Category("Angle Text Box"), DefaultValue(true)]
        public bool AllowMouseWheelScroll
        {
            get
            {
                return _allowMouseWheelScroll;
            }
            set
            {
                _allowMouseWheelScroll = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the value has been changed.
        /// </summary>
        [Category("Angle"), Browsable(true)]
        public event EventHandler ValueChanged;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor for Angle text boxes.
        /// </summary>
        public AngleTextBox()
            :base()
        {
            // The monospace font keeps the digits lined up while the value changes.
            this.MinimumSize = new System.Drawing.Size(64, 0);
            this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, this.Font.Size);
            // The box starts at 0 in DMS degrees, which matches the default values of the
            // properties.
            _angle = new AngleFormatter(0, DisplayUnit.Degree_dms);
            this.Text = _angle.ToString();
            _textChanged = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Call this method to parse the text in the text area. This method is usually required when the enter key is
        /// fed. (This is handled automatically by the framework)
        /// The angle value is kept within the valid bounds, passing the valid state events.
        /// </summary>
        public void ParseText()
        {
            OnEditFinished();
        }

        private void OnEditFinished()
        {
            // Text that cannot be parsed is left as typed and raises no event.
            if (_angle.TryParseFrom(Text))
            {
                // Keep value in bounds
                if (_angle.Value < _minimumValue)
                {
                    _angle.Value = _minimumValue;
                }
                if (_angle.Value > _maximumValue)
                {
                    _angle.Value = _maximumValue;
                }

                // Writing Text sets _textChanged through OnTextChanged, so it has to be cleared
                // after that.
                this.Text = _angle.ToString();
                _textChanged = false;
                FireValueChangedEvent();
            }
        }

        #endregion
        #region Extended methods to imitate a standard text box control

        /// <summary>
        /// A kind of pseudo "enter" method is used here. When leaving the control by focus,
        /// the text is parsed and set as angle.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (_textChanged)
            {
                OnEditFinished();
            }
            base.OnLostFocus(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta is used; each wheel notch event moves one step, whatever its
            // size.
            if (AllowMouseWheelScroll && e.Delta > 0)
            {
                _angle.AddStep();

                // Keep value in bounds
                if (_angle.Value < _minimumValue)
                {
                    _angle.Value = _minimumValue;
                }
                if (_angle.Value > _maximumValue)
                {
                    _angle.Value = _maximumValue;
                }

                this.Text = _angle.ToString();
                _textChanged = false;
                FireValueChangedEvent();
            }

            if (AllowMouseWheelScroll && e.Delta < 0)
            {
                _angle.SubtractStep();

                // Keep value in bounds
                if (_angle.Value < _minimumValue)
                {
                    _angle.Value = _minimumValue;
                }
                if (_angle.Value > _maximumValue)
                {
                    _angle.Value = _maximumValue;
                }

                this.Text = _angle.ToString();
                _textChanged = false;
                FireValueChangedEvent();
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    OnEditFinished();
                    // Returning early skips the base handler, so the Enter key never reaches the
                    // TextBox.
                    return;
                // Escape throws away the edit by rewriting the text from the last value that was
                // accepted.
                case Keys.Escape:
                    // If there has occured some change, reset the value to the current one...
                    this.Text = _angle.ToString();
                    _textChanged = false;
                    return;
                // PageUp and PageDown move by the same single step as the arrow keys.
                case Keys.Up:
                case Keys.PageUp:
                    if (this.AllowKbdUpDown)
                    {
                        // Add step size
                        _angle.AddStep();

                        // Keep value in bounds
                        if (_angle.Value < _minimumValue)
                        {
                            _angle.Value = _minimumValue;
                        }
                        if (_angle.Value > _maximumValue)
                        {
                            _angle.Value = _maximumValue;
                        }

                        this.Text = _angle.ToString();
                        _textChanged = false;
                        FireValueChangedEvent();
                    }
                    return;
                case Keys.Down:
                case Keys.PageDown:
                    if (this.AllowKbdUpDown)
                    {
                        // Subtract the step size
                        _angle.SubtractStep();

                        // Keep value in bounds
                        if (_angle.Value < _minimumValue)
                        {
                            _angle.Value = _minimumValue;
                        }
                        if (_angle.Value > _maximumValue)
                        {
                            _angle.Value = _maximumValue;
                        }

                        this.Text = _angle.ToString();
                        _textChanged = false;
                        FireValueChangedEvent();
                    }
                    return;
            }

            // Only keys not handled above reach the base TextBox.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the TextChanged event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            _textChanged = true;
            base.OnTextChanged(e);
        }

        private void FireValueChangedEvent()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
