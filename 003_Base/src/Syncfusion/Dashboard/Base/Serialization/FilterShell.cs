using System.Collections.ObjectModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A filter that a master widget passes to a widget of another data source: the columns that
    /// join the two.
    /// </summary>
    public class FilterShell
    {
        public FilterShellColumn SourceColumn { get; set; }

        public FilterShellColumn TargetColumn { get; set; }

        public string SourceDataSource { get; set; }

        public string TargetDataSource { get; set; }

        public bool IsEdit { get; set; }

        public ObservableCollection<ColumnAliasPair> TargetColumns { get; set; }

        public string TempTargetDataSource { get; set; }
    }

    /// <summary>
    /// A column named in a <see cref="FilterShell"/>.
    /// </summary>
    public class FilterShellColumn
    {
        public string UniqueColumn { get; set; }

        public string Caption { get; set; }
    }
}
