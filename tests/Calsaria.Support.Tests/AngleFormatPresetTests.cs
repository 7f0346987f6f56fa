/*
 * Checks that a preset sets up an AngleFormatter's unit, step size and digit counts. Also checks
 * that the default preset list comes back unchanged after a trip through XML. Store writes the
 * defaults under a "presets" root and reloads the text into an XmlDocument, so a test can damage
 * attributes before calling LoadFromXml.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Calsaria.Support.AngleFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Presets set up formatters and are stored to and loaded from XML.
    /// </summary>
    public class AngleFormatPresetTests
    {
        [Fact]
        public void SetsUpAFormatter()
        {
            AngleFormatter angle = new AngleFormatter(0.0012, DisplayUnit.Radian);
            // Step size 5 at one trailing digit means steps of 0.5. 0.0012 rad is about 1.2 mm/m,
            // which rounds to 1.0, and the unsigned value gets a leading space.
            new AngleFormatPreset(DisplayUnit.MilliMeterPerMeter, 5, 1, 1, false, "slope").SetupAngleFormatter(angle);
            Assert.Equal(DisplayUnit.MilliMeterPerMeter, angle.DisplayUnit);
            Assert.Equal(5, angle.StepSize);
            Assert.Equal(" 1.0 [mm/m]", angle.ToString());
        }

        private static XmlDocument Store()
        {
            StringWriter text = new StringWriter();
            // The writer must be disposed, which flushes it, before the StringWriter text is read,
            // so the using block ends first.
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("presets");
                AngleFormatPreset.StoreToXml(writer, AngleFormatPreset.DefaultPresets);
                writer.WriteEndElement();
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(text.ToString());
            return document;
        }

        [Fact]
        public void StoresAndLoadsTheDefaultPresets()
        {
            XmlDocument document = Store();
            // Units are stored as enum names, one child element per preset, in list order.
            Assert.Equal("Degree_dms", document.DocumentElement.ChildNodes[2].Attributes["displayUnit"].Value);

            var loaded = AngleFormatPreset.LoadFromXml(document.DocumentElement);
            // Compares every stored field of each preset, in order, by joining the fields into one
            // string.
            Assert.Equal(
                AngleFormatPreset.DefaultPresets.Select(p => string.Join("|", p.Name, p.DisplayUnit, p.StepSize, p.LeadingDigits, p.TrailingDigits, p.AlwaysShowSign)),
                loaded.Select(p => string.Join("|", p.Name, p.DisplayUnit, p.StepSize, p.LeadingDigits, p.TrailingDigits, p.AlwaysShowSign)));
        }

        [Fact]
        public void LoadSkipsABadElement()
        {
            XmlDocument document = Store();
            // "one" cannot be read as a step size; the next line leaves the second element without
            // a unit.
            document.DocumentElement.ChildNodes[0].Attributes["stepSize"].Value = "one";
            ((XmlElement)document.DocumentElement.ChildNodes[1]).RemoveAttribute("displayUnit");

            var loaded = AngleFormatPreset.LoadFromXml(document.DocumentElement);
            // Both damaged elements are dropped and the rest load in their original order.
            Assert.Equal(AngleFormatPreset.DefaultPresets.Skip(2).Select(p => p.Name), loaded.Select(p => p.Name));
        }
    }
}
