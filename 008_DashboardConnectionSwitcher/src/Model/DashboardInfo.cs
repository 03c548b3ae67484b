/*
 * Models a dashboard's three-state check box over its data sources. Setting the dashboard's state
 * pushes a definite value down to every data source, and any data source change recomputes the
 * dashboard's state from all of them.
 */
namespace DashboardConnectionSwitcher.Model
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// A dashboard listed on the main page with the data sources that match the chosen connection type.
    /// IsChecked is null while only some of its data sources are checked.
    /// </summary>
    public class DashboardInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The handler below writes this field directly, so the recomputed state is not pushed back
        /// down to the data sources.
        /// </summary>
        private bool? isChecked;

        private List<DataSourceInfo> dataSourceInfos;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DashboardName { get; set; }

        public bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                this.isChecked = value;
                if (value.HasValue && this.dataSourceInfos != null)
                {
                    // Setting null leaves the data sources as they are. With two unchecked
                    // sources, setting true first stores true. The first source's change then
                    // makes the handler compute null and raise IsChecked, and the second makes it
                    // true again, so listeners can see a brief null.
                    this.dataSourceInfos.ForEach(i => i.IsChecked = value.Value);
                }

                this.OnPropertyChanged("IsChecked");
            }
        }

        public List<DataSourceInfo> DataSourceInfos
        {
            get
            {
                return this.dataSourceInfos;
            }

            set
            {
                this.dataSourceInfos = value;
                // Subscribes each item of the new list; an item added later to the same list is
                // not watched.
                this.dataSourceInfos?.ForEach(i => i.PropertyChanged += this.DataSourceInfoPropertyChanged);
                this.OnPropertyChanged("DataSourceInfos");
            }
        }

        private void DataSourceInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool allChecked = this.dataSourceInfos.TrueForAll(i => i.IsChecked);
            bool noneChecked = this.dataSourceInfos.TrueForAll(i => !i.IsChecked);
            bool? state = allChecked ? true : noneChecked ? false : (bool?)null;
            if (state != this.isChecked)
            {
                this.isChecked = state;
                this.OnPropertyChanged("IsChecked");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
