using System;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// AddUIMiscellaneousControlCommand
    /// </summary>
    internal class AddUIMiscellaneousControlCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// The dashboard designer
        /// </summary>
        private DashboardDesigner _dashboardDesigner;

        /// <summary>
        /// The control
        /// </summary>
        private FrameworkElement _control;

        /// <summary>
        /// The cloned element
        /// </summary>
        private FrameworkElement _clonedElement;

        /// <summary>
        /// The tile information
        /// </summary>
        private TileInformation _tileInformation;

        /// <summary>
        /// The control name
        /// </summary>
        private string _controlName;

        /// <summary>
        /// The old name
        /// </summary>
        private string _oldName;

        /// <summary>
        /// The id
        /// </summary>
        private Guid _id;

        /// <summary>
        /// The row span
        /// </summary>
        private int _rowSpan;

        /// <summary>
        /// The column span
        /// </summary>
        private int _colSpan;

        /// <summary>
        /// The design canvas
        /// </summary>
        private GridCanvas _designCanvas;

        /// <summary>
        /// The type of the control
        /// </summary>
        private string _controlType;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AddUIMiscellaneousControlCommand" /> class.
        /// </summary>
        /// <param name="dashboardDesigner">
        ///     The dashboard designer.
        /// </param>
        /// <param name="tileInformation">
        ///     The tile information.
        /// </param>
        /// <param name="controlName">
        ///     The control name.
        /// </param>
        /// <param name="oldName">
        ///     The old name.
        /// </param>
        /// <param name="id">
        ///     The identifier.
        /// </param>
        /// <param name="rowSpan">
        ///     The row span.
        /// </param>
        /// <param name="colSpan">
        ///     The col span.
        /// </param>
        /// <param name="clonedElement">
        ///     The cloned element.
        /// </param>
        /// <param name="designCanvas">The design canvas.</param>
        /// <param name="controlType">The type of the control.</param>
        internal AddUIMiscellaneousControlCommand(DashboardDesigner dashboardDesigner, TileInformation tileInformation, 
            string controlName, string oldName, Guid id, int rowSpan, int colSpan, 
            FrameworkElement clonedElement, GridCanvas designCanvas, string controlType)
        {
            _dashboardDesigner = dashboardDesigner;
            _tileInformation = tileInformation;
            _controlName = controlName;
            _oldName = oldName;
            _id = id;
            _rowSpan = rowSpan;
            _colSpan = colSpan;
            _clonedElement = clonedElement;
            _designCanvas = designCanvas;
            _controlType = controlType;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // Only labels are handled; for any other type, or when no tile information is given,
            // _control stays null.
            if (_tileInformation != null && _controlType == ControlTypeConstants.Label)
            {
                _control = _dashboardDesigner.AddLabel(_tileInformation, _controlName, _oldName, string.Empty, _id,_rowSpan, _colSpan, _clonedElement as DashboardLabel, false);
            }
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            // Execute adds nothing for a type other than Label, so there is nothing to delete.
            if (_control == null)
            {
                return;
            }

            // The four-argument delete is used, so the widget collection and container list are
            // not cleared on undo.
            var deleteCommand = new DashboardControlDeleteCommand(_control, _dashboardDesigner, _designCanvas, _dashboardDesigner.CurrentDashboardReport);
            this._oldName = _control.Name;
            deleteCommand.Execute();
        }
    }
}
