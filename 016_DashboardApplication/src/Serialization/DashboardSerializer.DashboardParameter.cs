/*
 * Builds the serializer's dashboard-parameter state from query parameters and user filters, and
 * maps column data types for SQLite sources. WrapDashboardParameter fills DashboardParameters and
 * DashboardParameterUserFilters, and GetUpdatedActualDataType translates SQLite type names through
 * the main window's view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using MessageBox = System.Windows.MessageBox;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        internal void WrapDashboardParameter(List<DashboardParameter> dynamicQueryParameters, List<UserFilter> UserFilters)
        {
            if (dynamicQueryParameters != null && dynamicQueryParameters.Count > 0)
            {
                // The list is kept by reference, and a null or empty argument leaves any earlier
                // DashboardParameters in place.
                this.DashboardParameters = dynamicQueryParameters;
            }

            // Rebuilding happens only when some filter's column matches a parameter name, but then
            // every filter flagged IsDashboardParameter is copied. With filters on "Region" and
            // "Date" and a parameter for "Region" only, both filters are added.
            if (UserFilters != null && UserFilters.Count > 0 && UserFilters.Any(i => this.DashboardParameters.Any(j=> j.ParameterName == i.Column )))
            {
                // Clearing first keeps repeated calls from adding duplicate entries.
                if (this.DashboardParameterUserFilters.Count > 0)
                {
                    this.DashboardParameterUserFilters.Clear();
                }

                UserFilters.ForEach((i) =>
                    {
                        if (i.IsDashboardParameter)
                        {
                            this.DashboardParameterUserFilters.Add(new DashboardParameterUserFilter()
                            {
                                UserFilterName = i.Name,
                                IsSelected = i.IsSelected,
                                ParameterName = i.Column,
                                UserFilterMappingBasedOn = i.BasedOn,
                                UserFilterModeAction = i.Mode,
                                UserFilterValueMappings = i.UserValueMappings
                            });
                        }
                    });
            }
        }

        private string GetUpdatedActualDataType(string actualDataType, ConnectionProviderType connectionType, OdbcDbmsType OdbcType)
        {
            if (string.IsNullOrEmpty(actualDataType))
            {
                return actualDataType;
            }

            // ODBC connections count as SQLite only when their DBMS type is SyncfusionSqLite.
            if (connectionType == ConnectionProviderType.Sqlite || (connectionType == ConnectionProviderType.Odbc && OdbcType == OdbcDbmsType.SyncfusionSqLite))
            {
                return this.mainWindow.ViewModel.GetSqlDataTypeOfSqliteDataType(actualDataType);
            }
            return actualDataType;
        }
    }
}
