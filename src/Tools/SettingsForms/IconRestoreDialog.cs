/*
 * Shows the tool's saved layouts, each by its ID, and on Delete removes the selected one from the
 * tool's list, calls SaveLayouts and drops it from the list box; with nothing selected, Delete
 * does nothing.
 */
using System;
using System.Windows.Forms;
using MelvaNor.TurboXPTools.Tools.Logic;
using MelvaNor.TurboXPTools.Utility;

namespace MelvaNor.TurboXPTools.Tools.SettingsForms
{
    /// <summary>
    /// Icon Restore's settings form: lists the saved layouts and deletes the selected one.
    /// </summary>
    public partial class IconRestoreDialog : Form
    {
        private IconRestore iconRestore;

        public IconRestoreDialog(IconRestore iconRestore)
        {
            this.InitializeComponent();
            this.iconRestore = iconRestore;
            this.layoutListBox.Items.AddRange(iconRestore.IconLayouts.ToArray());
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            var layout = this.layoutListBox.SelectedItem as DesktopIconLayout;
            if (layout == null)
            {
                return;
            }
            // The tool's list changes before SaveLayouts, so the saved settings lose the layout as
            // well as the list box.
            this.iconRestore.IconLayouts.Remove(layout);
            this.iconRestore.SaveLayouts();
            this.layoutListBox.Items.Remove(layout);
        }
    }
}
