using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// SetMasterSlaveFilterActionCommand
    /// </summary>
    internal class SetMasterSlaveFilterActionCommand:DashboardCommandBase,IDashboardCommand
    {
        /// <summary>
        /// The old master slave filter action
        /// </summary>
        private List<MasterSlaveFilterAction> _oldMasterSlaveFilterAction;

        /// <summary>
        /// The master slave filter action
        /// </summary>
        private List<MasterSlaveFilterAction> _masterSlaveFilterAction;

        /// <summary>
        /// The designer
        /// </summary>
        private DashboardDesigner _designer;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SetMasterSlaveFilterActionCommand" /> class.
        /// </summary>
        /// <param name="masterSlaveFilterAction">The master slave filter action list.</param>
        /// <param name="designer">The designer.</param>
        public SetMasterSlaveFilterActionCommand(List<MasterSlaveFilterAction> masterSlaveFilterAction,DashboardDesigner designer)
        {
            // This keeps the list reference itself, so if the caller changes the designer's list
            // in place before execution, undo restores the changed contents.
            _oldMasterSlaveFilterAction = designer.MasterSlaveFilterActions;
            _masterSlaveFilterAction = masterSlaveFilterAction;
            _designer = designer;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            _designer.MasterSlaveFilterActions = _masterSlaveFilterAction;
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            _designer.MasterSlaveFilterActions = _oldMasterSlaveFilterAction;
        }
    }
}
