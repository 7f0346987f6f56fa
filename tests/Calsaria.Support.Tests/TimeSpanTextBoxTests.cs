/*
 * Drives TimeSpanTextBox through its inner text box, Controls[0]: a test sets that box's text and
 * invokes OnKeyDown with the helper from AngleTextBoxTests. Counts ValueChanged and CheckedChanged
 * raises. Covers parsing with a default unit and clamping, stepping keys, Escape, the optional
 * checkbox, and the tool-strip item passing its value and events on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Support.Controls;
using Calsaria.Support.TimeFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// TimeSpanTextBox and its tool-strip item, driven through the inner text box's key handler.
    /// </summary>
    public class TimeSpanTextBoxTests
    {
        private int _valueChanged;
        private int _checkedChanged;
        private object _sender;

        private TimeSpanTextBox NewBox()
        {
            TimeSpanTextBox box = new TimeSpanTextBox();
            box.ValueChanged += (sender, e) => _valueChanged++;
            box.CheckedChanged += (sender, e) => _checkedChanged++;
            return box;
        }

        private static void Type(TimeSpanTextBox box, string text, Keys key)
        {
            // The text box stays at index 0 even after Checkable adds a second control.
            box.Controls[0].Text = text;
            AngleTextBoxTests.Press(box.Controls[0], key);
        }

        [Fact]
        public void ParsesTypedText()
        {
            TimeSpanTextBox box = NewBox();
            // A bare number is read in the default unit, seconds here: 90 s is 900000000 ticks,
            // shown again as "1 min 30 sec".
            Type(box, "90", Keys.Enter);
            Assert.Equal(900000000L, box.Value);
            Assert.Equal("1 min 30 sec", box.Controls[0].Text);
            Assert.Equal(1, _valueChanged);

            // With minutes as the default unit, "2" becomes 2 minutes.
            box.DefaultTimeUnit = TimeUnit.Minute;
            Type(box, "2", Keys.Enter);
            Assert.Equal(TimeSpan.FromMinutes(2), box.ValueAsTimeSpan);

            // Three days is cut to one day, the maximum this box holds when none is set.
            Type(box, "3d", Keys.Enter);
            Assert.Equal(TimeSpan.TicksPerDay, box.Value);
            // The minimum is -1 min, so "-1h" is cut to -1 min.
            box.MinimumValue = -TimeSpan.TicksPerMinute;
            Type(box, "-1h", Keys.Enter);
            Assert.Equal(-TimeSpan.TicksPerMinute, box.Value);

            // Text that does not parse keeps the value and raises no event; the four raises come
            // from 90, 2, 3d and -1h.
            Type(box, "soon", Keys.Enter);
            Assert.Equal(-TimeSpan.TicksPerMinute, box.Value);
            Assert.Equal(4, _valueChanged);
        }

        [Fact]
        public void KeysStepAndEscapeRestores()
        {
            TimeSpanTextBox box = NewBox();
            box.Value = TimeSpan.TicksPerMinute;
            // Up steps by one second: 1 min becomes 1 min 1 sec.
            Type(box, "1 min", Keys.Up);
            Assert.Equal("1 min 1 sec", box.Controls[0].Text);
            Type(box, "1 min 1 sec", Keys.PageDown);
            Type(box, "1 min", Keys.Down);
            Assert.Equal("59 sec", box.Controls[0].Text);

            // Escape throws away the typed text and shows the held value again.
            Type(box, "typed", Keys.Escape);
            Assert.Equal("59 sec", box.Controls[0].Text);

            box.AllowKbdUpDown = false;
            Type(box, "59 sec", Keys.Up);
            Assert.Equal(59 * TimeSpan.TicksPerSecond, box.Value);
            // Four raises: setting Value, then Up, PageDown and Down. Escape and a disabled Up add
            // none.
            Assert.Equal(4, _valueChanged);
        }

        [Fact]
        public void CheckboxEnablesTheText()
        {
            TimeSpanTextBox box = NewBox();
            Assert.True(box.Controls[0].Enabled);
            // Checkable adds a checkbox as a second control, and the text is disabled while it is
            // unchecked.
            box.Checkable = true;
            Assert.Equal(2, box.Controls.Count);
            Assert.False(box.Controls[0].Enabled);

            box.Checked = true;
            Assert.True(box.Controls[0].Enabled);
            // Setting Checked raises CheckedChanged once.
            Assert.Equal(1, _checkedChanged);
            // The designer saves what differs from the declared default.
            Assert.True(TypeDescriptor.GetProperties(box)["Checked"].ShouldSerializeValue(box));
        }

        [Fact]
        public void ToolStripItemPassesValueAndEventsOn()
        {
            TimeSpanTextBox_ToolStripItem item = new TimeSpanTextBox_ToolStripItem();
            item.ValueChanged += (sender, e) => { _valueChanged++; _sender = sender; };
            item.CheckedChanged += (sender, e) => { _checkedChanged++; Assert.Same(item, sender); };
            // Value set on the item reaches the inner box, and the event's sender is the item.
            item.Value = TimeSpan.TicksPerHour;
            Assert.Equal(TimeSpan.TicksPerHour, item.TimeSpanTextBox.Value);
            Assert.Same(item, _sender);

            item.Checkable = true;
            item.Checked = true;
            // Turning on Checkable and Checked does not raise ValueChanged.
            Assert.Equal(1, _valueChanged);
            Assert.Equal(1, _checkedChanged);
        }
    }
}
