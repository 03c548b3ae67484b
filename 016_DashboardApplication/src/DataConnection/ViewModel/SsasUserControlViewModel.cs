/*
 * Turns the fields of an Analysis Services connection into a connection string.
 * SsasConnectionString converts the current model through
 * MainWindowViewModel.GetConnectionParameters and hands the result to ConnectionStringGenerator
 * with the SSAS provider type on every read. ResetViewModel swaps in a new, empty model.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The Analysis Services connection of the data source wizard.
    /// </summary>
    public class SsasUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        private ConnectionParameter model;

        public SsasUserControlViewModel(IConnectionProvider connectionProvider)
        {
            this.ConnectionProvider = connectionProvider;
            this.Model = new ConnectionParameter();
        }

        public ConnectionParameter Model
        {
            get { return this.model; }
            set { this.model = value; this.OnPropertyChanged("Model"); }
        }

        /// <summary>
        /// The connection string built from the model as it stands.
        /// </summary>
        public string SsasConnectionString
        {
            get
            {
                ConnectionParameters parameters = MainWindowViewModel.GetConnectionParameters(this.Model);
                // Nothing is cached, so a field edited on the model shows up in the very next
                // read.
                return new ConnectionStringGenerator().GetConnectionString(parameters, ConnectionProviderType.SSAS, OdbcDbmsType.ALL);
            }
        }

        private IConnectionProvider ConnectionProvider { get; set; }

        internal void ResetViewModel()
        {
            // Replaces the whole model, so views bound through Model pick up the empty values from
            // the Model change notification.
            this.Model = new ConnectionParameter();
        }
    }
}
