using System.Diagnostics.CodeAnalysis;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Report;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// ToggleMasterFilterPropertyCommand
    /// </summary>
    internal class ToggleMasterFilterPropertyCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// Filter action view model instance
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private FilterActionViewModel _filterActionViewModel;

        /// <summary>
        /// The current dashboard report
        /// </summary>
        private DashboardReport _currentDashboardReport;

        /// <summary>
        /// The control name
        /// </summary>
        private string _controlName;

        /// <summary>
        /// The value
        /// </summary>
        private bool _value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ToggleMasterFilterPropertyCommand" /> class.
        /// </summary>
        /// <param name="filterActionViewModel">The filter action view model.</param>
        /// <param name="currentDashboardReport">The current dashboard report.</param>
        /// <param name="controlName">The control name.</param>
        /// <param name="value">The value.</param>
        public ToggleMasterFilterPropertyCommand(FilterActionViewModel filterActionViewModel,
                                                 DashboardReport currentDashboardReport, string controlName,
                                                 bool value)
        {
            _filterActionViewModel = filterActionViewModel;
            _currentDashboardReport = currentDashboardReport;
            _controlName = controlName;
            _value = value;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // Throws KeyNotFoundException if the control was renamed or removed after this command
            // was created.
            FilterActionViewModel.ToggleMasterFilterProperty(_currentDashboardReport.AddedControls[_controlName], _value);
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            // Undo sets the negated value rather than a recorded prior state, so it restores
            // correctly only if the property held !_value before Execute.
            FilterActionViewModel.ToggleMasterFilterProperty(_currentDashboardReport.AddedControls[_controlName],
                                                             !_value);
        }
    }
}
