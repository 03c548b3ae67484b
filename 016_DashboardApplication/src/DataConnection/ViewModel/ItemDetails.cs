namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES

    using DashboardApplication.ViewModel;

    #endregion

    /// <summary>
    /// Holds a category and the number of items in it.
    /// </summary>
    public class ItemDetails : ViewModelBase
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// The category name.
        /// </summary>
        private string _categories;

        /// <summary>
        /// The item count.
        /// </summary>
        private int _count;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemDetails"/> class.
        /// </summary>
        public ItemDetails()
        {
        }

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        /// <value>The category name.</value>
        public string Categories
        {
            get
            {
                return this._categories;
            }
            set
            {
                this._categories = value;
                this.OnPropertyChanged("Categories");
            }
        }

        /// <summary>
        /// Gets or sets the item count.
        /// </summary>
        /// <value>The item count.</value>
        public int Count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
                this.OnPropertyChanged("Count");
            }
        }

        #endregion
    }
}
