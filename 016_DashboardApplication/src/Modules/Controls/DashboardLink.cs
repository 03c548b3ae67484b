using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Represents the dependency objects or properties to have attached successfully 
    /// and perform URL linking
    /// </summary>
    public class DashboardLink : DependencyObject, ICloneable
    {
        /// <summary>
        /// Every collection starts empty rather than null, so callers can enumerate or add without
        /// a null check unless an internal setter later assigns null.
        /// </summary>
        public DashboardLink()
        {
            this.PassingParameters = new List<string>();
            this.MasterWidgetCollection = new List<MasterWidgetDetail>();
            this.ColumnUrlDetailsList = new ObservableCollection<GridColumnUrlDetails>();
            // The grid link kind starts as Default. LinkType is left at its enum default.
            this.GridUrlType = UrlLinkType.Default;
        }

        /// <summary>
        /// Gets or sets the selected report file path.
        /// </summary>
        /// <value>The selected report file path.</value>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string ReportUrlPath
        {
            get;
            set;
        }
     
      
        /// <summary>
        /// Gets or sets the report display name.
        /// </summary>
        /// <value>The report display name.</value>
        public string ReportDisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the report unique name.
        /// </summary>
        /// <value>The report unique name.</value>
        public string ReportUniqueName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has errors].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has errors]; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is report linked.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is report linked; otherwise, <c>false</c>.
        /// </value>
        public bool IsReportLinked
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the passing parameters.
        /// </summary>
        /// <value>The passing parameters.</value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> PassingParameters
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the master widget collection.
        /// </summary>
        /// <value>The master widget collection.</value>
        internal List<MasterWidgetDetail> MasterWidgetCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the grid URL.
        /// </summary>
        /// <value>The type of the grid URL.</value>
        public UrlLinkType GridUrlType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the link.
        /// </summary>
        /// <value>The type of the link.</value>
        public LinkType LinkType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column URL details list.
        /// </summary>
        /// <value>The column URL details list.</value>
        public ObservableCollection<GridColumnUrlDetails> ColumnUrlDetailsList
        {
            get;
            internal set;
        }

        /// <summary>
        /// Creates new instance of the <see cref="DashboardLink"/>.
        /// </summary>
        /// <returns><see cref="DashboardLink"/> as cloned object</returns>
        public object Clone()
        {
            // PassingParameters and MasterWidgetCollection are copied into new lists, so adding to or
            // removing from the copy's lists leaves the source's untouched.
            DashboardLink dashboardLink = new DashboardLink
            {
                ReportUrlPath = this.ReportUrlPath,
                ReportDisplayName = this.ReportDisplayName,
                ReportUniqueName = this.ReportUniqueName,
                IsReportLinked = this.IsReportLinked,
                PassingParameters = new List<string>(this.PassingParameters),
                MasterWidgetCollection = new List<MasterWidgetDetail>(this.MasterWidgetCollection),
                GridUrlType = this.GridUrlType,
                LinkType = this.LinkType,
                HasErrors = this.HasErrors,
            };
            // Each column entry is cloned, so editing a column on the copy leaves the source
            // untouched. If an entry's Clone returns some other type, the "as" cast yields null
            // and a null entry is added.
            foreach (var item in ColumnUrlDetailsList)
            {
                // This adds to the list the constructor created, because the object initializer
                // above never replaces ColumnUrlDetailsList.
                dashboardLink.ColumnUrlDetailsList.Add(item.Clone() as GridColumnUrlDetails);
            }
            // The result is typed as object to satisfy ICloneable, so callers must cast it back to
            // DashboardLink.
            return dashboardLink;
        }

    }
}
