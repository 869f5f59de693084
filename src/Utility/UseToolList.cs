/*
 * Records which tools are switched on, by tool name. The choices round-trip through a Tools XML
 * document whose element names are the tool names with spaces turned into underscores.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelvaNor.TurboXPTools.Extensions;

namespace MelvaNor.TurboXPTools.Utility
{
    public class UseToolList
    {
        /// <summary>
        /// Null or empty XML yields an empty list, and each element's value must parse as a
        /// boolean.
        /// </summary>
        public static UseToolList FromXml(string xml)
        {
            UseToolList list = new UseToolList();

            if (!string.IsNullOrEmpty(xml))
            {
                XElement root = XElement.Parse(xml);
                foreach (var element in root.Elements())
                {
                    list.SetUse(element.Name.ToString().DirtyKey(), bool.Parse(element.Value));
                }
            }

            return list;
        }

        Dictionary<string, bool> dictionary = new Dictionary<string, bool>();

        public string ToXml()
        {
            XDocument doc = new XDocument();
            XElement root = new XElement("Tools");
            doc.Add(root);

            foreach(var key in this.dictionary)
            {
                root.Add(new XElement(key.Key.CleanKey(), key.Value));
            }

            return doc.ToString();
        }

        /// <summary>
        /// A name that was never set counts as in use, so tools are enabled by default.
        /// </summary>
        public bool UseTool(string name)
        {
            if(!this.dictionary.ContainsKey(name))
            {
                return true;
            }
            else
            {
                return this.dictionary[name];
            }
        }

        public void SetUse(string name, bool use)
        {
            this.dictionary[name] = use;
        }
    }
}
