/*
 * A checkable data source that raises IsChecked only when the value actually changes.
 */
namespace DashboardConnectionSwitcher.Model
{
    using System.ComponentModel;

    /// <summary>
    /// A data source of a listed dashboard; only checked ones are switched.
    /// </summary>
    public class DataSourceInfo : INotifyPropertyChanged
    {
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DataSourceName { get; set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // Skipping equal values keeps DashboardInfo from recomputing its state on no-op
                // assignments.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }
    }
}
