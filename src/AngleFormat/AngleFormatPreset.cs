using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// Contains settings for angle format presets.
    /// </summary>
    public class AngleFormatPreset
    {
        /// <summary>
        /// The radian preset.
        /// </summary>
        public static readonly AngleFormatPreset Default_Radian = new AngleFormatPreset(DisplayUnit.Radian, 1, 1, 4, true, "#.#### [rad]");
        /// <summary>
        /// The degree preset.
        /// </summary>
        public static readonly AngleFormatPreset Default_Degree = new AngleFormatPreset(DisplayUnit.Degree, 1, 1, 4, true, "#.#### [deg]");
        /// <summary>
        /// The degree degree minute second preset
        /// </summary>
        public static readonly AngleFormatPreset Default_DegreeDMS = new AngleFormatPreset(DisplayUnit.Degree_dms, 1, 2, 0, true, "##°##'##\" [deg]");
        /// <summary>
        /// The degree seconds preset
        /// </summary>
        public static readonly AngleFormatPreset Default_DegreeSeconds = new AngleFormatPreset(DisplayUnit.Degree_seconds, 1, 6, 0, true, "######\" [deg]");
        /// <summary>
        /// The mm/m preset
        /// </summary>
        public static readonly AngleFormatPreset Default_MilliMeter = new AngleFormatPreset(DisplayUnit.MilliMeterPerMeter, 1, 1, 3, true, "#.### [mm/m]");
        /// <summary>
        /// The μm/m preset
        /// </summary>
        public static readonly AngleFormatPreset Default_MicroMeter = new AngleFormatPreset(DisplayUnit.MicroMeterPerMeter, 1, 6, 0, true, "###### [μm/m]");

        /// <summary>
        /// Gets the name of this preset.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the display unit.
        /// </summary>
        public DisplayUnit DisplayUnit { get; private set; }
        /// <summary>
        /// Gets the size of the step.
        /// </summary>
        public int StepSize { get; private set; }
        /// <summary>
        /// Gets the leading digits.
        /// </summary>
        public int LeadingDigits { get; private set; }
        /// <summary>
        /// Gets the trailing digits.
        /// </summary>
        public int TrailingDigits { get; private set; }
        /// <summary>
        /// Gets a value indicating whether the -/+ sign is always shown.
        /// </summary>
        public bool AlwaysShowSign { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AngleFormatPreset"/> class.
        /// </summary>
        /// <param name="displayUnit">The display unit.</param>
        /// <param name="stepSize">Size of the step.</param>
        /// <param name="leadingDigits">The leading digits.</param>
        /// <param name="trailingDigits">The trailing digits.</param>
        /// <param name="alwaysShowSign">if set to <c>true</c>, -/+ signs are always shown.</param>
        /// <param name="name">The name.</param>
        public AngleFormatPreset(DisplayUnit displayUnit, int stepSize, int leadingDigits, int trailingDigits, bool alwaysShowSign, string name)
        {
            Name = name;
            DisplayUnit = displayUnit;
            StepSize = stepSize;
            LeadingDigits = leadingDigits;
            TrailingDigits = trailingDigits;
            AlwaysShowSign = alwaysShowSign;
        }

        /// <summary>
        /// Setups the angle formatter.
        /// </summary>
        /// <param name="angleFormatter">The angle formatter.</param>
        public void SetupAngleFormatter(AngleFormatter angleFormatter)
        {
            angleFormatter.DisplayUnit = DisplayUnit;
            angleFormatter.StepSize = StepSize;
            angleFormatter.FormatSettings = new FormatSettings(LeadingDigits, TrailingDigits);
            angleFormatter.AlwaysShowSign = AlwaysShowSign; 
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Gets all default presets.
        /// </summary>
        public static List<AngleFormatPreset> DefaultPresets
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs after the static field initializers above, so each Default_ field is already set
        /// when it is added here.
        /// </summary>
        static AngleFormatPreset()
        {
            DefaultPresets = new List<AngleFormatPreset>();
            // The list order is the order in which the defaults are offered; it is mutable, so
            // callers that change it change it for everyone.
            DefaultPresets.Add(Default_Radian);
            DefaultPresets.Add(Default_Degree);
            DefaultPresets.Add(Default_DegreeDMS);
            DefaultPresets.Add(Default_DegreeSeconds);
            DefaultPresets.Add(Default_MilliMeter);
            DefaultPresets.Add(Default_MicroMeter);
        }

        /// <summary>
        /// A separate instance with the same settings as Default_DegreeDMS, not the same reference,
        /// so comparisons by reference against the default fail.
        /// </summary>
        private static AngleFormatPreset _typeConverterPreset = new AngleFormatPreset(DisplayUnit.Degree_dms, 1, 2, 0, true, "##°##'##\" [deg]");

        /// <summary>
        /// Gets or sets the type converter preset, i.e. the preset that is used to display
        /// angle values in trees or lists. Default is a preset equal to <see cref="Default_DegreeDMS"/>.
        /// </summary>
        /// <value>
        /// The type converter preset.
        /// </value>
        public static AngleFormatPreset TypeConverterPreset
        {
            get { return _typeConverterPreset; }
            set { _typeConverterPreset = value; }
        }

        /// <summary>
        /// The xml element preset
        /// </summary>
        static string XmlElementPreset = "angleFormatPreset";
        /// <summary>
        /// The xml attr name
        /// </summary>
        static string XmlAttrName = "name";
        /// <summary>
        /// The xml attr display unit
        /// </summary>
        static string XmlAttrDisplayUnit = "displayUnit";
        /// <summary>
        /// The xml attr step size
        /// </summary>
        static string XmlAttrStepSize = "stepSize";
        /// <summary>
        /// The xml attr leading digits
        /// </summary>
        static string XmlAttrLeadingDigits = "leadingDigits";
        /// <summary>
        /// The xml attr trailing digits
        /// </summary>
        static string XmlAttrTrailingDigits = "trailingDigits";
        /// <summary>
        /// The xml attr always show sign
        /// </summary>
        static string XmlAttrAlwaysShowSign = "alwaysShowSign";

        /// <summary>
        /// Stores the presets to XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="presetsToStore">The presets to store.</param>
        public static void StoreToXml(XmlWriter writer, List<AngleFormatPreset> presetsToStore)
        {
            foreach (AngleFormatPreset preset in presetsToStore)
            {
                // One element per preset with every setting as an attribute; LoadFromXml expects
                // exactly these attribute names.
                writer.WriteStartElement(XmlElementPreset);
                writer.WriteStartAttribute(XmlAttrName);
                writer.WriteValue(preset.Name);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute(XmlAttrDisplayUnit);
                // The enum is written by its member name, which Enum.Parse in LoadFromXml reads
                // back; renaming a DisplayUnit member breaks stored files.
                writer.WriteValue(preset.DisplayUnit.ToString());
                writer.WriteEndAttribute();
                writer.WriteStartAttribute(XmlAttrStepSize);
                writer.WriteValue(preset.StepSize);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute(XmlAttrLeadingDigits);
                writer.WriteValue(preset.LeadingDigits);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute(XmlAttrTrailingDigits);
                writer.WriteValue(preset.TrailingDigits);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute(XmlAttrAlwaysShowSign);
                // Written as "true" or "false", the form bool.Parse accepts on load.
                writer.WriteValue(preset.AlwaysShowSign);
                writer.WriteEndAttribute();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads the presets from XML.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        public static List<AngleFormatPreset> LoadFromXml(XmlNode rootNode)
        {
            List<AngleFormatPreset> newPresets = new List<AngleFormatPreset>();
            // SelectNodes with a bare name finds only direct children of rootNode, so presets must
            // sit one level below it.
            XmlNodeList nodes = rootNode.SelectNodes(XmlElementPreset);

            foreach (XmlNode node in nodes)
            {
                // A preset with a missing attribute throws a NullReferenceException, and a bad
                // value a FormatException; either only skips that preset.
                try
                {
                    newPresets.Add(new AngleFormatPreset(
                        (DisplayUnit)Enum.Parse(typeof(DisplayUnit), node.Attributes.GetNamedItem(XmlAttrDisplayUnit).Value),
                        int.Parse(node.Attributes.GetNamedItem(XmlAttrStepSize).Value),
                        int.Parse(node.Attributes.GetNamedItem(XmlAttrLeadingDigits).Value),
                        int.Parse(node.Attributes.GetNamedItem(XmlAttrTrailingDigits).Value),
                        bool.Parse(node.Attributes.GetNamedItem(XmlAttrAlwaysShowSign).Value),
                        node.Attributes.GetNamedItem(XmlAttrName).Value
                        ));
                }
                catch (Exception e)
                {
                    Console.WriteLine("AngleFormatPresets.LoadFromXml failed: " + e.Message);
                }
            }

            // Never null; empty when no element was found or every element failed.
            return newPresets;
        }
    }
}
