/*
 * Describes a link from a dashboard to a target: its path, report names, link type, whether the
 * path is physical, and a grid URL type. DashboardLinkModel holds a list of LinkedDashboardControl
 * entries, each named by a master control and carrying its own ColumnMapModel list, plus a
 * top-level ColumnMapModel list. Both lists on DashboardLinkModel are get-only, so they stay null
 * until the matching Initializes method runs. LinkedDashboardControl builds its list in its
 * constructor instead.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Model
{
    [System.Serializable]
    public class DashboardLinkModel
    {
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<LinkedDashboardControl> _linkedControls;
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<ColumnMapModel> _columnsCollection;

        /// <summary>
        /// Gives LinkedControls a fresh empty list; calling it again drops any entries already
        /// added.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public void InitializesLinkedControl(List<LinkedDashboardControl> linkedControls)
        {
            linkedControls = new List<LinkedDashboardControl>();
            _linkedControls = linkedControls;
        }

        /// <summary>
        /// Gives ColumnsCollection a fresh empty list; calling it again drops any mappings already
        /// added.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public void InitializesColumnCollection(List<ColumnMapModel> columnsCollection)
        {
            columnsCollection = new List<ColumnMapModel>();
            _columnsCollection = columnsCollection;
        }

        public string Path
        {
            get;
            set;
        }

        public string ReportName
        {
            get;
            set;
        }

        public string ReportDisplayName
        {
            get;
            set;
        }

        public LinkType LinkType
        {
            get;
            set;
        }

        public bool IsPhysicalPath
        {
            get;
            set;
        }

        public UrlLinkType GridUrlType
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter; callers add entries to the returned list, which is null before
        /// InitializesLinkedControl.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<LinkedDashboardControl> LinkedControls
        {
            get
            {
                return _linkedControls;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<ColumnMapModel> ColumnsCollection
        {
            get
            {
                return _columnsCollection;
            }
        }
    }

    [System.Serializable]
    public class LinkedDashboardControl
    {
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<ColumnMapModel> _columnsCollection;

        /// <summary>
        /// Creates the column list here, so ColumnsCollection is never null for a constructed
        /// instance, only empty.
        /// </summary>
        public LinkedDashboardControl(string masterControl)
        {
            MasterControl = masterControl;
            _columnsCollection = new List<ColumnMapModel>();
        }

        public string MasterControl
        {
            get;
            set;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<ColumnMapModel> ColumnsCollection
        {
            get
            {
                return _columnsCollection;
            }
        }
    }

    /// <summary>
    /// One mapping entry pairs a Column and UColumn with the SourceColumn and SourceControl it
    /// comes from.
    /// </summary>
    [System.Serializable]
    public class ColumnMapModel
    {
        public string Column
        {
            get;
            set;
        }

        public string UColumn
        {
            get;
            set;
        }
		
        public string SourceColumn
        {
            get;
            set;
        }

        public string SourceControl
        {
            get;
            set;
        }
    }
}
