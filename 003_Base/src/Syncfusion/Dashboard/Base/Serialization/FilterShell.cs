using System.Collections.ObjectModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A filter that a master widget passes to the widgets of a data source, its own or another:
    /// the columns that join the two.
    /// </summary>
    public class FilterShell
    {
        public FilterShellColumn SourceColumn { get; set; }

        public FilterShellColumn TargetColumn { get; set; }

        public string SourceDataSource { get; set; }

        public string TargetDataSource { get; set; }

        public bool IsEdit { get; set; }

        public ObservableCollection<ColumnAliasPair> TargetColumns { get; set; }

        /// <summary>Gets or sets the columns of the source data source the user could choose from.</summary>
        public ObservableCollection<ColumnAliasPair> SourceColumns { get; set; }

        /// <summary>Gets or sets the data sources the filter could be passed to.</summary>
        public ObservableCollection<string> TargetDataSources { get; set; }

        public string TempTargetDataSource { get; set; }

        /// <summary>Gets or sets the source column while the filter is being edited.</summary>
        public FilterShellColumn TempSourceColumn { get; set; }

        /// <summary>Gets or sets the target column while the filter is being edited.</summary>
        public FilterShellColumn TempTargetColumn { get; set; }
    }

    /// <summary>
    /// A column named in a <see cref="FilterShell"/>.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(ColumnAliasPair))]
    public class FilterShellColumn
    {
        public string UniqueColumn { get; set; }

        public string Caption { get; set; }

        public FilterShellColumn Clone()
        {
            return (FilterShellColumn)this.MemberwiseClone();
        }
    }
}
