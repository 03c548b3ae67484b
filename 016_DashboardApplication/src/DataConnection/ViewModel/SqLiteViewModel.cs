namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data.Connection;

    /// <summary>
    /// The SQLite connection of the data source wizard: a local database file or one taken from a
    /// cloud link.
    /// </summary>
    public class SqLiteViewModel : ViewModelBase
    {
        private ConnectionParameter model;
        private string selectedCloudType;
        private string selectedFile;

        public SqLiteViewModel()
        {
            this.Model = new ConnectionParameter { IsLocal = true };
        }

        public ConnectionParameter Model
        {
            get { return this.model; }
            set { this.model = value; this.OnPropertyChanged("Model"); }
        }

        /// <summary>
        /// The cloud service chosen; a local connection keeps the model's type.
        /// </summary>
        public string SelectedCloudType
        {
            get { return this.selectedCloudType; }
            set
            {
                this.selectedCloudType = this.Model.IsLocal ? this.Model.SelectedType : value;
                this.OnPropertyChanged("SelectedCloudType");
            }
        }

        /// <summary>
        /// The server file chosen; a local connection keeps the model's file.
        /// </summary>
        public string SelectedFile
        {
            get { return this.selectedFile; }
            set
            {
                this.selectedFile = this.Model.IsLocal ? this.Model.SelectedFile : value;
                this.OnPropertyChanged("SelectedFile");
            }
        }

        /// <summary>
        /// The connection string of the database file; a cloud file is fetched to a local path
        /// first. Empty while no file is chosen.
        /// </summary>
        internal string ConnectionString
        {
            get
            {
                if (this.Model.IsCloud && string.IsNullOrEmpty(this.Model.FilePath))
                {
                    this.Model.FilePath = ConnectionModel.GetFilePathForCloudData(MainWindowViewModel.GetConnectionParameters(this.Model));
                }

                return string.IsNullOrEmpty(this.Model.FilePath) ? string.Empty : "Data Source=" + this.Model.FilePath + ";Version=3;New=False;Compress=True;";
            }
        }

        internal void ResetViewModel()
        {
            this.Model.FilePath = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.SelectedFile = string.Empty;
            this.SelectedCloudType = string.Empty;
            this.SelectedFile = string.Empty;
        }
    }
}
