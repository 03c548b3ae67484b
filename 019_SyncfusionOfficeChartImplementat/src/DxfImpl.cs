namespace Syncfusion.OfficeChart.Implementation.XmlReaders
{
    /// <summary>
    /// Represents the overwride formatting parameters. For more info see <see cref="http://office.microsoft.com/en-in/excel/HP052090671033.aspx"/>.
    /// </summary>
    internal class DxfImpl
    {
        #region Fields

        Collections.BordersCollection m_borders;
        FillImpl m_fill;
        FontImpl m_font;
        FormatImpl m_format;

        #endregion


        #region Properties

        /// <summary>
        /// Format record
        /// </summary>
        public FormatImpl FormatRecord
        {
            // The properties hand back and store the live objects, so a change through one of them
            // also reaches this entry.
            get
            {
                return m_format;
            }
            set
            {
                m_format = value;
            }
        }

        /// <summary>
        /// Get or set the fill
        /// </summary>
        public FillImpl Fill
        {
            get
            {
                return m_fill;
            }
            set
            {
                m_fill = value;
            }
        }

        /// <summary>
        /// Gets or sets the font
        /// </summary>
        public FontImpl Font
        {
            get
            {
                return m_font;
            }
            set
            {
                m_font = value;
            }
        }

        /// <summary>
        /// Gets or sets the borders.
        /// </summary>
        public Collections.BordersCollection Borders
        {
            get
            {
                return m_borders;
            }
            set
            {
                m_borders = value;
            }
        }

        #endregion


        #region Constructors

        public DxfImpl()
            : base()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Returns a clone of an existing instance.</returns>
        public DxfImpl Clone(WorkbookImpl book)
        {
            // MemberwiseClone copies the references to all four parts, so each one is replaced
            // below; a part that was left out would stay shared with the source entry.
            DxfImpl objClone = (DxfImpl)MemberwiseClone();
            // Borders, font and format are cloned against the target workbook so that they belong
            // to it; only the fill is cloned without one.
            objClone.m_borders = (Collections.BordersCollection)m_borders.Clone(book);
            objClone.m_fill = m_fill.Clone();
            objClone.m_font = m_font.Clone(book);
            objClone.m_format = (FormatImpl)m_format.Clone(book);
            return objClone;
        }
        #endregion
    }
}
