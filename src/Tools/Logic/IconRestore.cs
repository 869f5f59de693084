/*
 * Saves snapshots of desktop icons as named layouts and restores them from a context menu. OnLoad
 * reads the stored layouts from the IconRestoreSettings entry into IconLayouts, and OnPopup builds
 * the menu from that list. Saving a layout appends it to the list and immediately writes every
 * layout back through Settings, so the stored XML matches the in-memory list after each save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelvaNor.TurboXPTools.Utility;
using System.Xml.Linq;
using MelvaNor.TurboXPTools.Attributes;
using MelvaNor.TurboXPTools.Tools.SettingsForms;

namespace MelvaNor.TurboXPTools.Tools.Logic
{
    [Tool(1, typeof(IconRestoreDialog))]
    public class IconRestore : ITool
    {
        public IconRestore()
        {
            this.IconLayouts = new List<DesktopIconLayout>();
        }

        #region Properties

        public List<DesktopIconLayout> IconLayouts { get; set; }
        #endregion

        #region ITool

        public MasterForm MasterForm { get; set; }
        public string Name
        {
            get { return "Icon Restore"; }
        }
        public bool Use { get; set; }

        #endregion

        #region State & Environment

        const string SETTINGS = "IconRestoreSettings";

        /// <summary>
        /// Expects the Icons document written by SaveLayouts, with one ICONS child per layout; with
        /// nothing stored, the list stays empty. Layouts are appended to the list, not replaced.
        /// </summary>
        public void OnLoad()
        {
            // read icon layouts here
            var xml = Settings.Get(SETTINGS);
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }
            foreach (var element in XElement.Parse(xml).Elements())
            {
                IconLayouts.Add(DesktopIconLayout.FromXElement(element));
            }
        }

        #endregion

        #region Server Methods

        /// <summary>
        /// The menu is rebuilt from IconLayouts on every popup, so a layout saved since the last
        /// popup appears next time. Each restore item's handler captures its own layout and
        /// restores by that layout's ID.
        /// </summary>
        public void OnPopup(ContextMenu contextMenu)
        {
            // Add Icon Restore Menus
            var restoreMenu = new MenuItem("Icon Restore");
            contextMenu.MenuItems.Add(restoreMenu);
            restoreMenu.MenuItems.Add(new MenuItem("Save Icon Layout", (sender, e) =>
            {
                SaveCurrentDesktop();
            }));
            
            var layoutRestoreMenu = new MenuItem("Restore Icon Layout");
            restoreMenu.MenuItems.Add(layoutRestoreMenu);
            foreach (var layout in IconLayouts)
            {
                layoutRestoreMenu.MenuItems.Add(new MenuItem(layout.ID, (sender, e) =>
                {
                    RestoreDesktopIcons(layout.ID);
                }));
            }
        }

        public void SaveCurrentDesktop()
        {
            var layout = new DesktopIconLayout();
            // The ID has millisecond resolution and a 24-hour clock, so saves made moments or twelve
            // hours apart get IDs of their own for the Single lookup on restore.
            layout.ID = string.Format("Desktop Layout - {0}", DateTime.Now.ToString("MM/dd/yy HH:mm:ss.fff"));
            layout.Icons = Windows.GetDesktopIcons();
            IconLayouts.Add(layout);
            SaveLayouts();
        }

        /// <summary>
        /// Serializes the full list, not just the newest layout, replaces the settings entry with
        /// it, and saves the whole settings file to disk.
        /// </summary>
        public void SaveLayouts()
        {
            XDocument doc = new XDocument();
            XElement root = new XElement("Icons");
            doc.Add(root);
            foreach (var iconLayout in IconLayouts)
            {
                root.Add(iconLayout.GenerateXElement());
            }
            Settings.Set(SETTINGS, doc.ToString());
            Settings.Save();
        }

        /// <summary>
        /// Single throws if no layout, or more than one layout, has this ID.
        /// </summary>
        public void RestoreDesktopIcons(string layoutID)
        {
            var layout = IconLayouts.Single(l => l.ID.Equals(layoutID));
            Windows.SetDesktopIcons(layout.Icons);
        }

        #endregion

        #region Client Methods (none)

        #endregion

        public void OnClose(System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
