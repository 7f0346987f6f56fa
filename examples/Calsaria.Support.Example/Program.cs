/*
 * Builds one form with an angle box, a checkable time span box and a tool strip holding the
 * tool-strip forms of both boxes, then runs the message loop until the form closes. Every
 * ValueChanged handler prints the new value to the console. Time span values are ticks, so they go
 * through TimeSpanFormatter to become readable text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Support.Controls;
using Calsaria.Support.TimeFormat;

namespace Calsaria.Support.Example
{
    /// <summary>
    /// Shows the library's angle and time span boxes on one form and writes each new value to the
    /// console.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            AngleTextBox angleTextBox = new AngleTextBox();
            angleTextBox.SetBounds(10, 40, 200, 20);
            angleTextBox.ValueChanged += (sender, e) => Console.WriteLine("angle: " + angleTextBox.Value);

            TimeSpanTextBox timeSpanTextBox = new TimeSpanTextBox();
            timeSpanTextBox.SetBounds(10, 70, 200, 20);
            // With Checkable set, the box gets a checkbox, and its text stays disabled until that
            // is checked.
            timeSpanTextBox.Checkable = true;
            timeSpanTextBox.ValueChanged += (sender, e) => Console.WriteLine("time span: " + TimeSpanFormatter.ToString(timeSpanTextBox.Value));

            AngleTextBox_ToolStripItem angleItem = new AngleTextBox_ToolStripItem();
            angleItem.ValueChanged += (sender, e) => Console.WriteLine("tool strip angle: " + angleItem.AngleTextBox.Value);

            TimeSpanTextBox_ToolStripItem timeSpanItem = new TimeSpanTextBox_ToolStripItem();
            timeSpanItem.ValueChanged += (sender, e) => Console.WriteLine("tool strip time span: " + TimeSpanFormatter.ToString(timeSpanItem.Value));

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(angleItem);
            toolStrip.Items.Add(timeSpanItem);

            Form form = new Form();
            form.Text = "Calsaria.Support example";
            // Manual start position makes the form open at Location instead of where Windows would
            // place it.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(0, 0);
            form.Controls.Add(angleTextBox);
            form.Controls.Add(timeSpanTextBox);
            form.Controls.Add(toolStrip);
            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}
