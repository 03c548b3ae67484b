namespace Syncfusion.Dashboard.Serialization.Serialization.DataSources
{
    /// <summary>
    /// A join between two data sources that a widget blends: the data sources and the columns their rows are matched on.
    /// </summary>
    public class MultiDataSourceJoinRelation
    {
        public string LeftDataSource { get; set; }

        public string LeftDataSourceColumn { get; set; }

        public bool LocalRelation { get; set; }

        public string RightDataSource { get; set; }

        public string RightDataSourceColumn { get; set; }
    }
}
