using System.Collections.Generic;
using System.Threading;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication
{
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Rebuilds widgets from saved layout items, reading the reports of current-format
        /// packages from the package objects that the main window keeps for the package being
        /// opened or imported.
        /// </summary>
        public void DeserializeLayout(IEnumerable<DashboardItem> dashboardItems, bool isOldSydxFile, bool isNewSydw, bool fromImport, bool isSameReport, CancellationToken token = default)
        {
            this.DeserializeLayout(dashboardItems, this.MainWindow.serializableParameter, isOldSydxFile, isNewSydw, fromImport, isSameReport, token);
        }
    }
}
