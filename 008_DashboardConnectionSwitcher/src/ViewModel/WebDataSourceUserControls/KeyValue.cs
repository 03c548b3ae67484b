namespace DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls
{
    /// <summary>
    /// Viewmodel for the key value pair
    /// </summary>
    /// <seealso cref="DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls.ViewModelBase" />
    public class KeyValue : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Backing field for ParameterKey; setting the property raises a change notice for binding.
        /// </summary>
        private string parameterKey;
        private string parameterValue;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the parameter key.
        /// </summary>
        /// <value>
        /// The parameter key.
        /// </value>
        public string ParameterKey
        {
            get
            {
                return this.parameterKey;
            }
            set
            {
                this.parameterKey = value;
                OnPropertyChanged("ParameterKey");
            }
        }
        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>
        /// The parameter value.
        /// </value>
        public string ParameterValue
        {
            get
            {
                return parameterValue;
            }

            // A change notice is raised on every set, even if the value is unchanged.
            set
            {
                parameterValue = value;
                OnPropertyChanged("ParameterValue");
            }
        }
        #endregion
    }
}
