namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Chart property - Get or set the X Column and Y Column info
    /// </summary>
    public class ChartPropertyModel
    {
        #region Fields

        /// <summary>
        /// Value for xtype;
        /// </summary>
        private string _xType = "category";

        /// <summary>
        /// Value for ytype
        /// </summary>
        private string _yType = "double";

        /// <summary>
        /// Value for xFormat
        /// </summary>
        private string _xFormat = "{Value}";

        /// <summary>
        /// Value for yFormat;
        /// </summary>
        private string _yFormat = "{Value}";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets for xcolumn
        /// </summary>
        public string XType
        {
            // Defaults to "category" when the caller never sets it.
            get
            {
                return this._xType;
            }

            set
            {
                this._xType = value;
            }
        }

        /// <summary>
        /// Gets or sets for ycolumn
        /// </summary>
        public string YType
        {
            // Defaults to "double" when the caller never sets it.
            get
            {
                return this._yType;
            }

            set
            {
                this._yType = value;
            }
        }

        /// <summary>
        /// Gets or sets for xformat
        /// </summary>
        public string XFormat
        {
            // Defaults to "{Value}", a template in which the placeholder stands for the raw axis
            // value. Setting null stores null and does not restore the default.
            get
            {
                return this._xFormat;
            }

            set
            {
                this._xFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets for yformat
        /// </summary>
        public string YFormat
        {
            // Same "{Value}" default and null behaviour as XFormat.
            get
            {
                return this._yFormat;
            }

            set
            {
                this._yFormat = value;
            }
        }

        #endregion
    }
}
