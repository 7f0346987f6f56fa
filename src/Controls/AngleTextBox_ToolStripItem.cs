using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calsaria.Support.AngleFormat;
using System.Windows.Forms.Design;

namespace Calsaria.Support.Controls
{
    /// <summary>
    /// Adapter to embed an angle text box into a tool strip control.
    /// </summary>
    [ToolStripItemDesignerAvailabilityAttribute(ToolStripItemDesignerAvailability.ContextMenuStrip |
        ToolStripItemDesignerAvailability.MenuStrip |
        ToolStripItemDesignerAvailability.ToolStrip)]
    public class AngleTextBox_ToolStripItem : ToolStripControlHost
    {
        /// <summary>
        /// The property grid category of this item's own properties.
        /// </summary>
        const string CategoryAngleTextBox = "Angle text box";

        /// <summary>
        /// Gets a reference to the former inner control of this tool strip control object.
        /// </summary>
        /// <value>The angle text box.</value>
        [Category(CategoryAngleTextBox), Browsable(true)]
        public AngleTextBox AngleTextBox
        {
            // The cast returns null only if the hosted control has been replaced; the constructor
            // always hosts an AngleTextBox.
            get { return Control as AngleTextBox; }
        }

        /// <summary>
        /// Gets or sets the text associated with the AngleTextBox.
        /// </summary>
        /// <value>The text.</value>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return this.AngleTextBox.Text;
            }
            set
            {
                this.AngleTextBox.Text = value;
                // Text set on the tool strip item is parsed at once, so it behaves like a value
                // and may raise ValueChanged.
                this.AngleTextBox.ParseText();
            }
        }

        /// <summary>
        /// Constructor for this control
        /// </summary>
        public AngleTextBox_ToolStripItem()
            : base(new AngleTextBox())
        {
            this.Padding = new Padding(3, 0, 3, 0);
            this.AngleTextBox.Dock = DockStyle.Fill;
            // The inner event is passed on again with the tool strip item as sender.
            this.AngleTextBox.ValueChanged += new EventHandler(ValueChangedEventHandler);
        }

        // A pass-through event to fire an own event with the own sender reference.
        void ValueChangedEventHandler(object sender, EventArgs e)
        {
            RaiseValueChangedEvent();
        }


        /// <summary>
        /// Occurs when the value has been changed.
        /// </summary>
        public event EventHandler ValueChanged;

        private void RaiseValueChangedEvent()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
