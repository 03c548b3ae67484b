using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// The dashboard that a start argument asks the designer to open (read from the argument's
    /// JSON): its name, where its file is, and the SQL Server connections it takes its data from.
    /// </summary>
    public class DashboardReportDetails
    {
        public string DashboardName { get; set; }

        public string ReportLocation { get; set; }

        public List<Parameters> Parameters { get; set; }
    }

    /// <summary>One data source connection of a dashboard opened from a start argument.</summary>
    public class Parameters
    {
        public Parameters()
        {
            this.Parameter = new ObservableCollection<QueryParameters>();
        }

        public string ConnectionName { get; set; }

        /// <summary>The provider, by its ConnectionProviderType name.</summary>
        public string ConnectionType { get; set; }

        /// <summary>"0" for Windows authentication, otherwise SQL Server authentication.</summary>
        public string AuthenticationType { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool IsExtractMode { get; set; }

        public bool IsQueryMode { get; set; }

        public string QueryText { get; set; }

        /// <summary>The parameters of the query.</summary>
        public ObservableCollection<QueryParameters> Parameter { get; set; }

        /// <summary>The dashboard parameters the query refers to.</summary>
        public List<DashboardParameter> DashboardParameters { get; set; }
    }
}
