/*
 * Drives AngleTextBox by invoking its protected OnKeyDown and OnMouseWheel through reflection,
 * with no window messages, and counts ValueChanged raises. Covers how Value is shown, parsing on
 * Return with clamping to MinimumValue and MaximumValue, Escape restoring the text, stepping by
 * keys and wheel with their switches, and the tool-strip item. The assembly attribute runs all
 * test classes of this assembly one after another.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Support.AngleFormat;
using Calsaria.Support.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// AngleTextBox and its tool-strip item, driven through their own key and wheel handlers.
    /// </summary>
    public class AngleTextBoxTests
    {
        /// <summary>
        /// Counts ValueChanged raises; _sender keeps the sender of the last one.
        /// </summary>
        private int _valueChanged;
        private object _sender;

        internal static void Raise(Control control, string handler, EventArgs e)
        {
            // The MethodInfo comes from Control, but Invoke on a virtual method dispatches to the
            // box's override.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        internal static void Press(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        private AngleTextBox NewBox()
        {
            AngleTextBox box = new AngleTextBox();
            box.CreateControl();
            // Value takes text; "12°30'" is read as DMS and shown as +12°30'00".
            box.Value = "12°30'";
            // The handler is attached after Value is set, so the setup itself is not counted.
            box.ValueChanged += (sender, e) => { _valueChanged++; _sender = sender; };
            return box;
        }

        [Fact]
        public void ShowsTheValueAndParsesTypedText()
        {
            AngleTextBox fresh = new AngleTextBox();
            // A fresh box shows exactly its Value text.
            Assert.Equal(fresh.Value, fresh.Text);
            AngleTextBox box = NewBox();
            Assert.Equal("+12°30'00\" [deg]", box.Text);
            // A maximum of π/2 is 90 degrees, so "100 deg" is cut to +90°00'00".
            box.MaximumValue = Math.PI / 2;
            box.MinimumValue = -0.05;

            box.Text = "100 deg";
            Press(box, Keys.Return);
            Assert.Equal("+90°00'00\" [deg]", box.Text);
            Assert.Equal(1, _valueChanged);
            // -0.1 rad is below the minimum of -0.05, so the value becomes exactly -0.05.
            box.Text = "-0.1 rad";
            Press(box, Keys.Return);
            Assert.Equal(-0.05, box.RadianValue);
            Assert.Equal(2, _valueChanged);

            box.DisplayUnit = DisplayUnit.Gradian;
            // "xyz" does not parse, so -0.05 rad is kept and shown in gon: -0.05·200/π = -3.18,
            // shown as -03.
            box.Value = "xyz";
            Assert.Equal("-03 [gon]", box.Text);
        }

        [Fact]
        public void EscapeAndTextThatDoesNotParse()
        {
            AngleTextBox box = NewBox();
            box.Text = "abc";
            // Text that does not parse stays in the box and raises no event.
            Press(box, Keys.Return);
            Assert.Equal("abc", box.Text);
            Assert.Equal(0, _valueChanged);

            // Escape replaces the typed text with the text of the held value.
            Press(box, Keys.Escape);
            Assert.Equal("+12°30'00\" [deg]", box.Text);
        }

        [Fact]
        public void KeysStepByStepSize()
        {
            AngleTextBox box = NewBox();
            // In DMS, step size 5 steps by 5 seconds.
            box.StepSize = 5;
            Press(box, Keys.Up);
            Assert.Equal("+12°30'05\" [deg]", box.Text);
            // Ending at 10" after two PageUps and one Down means PageUp and PageDown step by 5"
            // here, the same as Up and Down.
            Press(box, Keys.PageUp);
            Press(box, Keys.PageUp);
            Press(box, Keys.Down);
            Assert.Equal("+12°30'10\" [deg]", box.Text);
            Press(box, Keys.PageDown);
            Assert.Equal("+12°30'05\" [deg]", box.Text);
            // Five raises: Up, two PageUps, Down and PageDown.
            Assert.Equal(5, _valueChanged);

            box.AllowKbdUpDown = false;
            Press(box, Keys.Up);
            Press(box, Keys.Down);
            Assert.Equal("+12°30'05\" [deg]", box.Text);
            Assert.Equal(5, _valueChanged);
        }

        [Fact]
        public void MouseWheelSteps()
        {
            AngleTextBox box = NewBox();
            // A delta of 120 is one wheel notch, one step of 1" at the default step size.
            Raise(box, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal("+12°30'01\" [deg]", box.Text);
            Raise(box, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Raise(box, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal("+12°29'59\" [deg]", box.Text);
            Assert.Equal(3, _valueChanged);

            box.AllowMouseWheelScroll = false;
            Raise(box, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal("+12°29'59\" [deg]", box.Text);
            Assert.Equal(3, _valueChanged);
        }

        [Fact]
        public void ToolStripItemParsesItsText()
        {
            AngleTextBox_ToolStripItem item = new AngleTextBox_ToolStripItem();
            item.ValueChanged += (sender, e) => { _valueChanged++; _sender = sender; };
            // The item's Text setter parses the text: 10 gon is 9 degrees, shown in the inner
            // box's DMS unit.
            item.Text = "10 gon";
            Assert.Equal("+09°00'00\" [deg]", item.AngleTextBox.Value);
            Assert.Equal(1, _valueChanged);
            // The event's sender is the item, not its inner box.
            Assert.Same(item, _sender);
        }
    }
}
