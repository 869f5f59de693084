/*
 * Drives MasterForm through its tray menu: settings are written before each form is built, the
 * menu's Popup is raised by reflection, and entries are found by their text path. Parallel runs
 * are turned off for the assembly because every test reads and writes the static Settings.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelvaNor.TurboXPTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelvaNor.TurboXPTools.Tests
{
    public class MasterFormTests
    {
        /// <summary>
        /// One layout holding one icon; {0} becomes the layout's ID, which the tests read back as
        /// the text of a Restore Icon Layout entry.
        /// </summary>
        private const string LAYOUTS = "<Icons><ICONS ID=\"{0}\"><ICON><NAME>A</NAME><X>1</X><Y>2</Y></ICON></ICONS></Icons>";

        private static void SaveSettings(string layoutID, string useToolList)
        {
            Settings.Set("IconRestoreSettings", string.Format(LAYOUTS, layoutID));
            Settings.Set("UseToolList", useToolList);
            Settings.Save();
        }

        /// <summary>
        /// Raises the menu's Popup as a right-click on the tray icon does, and returns its entries.
        /// </summary>
        private static string[] Popup(MasterForm form)
        {
            // OnPopup is non-public, so reflection raises the same Popup event that MasterForm
            // handles to rebuild the menu.
            typeof(Menu).Assembly.GetType("System.Windows.Forms.ContextMenu")
                .GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form.contextMenu, new object[] { EventArgs.Empty });
            return Texts(form.contextMenu);
        }

        private static string[] Texts(Menu menu)
        {
            return menu.MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Walks down by text, e.g. ("Tools", "Icon Restore") finds the Tools entry and then its
        /// Icon Restore child; Single throws if a text is missing or repeated at a level.
        /// </summary>
        private static MenuItem Item(Menu menu, params string[] path)
        {
            foreach (var text in path)
            {
                menu = menu.MenuItems.Cast<MenuItem>().Single(item => item.Text == text);
            }
            return (MenuItem)menu;
        }

        [Fact]
        public void StartLoadsToolsInUseAndEachPopupListsTheirEntries()
        {
            // An empty UseToolList value leaves every tool on, so Icon Restore loads at start and
            // its entry comes first.
            SaveSettings("Saved", string.Empty);
            using (var form = new MasterForm())
            {
                Assert.Equal(new[] { "Icon Restore", "Tools", "Settings", "Exit" }, Popup(form));
                Assert.Equal(new[] { "Saved" }, Texts(Item(form.contextMenu, "Icon Restore", "Restore Icon Layout")));
                Assert.True(Item(form.contextMenu, "Tools", "Icon Restore").Checked);
                Assert.Equal(new[] { "Icon Restore" }, Texts(Item(form.contextMenu, "Settings")));
                // A second popup gives the same entries, since the handler clears the menu before
                // adding.
                Assert.Equal(new[] { "Icon Restore", "Tools", "Settings", "Exit" }, Popup(form));
            }
        }

        [Fact]
        public void ToolTurnedOffGetsNoOnLoadNorEntriesUntilTurnedOnOnce()
        {
            // Icon Restore starts off, so it gets no OnLoad and adds no entries.
            SaveSettings("Saved", "<Tools><Icon_Restore>false</Icon_Restore></Tools>");
            using (var form = new MasterForm())
            {
                Assert.Equal(new[] { "Tools", "Settings", "Exit" }, Popup(form));
                Assert.False(Item(form.contextMenu, "Tools", "Icon Restore").Checked);

                // Set before the first turn-on, so the "Later" layout shown at the end proves
                // OnLoad read the settings at that click, not at start.
                Settings.Set("IconRestoreSettings", string.Format(LAYOUTS, "Later"));
                Item(form.contextMenu, "Tools", "Icon Restore").PerformClick();
                Assert.Contains("<Icon_Restore>true</Icon_Restore>", Settings.Get("UseToolList"));
                Popup(form);
                // Turned off again its entries vanish; turned on a second time, LoadTool skips
                // OnLoad, yet the Later layout still shows.
                Item(form.contextMenu, "Tools", "Icon Restore").PerformClick();
                Assert.Equal(new[] { "Tools", "Settings", "Exit" }, Popup(form));
                Item(form.contextMenu, "Tools", "Icon Restore").PerformClick();
                Popup(form);
                Assert.Equal(new[] { "Later" }, Texts(Item(form.contextMenu, "Icon Restore", "Restore Icon Layout")));
            }
        }

        [Fact]
        public void ExitTakesTheTrayIconAway()
        {
            SaveSettings("Saved", string.Empty);
            using (var form = new MasterForm())
            {
                Popup(form);
                Item(form.contextMenu, "Exit").PerformClick();
                // Exit disposes the tray icon, which takes it out of its container and leaves Site
                // null.
                Assert.Null(form.notifyIcon.Site);
            }
        }
    }
}
