using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// What a live (ODBC ANSI SQL) connection could not do for a widget: the features its SQL
    /// cannot express (a changed data type, standard deviation, variance, a relative date filter),
    /// or a query the server refused. Either is a reason to offer the extract mode.
    /// </summary>
    public class UnsupportedFeatures
    {
        /// <summary>Gets the names of the features the query could not express.</summary>
        public List<string> Features { get; } = new List<string>();

        /// <summary>Gets or sets whether the server refused the query.</summary>
        public bool HasQueryError { get; set; }

        public bool HasUnsupportedFeature
        {
            get { return this.HasQueryError || this.Features.Count > 0; }
        }

        /// <summary>Gets whether the query failed though it used no unsupported feature.</summary>
        public bool IsOnlyQueryError
        {
            get { return this.HasQueryError && this.Features.Count == 0; }
        }

        /// <summary>Forgets what was recorded, once the user has been told.</summary>
        public void Clear()
        {
            this.Features.Clear();
            this.HasQueryError = false;
        }
    }
}
