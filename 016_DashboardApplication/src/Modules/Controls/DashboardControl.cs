using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.Dashboard.Base.Serialization.Widgets;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Base of every widget of a dashboard: its identity, the name the user sees, its dirty state,
    /// its links to other dashboards and its place (canvas, filter area, global filter area).
    /// </summary>
    public abstract class DashboardControl : Control, IDashboardItem
    {
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(DashboardControl),
            new PropertyMetadata(string.Empty, (obj, args) => ((DashboardControl)obj).OnPropertyChanged("DisplayName")));

        public static readonly DependencyProperty IsControlConfiguredProperty = DependencyProperty.Register("IsControlConfigured", typeof(bool), typeof(DashboardControl),
            new PropertyMetadata(false, (obj, args) => ((DashboardControl)obj).OnPropertyChanged("IsControlConfigured")));

        private bool isDirty;
        private bool isLinked;

        protected DashboardControl()
        {
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Version of the designer that made the widget, kept in the dashboard file.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Id of the widget, kept in the dashboard file.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Name the user gives the widget.
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// Set once the widget has data assigned.
        /// </summary>
        public bool IsControlConfigured
        {
            get { return (bool)GetValue(IsControlConfiguredProperty); }
            set { SetValue(IsControlConfiguredProperty, value); }
        }

        /// <summary>
        /// Set when the widget has changes that are not saved.
        /// </summary>
        public bool IsDirty
        {
            get { return this.isDirty; }
            set { this.isDirty = value; this.OnPropertyChanged("IsDirty"); }
        }

        /// <summary>
        /// The dashboard, URL or widget that a click on the widget opens.
        /// </summary>
        public DashboardLink DashboardLinks { get; set; }

        /// <summary>
        /// The linking panel that edits <see cref="DashboardLinks"/>.
        /// </summary>
        public DashboardLinking DashboardLinkContent { get; set; }

        public bool IsLinked
        {
            get { return this.isLinked; }
            set { this.isLinked = value; this.OnPropertyChanged("IsLinked"); }
        }

        /// <summary>
        /// The click, double-click and hover actions of the widget.
        /// </summary>
        public List<ActionSetting> ActionCollection { get; set; }

        /// <summary>
        /// Set when the widget stands in the filter area of the dashboard.
        /// </summary>
        public bool IsInFilterArea { get; set; }

        /// <summary>
        /// Set when the widget stands in the global filter area of the dashboards.
        /// </summary>
        public bool IsInGlobalFilterArea { get; set; }

        /// <summary>
        /// Set when the widget does not take the filters of the master widgets.
        /// </summary>
        public bool IgnoreMasterFilter { get; set; }

        /// <summary>
        /// Set when the widget is in the package but not on the canvas of a dashboard.
        /// </summary>
        public bool IsNotInCanvas { get; set; }

        /// <summary>
        /// Set when the designer may assign data to the widget.
        /// </summary>
        public bool EnableAssignData { get; set; }

        /// <summary>
        /// Set while the widget clears its filter.
        /// </summary>
        public bool IsReset { get; set; }

        /// <summary>
        /// Name of the widget in the package it was imported from.
        /// </summary>
        public string ImportedWidgetOldName { get; set; }

        /// <summary>
        /// Id of the widget in the package it was imported from.
        /// </summary>
        public Guid ImPortedWidgetOldGuid { get; set; }

        public abstract IDashboardItem Clone();

        /// <summary>
        /// Sets the widget's properties back to their defaults.
        /// </summary>
        public virtual void ResetProperties()
        {
        }

        public virtual void Dispose()
        {
            this.PropertyChanged = null;
            this.DashboardLinks = null;
            this.DashboardLinkContent = null;
        }

        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
