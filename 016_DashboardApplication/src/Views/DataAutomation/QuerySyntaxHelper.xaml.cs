namespace DashboardApplication.Views.DataAutomation
{
    using System.Windows.Controls;

    /// <summary>
    /// The query syntax tab of the data design view: how a query names its dashboard parameters.
    /// </summary>
    public partial class QuerySyntaxHelper : UserControl
    {
        public QuerySyntaxHelper()
        {
            this.InitializeComponent();
        }
    }
}
