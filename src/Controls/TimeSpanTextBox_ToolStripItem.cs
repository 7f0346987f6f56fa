/*
 * Wraps the TimeSpanTextBox user control so it can sit in tool strips, menu strips and context
 * menus. The constructor creates the hosted control and hands it to the ToolStripControlHost base,
 * which exposes it through Control. Every property here reads or writes the matching property of
 * that hosted instance, so clamping, text formatting and checkbox handling all stay in
 * TimeSpanTextBox. The hosted control's ValueChanged and CheckedChanged events are caught and
 * raised again from this item, so subscribers receive the tool strip item as sender rather than
 * the inner control.
 */
namespace Calsaria.Support.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Calsaria.Support.TimeFormat;
    using Calsaria.Support.TimeFormat.TypeConversion;

    /// <summary>
    /// Used for embedding a <code>TimeSpanTextBox</code> in ToolStrips or MenuStrips.
    /// </summary>
    [ToolStripItemDesignerAvailability(
        ToolStripItemDesignerAvailability.ToolStrip |
        ToolStripItemDesignerAvailability.MenuStrip |
        ToolStripItemDesignerAvailability.ContextMenuStrip
    )]
    public class TimeSpanTextBox_ToolStripItem : ToolStripControlHost
    {
        /// <summary>
        /// Property-grid category name; it is the same string TimeSpanTextBox uses, so both show
        /// their settings under one heading.
        /// </summary>
        private const String CategoryTimeSpanTextBox = "Time span text box";

        /// <summary>
        /// The embedded object is of type <code>TimeSpanTextBox</code>
        /// </summary>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        public TimeSpanTextBox TimeSpanTextBox
        {
            get
            {
                // The as-cast returns the instance passed to the base constructor; if Control ever
                // held another type it would give null, and every forwarding property below would
                // throw a NullReferenceException.
                return Control as TimeSpanTextBox;
            }
        }

        /// <see cref="TimeSpanTextBox.Checkable"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(false)]
        public bool Checkable
        {
            get
            {
                return TimeSpanTextBox.Checkable;
            }
            set
            {
                // The hosted setter removes the checkbox, adds it back only when the value is
                // true, and then works out again whether the text box is enabled.
                TimeSpanTextBox.Checkable = value;
            }
        }

        /// <see cref="TimeSpanTextBox.Checked"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return TimeSpanTextBox.Checked;
            }
            set
            {
                // Changing the hosted checkbox fires its CheckedChanged, which updates text box
                // enablement and then reaches RaiseCheckedChangedEvent here.
                TimeSpanTextBox.Checked = value;
            }
        }

        /// <see cref="TimeSpanTextBox.AllowKbdUpDown"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(true)]
        public bool AllowKbdUpDown
        {
            get
            {
                return TimeSpanTextBox.AllowKbdUpDown;
            }
            set
            {
                TimeSpanTextBox.AllowKbdUpDown = value;
            }
        }

        /// <see cref="TimeSpanTextBox.AllowMouseWheelUpDown"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(true)]
        public bool AllowMouseWheelUpDown
        {
            get
            {
                return TimeSpanTextBox.AllowMouseWheelUpDown;
            }
            set
            {
                TimeSpanTextBox.AllowMouseWheelUpDown = value;
            }
        }

        /// <see cref="TimeSpanTextBox.DefaultTimeUnit"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(TimeUnit.Second)]
        public TimeUnit DefaultTimeUnit
        {
            get
            {
                return TimeSpanTextBox.DefaultTimeUnit;
            }
            set
            {
                TimeSpanTextBox.DefaultTimeUnit = value;
            }
        }

        /// <see cref="TimeSpanTextBox.Value"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(0)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long Value
        {
            get
            {
                return TimeSpanTextBox.Value;
            }
            set
            {
                // The hosted setter clamps to [MinimumValue, MaximumValue], reprints the text and
                // raises ValueChanged, which this item forwards; e.g. with MaximumValue set to
                // TimeSpan.TicksPerDay, assigning two days of ticks stores TicksPerDay.
                TimeSpanTextBox.Value = value;
            }
        }

        /// <see cref="TimeSpanTextBox.ValueAsTimeSpan"/>
        [Browsable(false)]
        public TimeSpan ValueAsTimeSpan
        {
            get
            {
                return TimeSpanTextBox.ValueAsTimeSpan;
            }
            set
            {
                // Goes through the hosted ValueAsTimeSpan, which assigns Ticks to Value, so the
                // same clamping, reprinting and event apply.
                TimeSpanTextBox.ValueAsTimeSpan = value;
            }
        }

        /// <see cref="TimeSpanTextBox.MinimumValue"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(-TimeSpan.TicksPerDay)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long MinimumValue
        {
            get
            {
                return TimeSpanTextBox.MinimumValue;
            }
            set
            {
                // Only stores the bound in the hosted control; the current Value is not clamped
                // again until it is next assigned.
                TimeSpanTextBox.MinimumValue = value;
            }
        }

        /// <see cref="TimeSpanTextBox.MaximumValue"/>
        [Browsable(true)]
        [Category(CategoryTimeSpanTextBox)]
        [DefaultValue(TimeSpan.TicksPerDay)]
        [TypeConverter(typeof(LongTypeConversion))]
        public long MaximumValue
        {
            get
            {
                return TimeSpanTextBox.MaximumValue;
            }
            set
            {
                // As with MinimumValue, lowering the maximum leaves a larger current Value in
                // place until the next assignment.
                TimeSpanTextBox.MaximumValue = value;
            }
        }

        public TimeSpanTextBox_ToolStripItem()
            : base(new TimeSpanTextBox())
        {
            // Three pixels on the left and right only; the hosted control's SetBoundsCore always
            // forces its height to 20.
            Padding = new Padding(3, 0, 3, 0);
            TimeSpanTextBox.Dock = DockStyle.Fill;
            TimeSpanTextBox.AutoSize = true;

            // Subscribed once for the item's lifetime; both handlers only re-raise, so anyone
            // attached to the item gets the item as sender.
            TimeSpanTextBox.ValueChanged += this.ValueChangedEventHandler;
            TimeSpanTextBox.CheckedChanged += this.CheckedChangedEventHandler;
        }

        private void ValueChangedEventHandler(object sender, EventArgs e)
        {
            this.RaiseValueChangedEvent();
        }

        /// <summary>
        /// This event is raised when the value of the <code>Value</code> or <code>ValueAsTimeSpan</code>
        /// properties are changed.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises only when at least one handler is attached.
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        private void CheckedChangedEventHandler(object sender, EventArgs e)
        {
            this.RaiseCheckedChangedEvent();
        }

        /// <summary>
        /// This event is raised when the checkbox state changes as when property
        /// <code>Checked</code>.
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Same pattern as RaiseValueChangedEvent, for the checkbox state.
        /// </summary>
        private void RaiseCheckedChangedEvent()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }
    }
}
