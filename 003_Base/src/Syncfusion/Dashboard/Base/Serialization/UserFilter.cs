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

        /// <summary>Gets or sets the JSON of the map from each user or group to the column values it may see.</summary>
        public string UserValueMappings { get; set; }

        /// <summary>Gets or sets the user property an automatic mapping compares with the column's values.</summary>
        public UserFilterBasedOn BasedOn { get; set; }

        /// <summary>Gets or sets whether the values were mapped by hand or automatically.</summary>
        public UserFilterMode Mode { get; set; }
    }

    /// <summary>
    /// A user filter whose value comes from a dashboard parameter.
    /// </summary>
    public class DashboardParameterUserFilter
    {
        public string ParameterName { get; set; }

        public string UserFilterName { get; set; }

        public bool IsSelected { get; set; }

        public UserFilterBasedOn UserFilterMappingBasedOn { get; set; }

        public UserFilterMode UserFilterModeAction { get; set; }

        public string UserFilterValueMappings { get; set; }
    }

    /// <summary>The user property an automatic user filter mapping compares with a column's values.</summary>
    public enum UserFilterBasedOn
    {
        UserName,
        FullName,
        Email
    }

    /// <summary>Whether a user filter's values were mapped by hand or automatically.</summary>
    public enum UserFilterMode
    {
        Manual,
        Automatic
    }
}
