using DashboardApplication.ViewModel;

namespace DashboardApplication.Model.GridCustomzation
{
    /// <summary>
    /// Alignment settings for one grid column, with separate header and cell text flags, keyed by
    /// UniqueColumnName.
    /// </summary>
    public class GridColumnTextAlignmentModel : ViewModelBase
    {
        /// <summary>
        /// The _caption
        /// </summary>
        private string caption;

        /// <summary>
        /// The _is header left aligned
        /// </summary>
        private bool isHeaderLeftAligned;

        /// <summary>
        /// The _is header center aligned
        /// </summary>
        private bool isHeaderCenterAligned;

        /// <summary>
        /// The _is header right aligned
        /// </summary>
        private bool isHeaderRightAligned;

        /// <summary>
        /// The _is text left aligned
        /// </summary>
        private bool isTextLeftAligned;

        /// <summary>
        /// The _is text center aligned
        /// </summary>
        private bool isTextCenterAligned;

        /// <summary>
        /// The _is text right aligned
        /// </summary>
        private bool isTextRightAligned;

        /// <summary>
        /// The _unique column name
        /// </summary>
        private string uniqueColumnName;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is header left aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is header left aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeaderLeftAligned
        {
            // The setters below do not clear the other alignment flags, so keeping only one of
            // left, center and right true is up to the binding or the caller.
            get
            {
                return this.isHeaderLeftAligned;
            }

            // Change notification is raised on every set, even when the value is unchanged.
            set
            {
                this.isHeaderLeftAligned = value;
                this.OnPropertyChanged("IsHeaderLeftAligned");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is header center aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is header center aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeaderCenterAligned
        {
            get
            {
                return this.isHeaderCenterAligned;
            }

            set
            {
                this.isHeaderCenterAligned = value;
                this.OnPropertyChanged("IsHeaderCenterAligned");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is header right aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is header right aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeaderRightAligned
        {
            get
            {
                return this.isHeaderRightAligned;
            }

            set
            {
                this.isHeaderRightAligned = value;
                this.OnPropertyChanged("IsHeaderRightAligned");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is text left aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is text left aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsTextLeftAligned
        {
            get
            {
                return this.isTextLeftAligned;
            }

            set
            {
                this.isTextLeftAligned = value;
                this.OnPropertyChanged("IsTextLeftAligned");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is text center aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is text center aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsTextCenterAligned
        {
            get
            {
                return this.isTextCenterAligned;
            }

            set
            {
                this.isTextCenterAligned = value;
                this.OnPropertyChanged("IsTextCenterAligned");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is text right aligned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is text right aligned; otherwise, <c>false</c>.
        /// </value>
        public bool IsTextRightAligned
        {
            get
            {
                return this.isTextRightAligned;
            }

            set
            {
                this.isTextRightAligned = value;
                this.OnPropertyChanged("IsTextRightAligned");
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption
        {
            get
            {
                return this.caption;
            }

            set
            {
                this.caption = value;
                this.OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        /// <value>
        /// The name of the unique column.
        /// </value>
        public string UniqueColumnName
        {
            get
            {
                return this.uniqueColumnName;
            }

            set
            {
                // UniqueColumnName, not Caption, identifies the column, since captions can be
                // edited.
                this.uniqueColumnName = value;
                this.OnPropertyChanged("UniqueColumnName");
            }
        }
    }
}
