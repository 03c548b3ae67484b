using System;
using System.IO;
using DashboardApplication.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// Members of the designer that its callers use.
    /// </summary>
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Takes this designer out of the instance list of the shared dashboard service settings,
        /// where StartDashboardService registered it, so the service no longer counts it as a user.
        /// </summary>
        internal void ClearDesignerGuidEntry()
        {
            string dashboardServiceSettingPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.MainWindow.InstanceGuid + "\\DashboardServiceSetting.xml";
            if (!File.Exists(dashboardServiceSettingPath))
            {
                return;
            }

            DashboardServicePreviewSettings dashboardServicePreviewSettings = DashboardServiceSerialization.Deserialize(dashboardServiceSettingPath);
            if (dashboardServicePreviewSettings.DashboardServiceInstances.Remove(designerGuid))
            {
                DashboardServiceSerialization.Serialize(dashboardServicePreviewSettings, dashboardServiceSettingPath);
            }
        }
    }
}
