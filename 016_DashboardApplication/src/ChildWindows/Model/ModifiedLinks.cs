namespace DashboardApplication.ChildWindows.Model
{
    /// <summary>
    /// The link wise random file path object
    /// </summary>
    public class ModifiedLinks
    {
        #region Private variable

        /// <summary>
        /// Represent the new file path
        /// </summary>
        string _newPath;

        /// <summary>
        /// Represent the old file path
        /// </summary>
        string _oldPath;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the new random file path.
        /// </summary>
        /// <value>The new path.</value>
        public string NewPath
        {
            // A plain pair of paths with no change notification; a binding to it does not refresh
            // when a path is reassigned.
            get
            {
                return _newPath;
            }
            set
            {
                _newPath = value;
            }

        }

        /// <summary>
        /// Gets or sets the old file path.
        /// </summary>
        /// <value>The old path.</value>
        public string OldPath
        {   
            // Holds the path before the change, paired with NewPath, which holds the randomly
            // generated replacement path.
            get
            {   
                return _oldPath;
            }
            set
            {
                _oldPath = value;
            }
        }
        #endregion        
    }
}
