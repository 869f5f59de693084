using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelvaNor.TurboXPTools.Attributes;
using MelvaNor.TurboXPTools.Extensions;
using MelvaNor.TurboXPTools.Utility;

namespace MelvaNor.TurboXPTools
{
    /// <summary>
    /// The hidden main form: it loads the settings, creates every ITool that carries a
    /// ToolAttribute and hosts them in the tray icon's menu.
    /// </summary>
    public partial class MasterForm : Form
    {
        private const string USE_TOOL_LIST = "UseToolList";

        private List<ITool> tools;
        private HashSet<ITool> loadedTools = new HashSet<ITool>();
        private UseToolList useToolList;

        public MasterForm()
        {
            this.InitializeComponent();
            this.notifyIcon.Icon = SystemIcons.Application;

            Settings.Load();
            this.useToolList = UseToolList.FromXml(Settings.Get(USE_TOOL_LIST));
            this.tools = typeof(MasterForm).Assembly.GetTypes()
                .Where(type => type.IsImplementationOf(typeof(ITool)) && type.GetCustomAttribute<ToolAttribute>() != null)
                .OrderBy(type => type.GetCustomAttribute<ToolAttribute>().ID)
                .Select(type => (ITool)Activator.CreateInstance(type))
                .ToList();
            foreach (var tool in this.tools)
            {
                tool.Use = this.useToolList.UseTool(tool.Name);
                tool.MasterForm = this;
                if (tool.Use)
                {
                    this.LoadTool(tool);
                }
            }
        }

        #region State & Environment

        /// <summary>
        /// OnLoad adds to a tool's state, so a tool gets it once a run, however often it is
        /// turned on.
        /// </summary>
        private void LoadTool(ITool tool)
        {
            if (this.loadedTools.Add(tool))
            {
                tool.OnLoad();
            }
        }

        /// <summary>
        /// Only the tray icon shows; the form's handle is still made, as Application.Exit posts
        /// its quit message to the main form.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }
            base.SetVisibleCore(false);
        }

        #endregion

        #region Tray Menu

        /// <summary>
        /// Builds the menu anew: the entries of each tool in use, then Tools, Settings and Exit.
        /// </summary>
        private void contextMenu_Popup(object sender, EventArgs e)
        {
            this.contextMenu.MenuItems.Clear();
            foreach (var tool in this.tools.Where(t => t.Use))
            {
                tool.OnPopup(this.contextMenu);
            }
            MenuItem toolsMenu = this.contextMenu.MenuItems.Add("Tools");
            MenuItem settingsMenu = this.contextMenu.MenuItems.Add("Settings");
            foreach (var tool in this.tools)
            {
                toolsMenu.MenuItems.Add(tool.Name, (s, args) => this.ToggleTool(tool)).Checked = tool.Use;
                settingsMenu.MenuItems.Add(tool.Name, (s, args) => this.ShowSettings(tool));
            }
            this.contextMenu.MenuItems.Add("Exit", (s, args) => this.Exit());
        }

        private void ToggleTool(ITool tool)
        {
            tool.Use = !tool.Use;
            this.useToolList.SetUse(tool.Name, tool.Use);
            Settings.Set(USE_TOOL_LIST, this.useToolList.ToXml());
            Settings.Save();
            if (tool.Use)
            {
                this.LoadTool(tool);
            }
        }

        private void ShowSettings(ITool tool)
        {
            Type formType = tool.GetType().GetCustomAttribute<ToolAttribute>().SettingsForm;
            using (var form = (Form)Activator.CreateInstance(formType, tool))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Each tool in use gets OnClose; unless one cancels, the tray icon goes and the program
        /// ends.
        /// </summary>
        private void Exit()
        {
            var e = new CancelEventArgs();
            foreach (var tool in this.tools.Where(t => t.Use))
            {
                tool.OnClose(e);
            }
            if (e.Cancel)
            {
                return;
            }
            this.notifyIcon.SafelyDispose();
            Application.Exit();
        }

        #endregion
    }
}
