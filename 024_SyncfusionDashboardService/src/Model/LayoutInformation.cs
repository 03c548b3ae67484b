using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents details about layout
    /// </summary>
    public class LayoutInformation
    {
        /// <summary>
        /// Set only by GetLabelProperties, which records the most recent name passed in.
        /// </summary>
        private string _name;

        /// <summary>
        /// Exposed read only. Only the constructors that take parameterColumns set it; otherwise it
        /// stays null.
        /// </summary>
        private Dictionary<string, List<LabelParameterInfo>> _parameterColumns;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutInformation"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="labelInfo">The label info.</param>
        /// <param name="name">The name.</param>
        /// <param name="isMaster">The isMaster .</param>
        /// <param name="parameterColumns">The parameter columns</param>
        /// <param name="guid">The guid</param>
        /// <param name="reportName">The report Name</param>
        /// <param name="isLink">The IsLink flag</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public LayoutInformation(int row, int column, int colSpan, int rowSpan, LabelSettings labelInfo, string name, bool isMaster, Dictionary<string, List<LabelParameterInfo>> parameterColumns, string guid, string reportName, bool isLink)
        {
            // Assignment order matters little here, but GetLabelProperties receives name directly
            // and does not read the Name property.
            Column = column;
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = colSpan;
            // The given LabelSettings object is changed in place when its Description is empty, so
            // the caller's instance is changed too.
            Label = GetLabelProperties(labelInfo, name);
            Name = name;
            IsMaster = isMaster;
            _parameterColumns = parameterColumns;
            Guid = guid;
            ReportName = reportName;
            IsLink = isLink;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutInformation"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="name">The name.</param>
        /// <param name="isMaster">The isMaster.</param>
        /// <param name="guid">The guid</param>
        /// <param name="reportName">The report Name</param>
        /// <param name="isLink">The IsLink flag</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public LayoutInformation(int row, int column, int colSpan, int rowSpan, string name, bool isMaster, string guid, string reportName, bool isLink)
        {
            // This overload sets no Label or parameter columns, so both stay null.
            Column = column;
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = colSpan;
            Name = name;
            IsMaster = isMaster;
            Guid = guid;
            ReportName = reportName;
            IsLink = isLink;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutInformation"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="name">The name.</param>
        /// <param name="isMaster">The isMaster.</param>
        /// <param name="guid">The guid</param>
        /// <param name="reportName">The report Name</param>
        /// <param name="displayName">The displayName</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public LayoutInformation(int row, int column, int colSpan, int rowSpan, string name, bool isMaster, string guid, string reportName, string displayName)
        {
            // This overload sets DisplayName but not IsLink, so IsLink stays false.
            Column = column;
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = colSpan;
            Name = name;
            IsMaster = isMaster;
            Guid = guid;
            ReportName = reportName;
            DisplayName = displayName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutInformation"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        /// <param name="labelInfo">The label info.</param>
        /// <param name="name">The name.</param>
        /// <param name="isMaster">The isMaster .</param>
        /// <param name="parameterColumns">The parameter columns</param>
        /// <param name="guid">The guid</param>
        /// <param name="reportName">The report Name</param>
        /// <param name="standardSize">The standard size</param>
        /// <param name="isLink">The IsLink flag</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public LayoutInformation(int row, int column, int colSpan, int rowSpan, LabelSettings labelInfo, string name, bool isMaster, Dictionary<string, List<LabelParameterInfo>> parameterColumns, string guid, string reportName, bool standardSize, bool isLink)
        {
            Column = column;
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = colSpan;
            // Same as the first overload, except that it also records IsStandardSize.
            Label = GetLabelProperties(labelInfo, name);
            Name = name;
            IsMaster = isMaster;
            _parameterColumns = parameterColumns;
            Guid = guid;
            ReportName = reportName;
            IsStandardSize = standardSize;
            IsLink = isLink;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutInformation"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="colSpan">The col span.</param>
        /// <param name="rowSpan">The row span.</param>
        public LayoutInformation(int row, int column, int colSpan, int rowSpan)
        {
            // Only position and size are set; every other member keeps its default.
            Column = column;
            Row = row;
            RowSpan = rowSpan;
            ColumnSpan = colSpan;
        }

        /// <summary>
        /// *********************************  LAYOUT ********************************* *
        /// Gets the parameter columns.
        /// </summary>
        /// <value>The parameter columns.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public Dictionary<string, List<LabelParameterInfo>> ParameterColumns
        {
            get
            {
                return _parameterColumns;
            }
        }
     

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        public int Row { get; set; }

        /// <summary>
        /// Gets or sets the column span.
        /// </summary>
        /// <value>The column span.</value>
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Gets or sets the row span.
        /// </summary>
        /// <value>The row span.</value>
        public int RowSpan { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public LabelSettings Label { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// unique name
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is master.
        /// </summary>
        /// <value><c>true</c> if this instance is master; otherwise, <c>false</c>.</value>
        public bool IsMaster { get; set; }

        /// <summary>
        /// Gets or sets the guid.
        /// </summary>
        /// <value>The guid</value>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the ReportName.
        /// </summary>
        /// <value>The report name</value>
        public string ReportName { get; set; }

        /// <summary>
        ///  To check whether the widget is in standard size(4 columns).
        /// </summary>
        public bool IsStandardSize { get; set; }
		
       	/// <summary>
        /// To check whether the widget is linked widget.
        /// </summary>
        public bool IsLink { get; set; }
		
        /// <summary>
        /// To check whether the widget is DrillThrough widget.
        /// </summary>
        public bool IsDrillThrough { get; set; }

        /// <summary>
        /// Fills in a default Description chosen by substring matches on the widget name. It
        /// returns null for a null label and leaves any non-empty Description untouched. The checks
        /// run in order and the first match wins, so "BubbleMap" matches the map branch before the
        /// "TreeMap" test. A name with no known substring leaves Description empty. A null name
        /// with a non-null label throws.
        /// </summary>
        public LabelSettings GetLabelProperties(LabelSettings label, string name)
        {
            _name = name;
            if (label == null)
                return label;
			        if (!string.IsNullOrEmpty(label.Description))
                return label;
			
            // The Chart branch excludes ComparisonChart and DrillChart so those two reach their
            // own branches below. For example, "DrillChart1" falls through to the DrillChart case.
            if (_name.IndexOf("Chart", System.StringComparison.Ordinal) != -1
                && _name.IndexOf("ComparisonChart", System.StringComparison.Ordinal) == -1
                && _name.IndexOf("DrillChart", System.StringComparison.Ordinal) == -1)
            {
                label.Description = "Chart control monitors varibles through x axis and y axis";
            }
            else if (_name.IndexOf("ComparisonChart", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "ComparisonChart control monitors varibles through x axis and y axis";
            }
            else if (_name.IndexOf("Card", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "Card control monitors effects of variables on difference between target Value and actual Value and also indicating it";
            }
            else if (_name.IndexOf("Grid", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "Grid control monitors variables through Column vise";
            }
            else if (_name.IndexOf("BubbleMap", System.StringComparison.Ordinal) != -1 || _name.IndexOf("PaletteMap", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "Map control monitors varibles through country or state vise";
            }
            else if (_name.IndexOf("TreeMap", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "TreeMap control monitors variables hierarchical way";
            }
            else if (_name.IndexOf("BulletGraph", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "BulletGraph monitors effects of variables on difference between target Value and actual Value";
            }
            else if (_name.IndexOf("LinearGauge", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "LinearGauge Control monitors effects of variables on difference between target Value and actual Value";
            }
            else if (_name.IndexOf("CircularGauge", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "CircularGauge control monitors effects of variables on difference between target Value and actual Value";
            }
            else if (_name.IndexOf("DrillChart", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "DrillChart control monitors variables through hierarchical way";
            }
            else if (_name.IndexOf("RangeNavigator", System.StringComparison.Ordinal) != -1)
            {
                label.Description = "RangeNavigator control monitors variables between particular times";
            }
            else if (_name.IndexOf("RangeSlider",System.StringComparison.Ordinal) != -1)
            {
                label.Description = "RangeSlider control monitors variables between particular times";
            }
            // This is the same instance that was passed in, now possibly changed.
            return label;
        }
    }
}
