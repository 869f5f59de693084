/*
 * Describes a program or Windows service by name, group, path and start-up flag, and reports
 * whether it is currently running. It converts itself to and from an XML element whose name is its
 * ProgramType value.
 */
using System;
using System.Linq;
using System.IO;
using MelvaNor.TurboXPTools.Extensions;
using System.Xml.Linq;
using System.ServiceProcess;
using System.Diagnostics;

namespace MelvaNor.TurboXPTools.Utility
{
    public class ProgramReference
    {
        public ProgramReference() { }

        #region Properties

        public ProgramType Type { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }
        public string ProcessName { get; set; }
        public string Path { get; set; }
        public bool RunAtStartup { get; set; }
        public int Index { get; set; }

        #endregion

        /// <summary>
        /// For Exe, an empty ProcessName is first filled from Name, a change that GenerateXElement
        /// later writes out; the check is true when any process with that name exists. For Service,
        /// Running and StartPending both count as running. Any exception, such as for a service
        /// name that is not installed, is swallowed and reported as false, as is a Type with no
        /// matching case.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                try
                {
                    switch (this.Type)
                    {
                        case ProgramType.Exe:
                            if (string.IsNullOrEmpty(this.ProcessName))
                            {
                                this.ProcessName = this.Name;
                            }
                            return Process.GetProcessesByName(this.ProcessName).Count() > 0;
                        case ProgramType.Service:
                            using (ServiceController service = new ServiceController(this.Name))
                            {
                                return service.Status == ServiceControllerStatus.Running ||
                                    service.Status == ServiceControllerStatus.StartPending;
                            }
                    }
                }
                catch { }

                return false;
            }
        }

        public XElement GenerateXElement()
        {
            return new XElement(this.Type.ToString(),
                new XElement("Group", this.Group),
                new XElement("Name", this.Name),
                new XElement("ProcessName", this.ProcessName),
                new XElement("Path", this.Path),
                new XElement("Index", this.Index),
                new XElement("RunAtStartup", this.RunAtStartup));
        }

        /// <summary>
        /// The element name is parsed back into ProgramType ignoring case, and missing children
        /// fall back to defaults. bool.Parse accepts the lowercase "true" that GenerateXElement
        /// writes for RunAtStartup.
        /// </summary>
        public static ProgramReference FromXElement(XElement element)
        {
            return new ProgramReference()
            {
                Type = (ProgramType)Enum.Parse(typeof(ProgramType), element.Name.ToString(), true),
                Group = element.GetChildValue("Group", string.Empty),
                Name = element.GetChildValue("Name", string.Empty),
                ProcessName = element.GetChildValue("ProcessName", string.Empty),
                Path = element.GetChildValue("Path", string.Empty),
                RunAtStartup = bool.Parse(element.GetChildValue("RunAtStartup", "False")),
                Index = int.Parse(element.GetChildValue("Index", "0"))
            };
        }
    }
}
