/*
 * Gathers a dashboard's layout, filter panel, widget reports, data sources and relational reports
 * in one object, with name lookups over the widgets and relational reports and a shallow Clone.
 * The constructor fills the layout, filter panel and report collection so they are set on a new
 * instance. The widget and data source lists start empty and are filled through their getters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Report;

namespace Syncfusion.DashboardService.Model
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
    public class DashboardInformation : ICloneable
    {
        /// <summary>
        /// Readonly and exposed without a setter, so callers change the lists' contents but never
        /// swap the lists themselves; Clone relies on this and fills its copy with AddRange.
        /// </summary>
        private readonly List<Report> widgets = new List<Report>();
        private readonly List<DataSource> dataSources = new List<DataSource>();

        public DashboardLayout DashboardLayout { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<Report> Widgets
        {
            get
            {
                return widgets;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<DataSource> DataSources
        {
            get
            {
                return dataSources;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public RelationalReportCollection Reports { get; set; }

        public FilterLayoutSerializer FilterPanel { get; set; }

        public DashboardInformation()
        {
            DashboardLayout = new DashboardLayout();
            FilterPanel = new FilterLayoutSerializer();
            Reports = new RelationalReportCollection();
        }

        /// <summary>
        /// Linear scan comparing each widget's DashboardItem.ReportName with case-sensitive string
        /// equality; returns the first match, or null when none matches or Widgets is empty.
        /// </summary>
        public Report GetReportByName(string reportName)
        {
            foreach (var dashboardWidget in Widgets)
            {
                if (dashboardWidget.DashboardItem.ReportName == reportName)
                {
                    return dashboardWidget;
                }
            }
            return null;
        }

        public RelationalReport GetRelationalReportByName(string reportName)
        {
            foreach (var relationReport in Reports)
            {
                if (relationReport.ReportName == reportName)
                {
                    return relationReport;
                }
            }
            return null;
        }

        /// <summary>
        /// Shallow: the clone takes the source's DashboardLayout, FilterPanel and Reports as they
        /// are, and the objects the constructor made for them are dropped. Its own new lists
        /// receive the same widgets and data sources without cloning each one, so adding to or
        /// removing from the clone's lists leaves the source's lists unchanged.
        /// </summary>
        public object Clone()
        {
            var dbInformation = new DashboardInformation()
            {
                DashboardLayout = DashboardLayout,
                FilterPanel = FilterPanel,
                Reports = Reports
            };
            dbInformation.Widgets.AddRange(Widgets);
            dbInformation.DataSources.AddRange(DataSources);
            return dbInformation;
        }
    }
}
