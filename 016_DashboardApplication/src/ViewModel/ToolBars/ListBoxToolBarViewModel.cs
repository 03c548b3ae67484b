namespace DashboardApplication.ViewModel.ToolBars
{
    #region Namespaces

    using DashboardApplication.Modules.Controls;

    #endregion

    /// <summary>
    /// Toolbar model that holds the list box widget being configured and raises a change notice
    /// when it is replaced.
    /// </summary>
    public class ListBoxToolBarViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The ej listbox
        /// </summary>
        DashboardEjListBox ejListbox;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the ej listbox.
        /// </summary>
        /// <value>
        /// The ej listbox.
        /// </value>
        public DashboardEjListBox EJListBox
        {
            get
            {
                return this.ejListbox;
            }

            set
            {
                this.ejListbox = value;
                // The notice is raised under the name "EJListBox", matching the property name.
                // Bindings to the property name match on that exact text.
                this.OnPropertyChanged("EJListBox");
            }
        }

        #endregion

        #region Constructors

        #endregion
    }
}
