using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The expression of a calculated column: as the user wrote it and as it is queried.
    /// </summary>
    [XmlInclude(typeof(MeasureExpression))]
    public class ExpressionColumn
    {
        public List<string> BlendingDataSources { get; set; } = new List<string>();

        public List<string> ColumnNames { get; set; } = new List<string>();

        public ObservableCollection<string> DashboardParameter { get; set; }

        /// <summary>Gets or sets the data source whose columns the expression names.</summary>
        public string DataSourceName { get; set; }

        public string DisplayText { get; set; }

        public string Expression { get; set; }

        public string ExpressionNames { get; set; }

        public string ExpressionText { get; set; }

        public string FormattedExpression { get; set; }

        public string FormattedExpressionForTotalFunction { get; set; }

        public bool IsBlending { get; set; }

        public bool IsDashboardParameter { get; set; }

        public bool IsUserFilter { get; set; }

        public string RootParentName { get; set; }

        public string UserFormattedExpression { get; set; }

        public UserFunctionType UserFunctionType { get; set; }

        /// <summary>Returns a copy of the expression with its own lists.</summary>
        public object Clone()
        {
            var copy = (ExpressionColumn)this.MemberwiseClone();
            copy.BlendingDataSources = this.BlendingDataSources?.ToList();
            copy.ColumnNames = this.ColumnNames?.ToList();
            copy.DashboardParameter = this.DashboardParameter == null ? null : new ObservableCollection<string>(this.DashboardParameter);
            return copy;
        }
    }

    /// <summary>
    /// The expression of a calculated measure (an expression over summarised columns).
    /// </summary>
    public class MeasureExpression : ExpressionColumn
    {
        public string ColumnName { get; set; }

        public bool IsFormattedExpression { get; set; }
    }

    /// <summary>
    /// The detail of the signed-in user a user filter's expression compares with.
    /// </summary>
    public enum UserFunctionType
    {
        CurrentUsername,
        CurrentFullName,
        CurrentEmail
    }
}
