using System;
using System.Windows.Forms;

namespace MelvaNor.TurboXPTools
{
    /// <summary>
    /// Contract for a tray tool: the host reads Name and Use, gives it the main form, calls OnLoad,
    /// adds its entries to the tray menu on each popup, and calls OnClose.
    /// </summary>
    public interface ITool
    {
        #region Properties

        /// <summary>
        /// Name of the Tool
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indicates if the current tool is in use
        /// </summary>
        bool Use { get; set; }

        /// <summary>
        /// Read-Write property that gives access to the masterform
        /// </summary>
        MasterForm MasterForm { get; set; }

        #endregion

        #region State & Environment


        /// <summary>
        /// Called when a user logs in if Use is equal to true
        /// </summary>
        void OnLoad();
        #region Server Methods
        void OnPopup(ContextMenu contextMenu);

        #endregion

        #region Client Methods

        /// <summary>
        /// The CancelEventArgs lets a tool cancel the close.
        /// </summary>
        void OnClose(System.ComponentModel.CancelEventArgs e);

        #endregion


        #endregion


    }
}
