/*
 * Holds one desktop icon's name and position, and converts it to and from an ICON element with
 * NAME, X and Y children.
 */
using System;
using System.Xml.Linq;

namespace MelvaNor.TurboXPTools.Utility
{
    public class DesktopIcon
    {
        #region Properties

        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Index { get; set; }

        #endregion

        /// <summary>
        /// Index is not written, so an icon read back by FromXElement has Index 0.
        /// </summary>
        public XElement GenerateXElement()
        {
            var icon = new XElement("ICON");

            icon.Add(new XElement("NAME", this.Name));
            icon.Add(new XElement("X", this.X));
            icon.Add(new XElement("Y", this.Y)); 

            return icon;
        }

        /// <summary>
        /// A missing child throws on reading its Value, and a non-numeric X or Y makes int.Parse
        /// throw.
        /// </summary>
        public static DesktopIcon FromXElement(XElement element)
        {
            DesktopIcon icon = new DesktopIcon();

            icon.Name = element.Element("NAME").Value;
            icon.X = int.Parse(element.Element("X").Value);
            icon.Y = int.Parse(element.Element("Y").Value);

            return icon;
        }
    }
}
