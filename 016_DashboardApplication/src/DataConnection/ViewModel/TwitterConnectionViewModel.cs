namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.ViewModel;

    /// <summary>
    /// The Twitter connection of the data source wizard: the screen name the log-on returned.
    /// </summary>
    public class TwitterConnectionViewModel : ViewModelBase
    {
        private string userName;

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; this.OnPropertyChanged("UserName"); }
        }
    }
}
