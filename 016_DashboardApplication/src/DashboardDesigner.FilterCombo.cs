using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>
        /// Adds the combo box filter widget, new, saved, undone or cloned, as the list box filter
        /// it derives from is added, under the combo box's own name and type.
        /// </summary>
        public DashboardControlsContainer AddEjFilterComboControl(TileInformation tileInformation, string oldName,
            string controlName, string displayName, Guid id, int rowSpan, int columnSpan, LabelSettings label, DashboardEjFilterComboBox dashboardEjFilterComboBox,
            RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            return AddEjListBoxControl(tileInformation, oldName, controlName, displayName, id, rowSpan, columnSpan, label, dashboardEjFilterComboBox,
                clonedRelationalReport, controlOrigin, isNotInCanvas, ControlTypeConstants.EjFilterCombo);
        }
    }
}
