/*
 * Checks Icon Restore against a desktop given as a text file of "x y name" lines: saving a layout,
 * restoring it over a changed desktop, reading it back from the settings file, and deleting
 * layouts through the settings dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelvaNor.TurboXPTools.Tools.Logic;
using MelvaNor.TurboXPTools.Tools.SettingsForms;
using MelvaNor.TurboXPTools.Utility;
using Xunit;

namespace MelvaNor.TurboXPTools.Tests
{
    public class IconRestoreTests
    {
        /// <summary>
        /// Points the desktop stand-in in stubs/ at a file of these "x y name" lines.
        /// </summary>
        private static string Desktop(params string[] icons)
        {
            // The file sits beside the test binaries and each call overwrites it, so a later call
            // describes a new desktop for the same IconRestore.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "desktop.txt");
            File.WriteAllLines(file, icons);
            Environment.SetEnvironmentVariable("DESKTOP_ICONS", file);
            return file;
        }

        [Fact]
        public void SavedLayoutRestoresIconsStillOnTheDesktopAndIsWrittenToTheSettingsFile()
        {
            string desktop = Desktop("20 20 My Computer", "20 100 Recycle Bin", "20 180 Old File");
            var iconRestore = new IconRestore();
            iconRestore.SaveCurrentDesktop();
            string id = iconRestore.IconLayouts.Single().ID;

            // After the restore, My Computer goes back from 300 40 to 20 20 and Recycle Bin from
            // 400 -10 to 20 100; New File, not in the layout, keeps 5 5 and its place in the file,
            // and Old File, gone from the desktop, is not added back.
            Desktop("300 40 My Computer", "5 5 New File", "400 -10 Recycle Bin");
            iconRestore.RestoreDesktopIcons(id);
            Assert.Equal(new[] { "20 20 My Computer", "5 5 New File", "20 100 Recycle Bin" }, File.ReadAllLines(desktop));

            // The layout's ID must appear in TurboXpTools.config, and a fresh IconRestore must
            // read it back in OnLoad with the icons in their saved order and places.
            string config = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TurboXpTools.config"));
            Assert.Contains(id, config);
            var loaded = new IconRestore();
            loaded.OnLoad();
            Assert.Equal(new[] { "My Computer 20 20", "Recycle Bin 20 100", "Old File 20 180" },
                loaded.IconLayouts.Single(l => l.ID == id).Icons.Select(i => i.Name + " " + i.X + " " + i.Y));

            // A second save within the same second gets an ID of its own, so the first still restores.
            iconRestore.SaveCurrentDesktop();
            // No assertion follows; this call passes as long as it does not throw for the first
            // ID.
            iconRestore.RestoreDesktopIcons(id);
        }

        [Fact]
        public void DialogDeletesOnlyTheSelectedLayout()
        {
            var iconRestore = new IconRestore();
            // Layouts go straight into the list, so the dialog shows them without any saved
            // settings.
            iconRestore.IconLayouts.Add(new DesktopIconLayout { ID = "First" });
            iconRestore.IconLayouts.Add(new DesktopIconLayout { ID = "Second" });
            using (var dialog = new IconRestoreDialog(iconRestore))
            {
                dialog.Show();
                var list = dialog.Controls.OfType<ListBox>().Single();
                var delete = dialog.Controls.OfType<Button>().Single(b => b.Text == "Delete");
                delete.PerformClick();
                // Nothing is selected yet, so the first click must leave both layouts.
                Assert.Equal(2, iconRestore.IconLayouts.Count);

                // Index 0 is First; the click must remove it from the list box and from the saved
                // IconRestoreSettings value while Second stays in both.
                list.SelectedIndex = 0;
                delete.PerformClick();
                Assert.Equal(new[] { "Second" }, list.Items.Cast<DesktopIconLayout>().Select(l => l.ID));
                Assert.DoesNotContain("First", Settings.Get("IconRestoreSettings"));
                Assert.Contains("Second", Settings.Get("IconRestoreSettings"));
            }
        }
    }
}
