using System;

namespace MelvaNor.TurboXPTools.Attributes
{
    /// <summary>
    /// Marks an ITool class for MasterForm, which creates the marked tools in ID order and opens
    /// SettingsForm, created with the tool, from the tray's Settings menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ToolAttribute : Attribute
    {
        public ToolAttribute(int id, Type settingsForm)
        {
            this.ID = id;
            this.SettingsForm = settingsForm;
        }

        #region Properties

        public int ID { get; private set; }
        public Type SettingsForm { get; private set; }

        #endregion
    }
}
