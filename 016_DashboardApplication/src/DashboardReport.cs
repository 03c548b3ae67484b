using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// One dashboard of the open package: its names and file, its widgets (on the canvas or not),
    /// the widget list entries, the relational report of each widget and the one in use, the
    /// filter layout, its settings and whether it has unsaved changes.
    /// </summary>
    public class DashboardReport : INotifyPropertyChanged, IDisposable
    {
        private string dashboardName;
        private string dashboardDisplayName;
        private bool isDirty;

        public DashboardReport()
        {
            this.Reports = new RelationalReportCollection();
            this.AddedControls = new Dictionary<string, DashboardControl>();
            this.WidgetCollection = new Dictionary<string, FrameworkElement>();
            this.Controls = new ObservableCollection<ContainerItem>();
            this.FilterLayout = new FilterLayout();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the columns or filters of a widget's report change and the widget must
        /// fetch its data again.
        /// </summary>
        public event EventHandler<EngineChangedEventArgs> ActiveColumnsChanged;

        /// <summary>
        /// Raised after the widgets were told of a report change, so that the field boxes of
        /// the designers show the report again.
        /// </summary>
        public event EventHandler ReportChanged;

        public Guid Id { get; set; }

        /// <summary>
        /// Id of the dashboard in the package it was imported from.
        /// </summary>
        public Guid ImportedDashboardOldGuid { get; set; }

        /// <summary>
        /// Name of the dashboard in the package, unique.
        /// </summary>
        public string DashboardName
        {
            get { return this.dashboardName; }
            set { this.dashboardName = value; this.OnPropertyChanged("DashboardName"); }
        }

        /// <summary>
        /// Name that the user sees and edits.
        /// </summary>
        public string DashboardDisplayName
        {
            get { return this.dashboardDisplayName; }
            set { this.dashboardDisplayName = value; this.OnPropertyChanged("DashboardDisplayName"); }
        }

        /// <summary>
        /// Package file the dashboard was opened from or saved to.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Culture the dashboard formats its values with.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// The settings of the dashboard: comments, export formats, global filter.
        /// </summary>
        public DashboardSettingModel DashboardSettings { get; set; }

        /// <summary>
        /// Design surface of the dashboard.
        /// </summary>
        public DesignPanel DesignPanel { get; set; }

        /// <summary>
        /// Relational report of each widget, named after it.
        /// </summary>
        public RelationalReportCollection Reports { get; set; }

        /// <summary>
        /// The report being designed.
        /// </summary>
        public RelationalReport ActiveReport { get; set; }

        /// <summary>
        /// Every widget of the dashboard by name, on the canvas or not.
        /// </summary>
        public Dictionary<string, DashboardControl> AddedControls { get; private set; }

        /// <summary>
        /// The widgets on the canvas by name.
        /// </summary>
        public Dictionary<string, FrameworkElement> WidgetCollection { get; private set; }

        /// <summary>
        /// Entries of the widgets container.
        /// </summary>
        public ObservableCollection<ContainerItem> Controls { get; internal set; }

        /// <summary>
        /// The filter area of the dashboard and its items.
        /// </summary>
        public FilterLayout FilterLayout { get; set; }

        /// <summary>
        /// Set when the dashboard or one of its widgets has changes that are not saved.
        /// </summary>
        public bool IsDirty
        {
            get { return this.isDirty; }
            set { this.isDirty = value; this.OnPropertyChanged("IsDirty"); }
        }

        public bool IsReportSaved { get; set; }

        public bool IsRefreshSettingsDeserialized { get; set; }

        /// <summary>
        /// Set when widgets wait for the user to update them before fetching data.
        /// </summary>
        public bool IsWidgetDataFetchingDeferred { get; set; }

        /// <summary>
        /// Adds a widget that stands on the canvas.
        /// </summary>
        public void AddControlCanvas(string name, DashboardControl control)
        {
            this.AddControl(name, control);
            this.WidgetCollection[name] = control;
        }

        /// <summary>
        /// Adds a widget of the dashboard; one already there under the name is replaced.
        /// </summary>
        public void AddControl(string name, DashboardControl control)
        {
            DashboardControl previous;
            if (this.AddedControls.TryGetValue(name, out previous) && previous != null)
            {
                previous.PropertyChanged -= this.Control_PropertyChanged;
            }

            this.AddedControls[name] = control;
            if (control != null)
            {
                control.PropertyChanged += this.Control_PropertyChanged;
            }
        }

        /// <summary>
        /// Removes the widget from the dashboard and from the canvas.
        /// </summary>
        public void RemoveControl(string name)
        {
            DashboardControl control;
            if (this.AddedControls.TryGetValue(name, out control) && control != null)
            {
                control.PropertyChanged -= this.Control_PropertyChanged;
            }

            this.AddedControls.Remove(name);
            this.WidgetCollection.Remove(name);
        }

        /// <summary>
        /// Makes the report of the named widget the active one.
        /// </summary>
        public void SetActiveReport(string reportName)
        {
            this.ActiveReport = this.Reports.FindReportByName(reportName);
        }

        /// <summary>
        /// Tells the widgets that a report changed.
        /// </summary>
        public void OnActiveColumnsChanged(EngineChangedEventArgs args)
        {
            if (this.ActiveColumnsChanged != null)
            {
                this.ActiveColumnsChanged(this, args);
            }

            if (this.ReportChanged != null)
            {
                this.ReportChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the active report through its widget's data engine and tells the widgets the
        /// result.
        /// </summary>
        public void NotifyOnReportChanged()
        {
            if (this.ActiveReport == null)
            {
                return;
            }

            DashboardControl widget;
            this.AddedControls.TryGetValue(this.ActiveReport.ReportName, out widget);
            var dataItem = widget as IDashboardDataItem;
            if (dataItem != null && dataItem.DataEngine != null)
            {
                this.OnActiveColumnsChanged(dataItem.DataEngine.NotifyOnActiveColumnsChanged(this.ActiveReport, null));
            }
        }

        /// <summary>
        /// Called when a widget becomes or stops being a master filter: the dashboard has changed,
        /// and a widget that no longer filters the others takes its filter back.
        /// </summary>
        public static void IsMasterFilterChanged(IDashboardDataItem widget)
        {
            if (widget == null || widget.CurrentDashboardReport == null)
            {
                return;
            }

            widget.CurrentDashboardReport.IsDirty = true;
            if (!widget.IsMasterFilter)
            {
                widget.ClearFilter();
            }
        }

        /// <summary>
        /// Marks the dashboard and its widgets saved.
        /// </summary>
        public void ResetIsDirty()
        {
            foreach (var control in this.AddedControls.Values.Where(i => i != null))
            {
                control.IsDirty = false;
            }

            this.IsDirty = false;
            this.IsReportSaved = true;
        }

        /// <summary>
        /// Empties the global filter dashboard: its widgets, reports and filter items.
        /// </summary>
        public void ClearGlobalFilterReport()
        {
            foreach (var control in this.AddedControls.Values.Where(i => i != null).ToList())
            {
                control.PropertyChanged -= this.Control_PropertyChanged;
                control.Dispose();
            }

            this.AddedControls.Clear();
            this.WidgetCollection.Clear();
            this.Controls.Clear();
            this.Reports.Clear();
            this.ActiveReport = null;
            this.FilterLayout = new FilterLayout();
        }

        public void Dispose()
        {
            foreach (var control in this.AddedControls.Values.Where(i => i != null))
            {
                control.PropertyChanged -= this.Control_PropertyChanged;
            }

            this.ActiveColumnsChanged = null;
            this.ReportChanged = null;
            this.PropertyChanged = null;
            this.AddedControls.Clear();
            this.WidgetCollection.Clear();
            this.Controls.Clear();
            this.ActiveReport = null;
            this.DesignPanel = null;
        }

        private void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A widget with unsaved changes makes its dashboard unsaved.
            var control = sender as DashboardControl;
            if (e.PropertyName == "IsDirty" && control != null && control.IsDirty && !this.IsDirty)
            {
                this.IsDirty = true;
                this.IsReportSaved = false;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
