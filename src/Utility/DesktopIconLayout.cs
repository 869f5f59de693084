/*
 * Groups the icons of one saved desktop under an ID. It converts the group to and from an ICONS
 * element that carries the ID as an attribute and has one ICON child per icon.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MelvaNor.TurboXPTools.Utility
{
    public class DesktopIconLayout
    {
        public DesktopIconLayout()
        {
            this.Icons = new List<DesktopIcon>();
        }

        public string ID { get; set; }
        public List<DesktopIcon> Icons { get; set; }

        public XElement GenerateXElement()
        {
            var icons = new XElement("ICONS");
            icons.Add(new XAttribute("ID", this.ID));
            foreach (var icon in this.Icons)
            {
                icons.Add(icon.GenerateXElement());
            }
            return icons;
        }

        /// <summary>
        /// Every child element is read as an icon whatever its name, and a missing ID attribute
        /// throws.
        /// </summary>
        public static DesktopIconLayout FromXElement(XElement element)
        {
            DesktopIconLayout layout = new DesktopIconLayout();
            layout.ID = element.Attribute("ID").Value;
            foreach (var icon in element.Elements())
            {
                layout.Icons.Add(DesktopIcon.FromXElement(icon));
            }
            return layout;
        }
    }
}
