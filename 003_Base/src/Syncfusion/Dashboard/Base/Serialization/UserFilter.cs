using System.Linq;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A filter a data source applies for the signed-in user: the rows each user or group may see.
    /// </summary>
    public class UserFilter
    {
        public string Column { get; set; }

        public bool IsDashboardParameter { get; set; }

        public string Name { get; set; }

        public string UniqueColumnName { get; set; }

        public string DataSource { get; set; }

        public string ModuleName { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>Gets or sets the values the filter keeps.</summary>
        public System.Collections.Generic.List<string> SelectedItemsList { get; set; } = new System.Collections.Generic.List<string>();

        /// <summary>Returns a copy of the filter with its own list of selected items.</summary>
        public UserFilter Clone()
        {
            var copy = (UserFilter)this.MemberwiseClone();
            copy.SelectedItemsList = this.SelectedItemsList?.ToList();
            return copy;
        }

        public string UserValueMappings { get; set; }
    }

    /// <summary>
    /// A user filter whose value comes from a dashboard parameter.
    /// </summary>
    public class DashboardParameterUserFilter
    {
        public string ParameterName { get; set; }

        public string UserFilterName { get; set; }

        public bool IsSelected { get; set; }
    }
}
