using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Engine;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Defines view properties
    /// </summary>
    public class DashboardView
    {
        /// <summary>
        /// Gets or sets user ID(s) who have access on this object
        /// </summary>
        public int UserId { set; get; }

        /// <summary>
        /// Gets or sets dashboard view(saved layout) id 
        /// </summary>
        public Guid ViewId { set; get; }

        /// <summary>
        /// Gets or sets dashboard view(saved layout) name
        /// </summary>
        public String ItemName { set; get; }

        /// <summary>
        /// Gets or sets category name of a dashboard view(saved layout)
        /// </summary>
        public String CategoryName { set; get; }

        /// <summary>
        /// Gets or sets dashboard id of a dashboard view(saved layout)
        /// </summary>
        public Guid ItemId { set; get; }

        /// <summary>
        /// Gets or sets dashboard view name for a dashboard view(saved layout)
        /// </summary>
        public String ViewName { set; get; }

        /// <summary>
        /// Gets or sets query string for a dashboard view(saved layout)
        /// </summary>
        public String QueryString { set; get; }

        /// <summary>
        /// Gets or sets edit access of a dashboard view(saved layout)
        /// </summary>
        public Boolean CanEdit { set; get; }

        /// <summary>
        /// Gets or sets delete access of a dashboard view(saved layout)
        /// </summary>
        public Boolean CanDelete { set; get; }

        /// <summary>
        /// Gets or sets share access of a dashboard view(saved layout)
        /// </summary>
        public Boolean CanShare { set; get; }

        /// <summary>
        /// Gets or sets whether the dashboard view(saved layout) is active or not
        /// </summary>
        public Boolean IsActive { set; get; }
    }

    /// <summary>
    /// Defines DataSourceMappingInfo properties
    /// </summary>
    public class DataSourceMappingInfo
    {
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the DataSourceId
        /// </summary>
        public string DataSourceId { get; set; }
    }

    /// <summary>
    /// Defines ViewerReportApi properties
    /// </summary>
    public class ViewerReportApi
    {
        /// <summary>
        /// The DataSourceDefinition
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<byte> _dataSourceDefinition = new List<byte>();

        /// <summary>
        /// The ReportDefinition
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<byte> _reportDefinition = new List<byte>();

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the StatusMessage
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets the DataSourceDefinition
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<byte> DataSourceDefinition
        {
            get { return _dataSourceDefinition; }
        }

        /// <summary>
        /// Gets or sets the HasDataSources
        /// </summary>
        public bool HasDataSources { get; set; }

        /// <summary>
        /// Gets the ReportDefinition
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<byte> ReportDefinition
        {
            get { return _reportDefinition; }
        }
    }

    /// <summary>
    /// Defines ApiServiceResponse properties
    /// </summary>
    public class ApiServiceResponse
    {
        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the StatusMessage
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the ExpiresIn
        /// </summary>
        public string ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets the UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the UserId
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the ErrorCode
        /// </summary>
        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// Defines ApiResponse properties
    /// </summary>
    [DataContract(Name = "Data3", Namespace = "http://schemas.datacontract.org/2004/07/Syncfusion.Server.Base.DataClasses")]
    public class ApiResponse
    {
        /// <summary>
        /// Gets or sets the ApiStatus
        /// </summary>
        [DataMember]
        public bool ApiStatus { get; set; }

        /// <summary>
        /// Gets or sets the Result
        /// </summary>
        [DataMember]
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        [DataMember]
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the StatusMessage
        /// </summary>
        [DataMember]
        public string StatusMessage { get; set; }
    }

    /// <summary>
    /// Defines GroupResponse properties
    /// </summary>
    public class GroupResponse
    {
        /// <summary>
        /// The users of the Group
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<UserDetailResponse> _users = new List<UserDetailResponse>();

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the ActiveDirectoryGroupId
        /// </summary>
        public Guid? ActiveDirectoryGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Color
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the CanDelete
        /// </summary>
        public bool CanDelete { get; set; }

        /// <summary>
        /// Gets the Users 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<UserDetailResponse> Users
        {
            get { return _users; }
        }

        /// <summary>
        /// Gets or sets the UsersCount
        /// </summary>
        public int UsersCount { get; set; }

        /// <summary>
        /// Gets or sets the IsActiveDirectory
        /// </summary>
        public bool IsActiveDirectoryGroup { get; set; }
    }

    /// <summary>
    /// Defines GridColumnProp properties
    /// </summary>
    public class GridColumnProp
    {
        /// <summary>
        /// Gets or sets the ColumnName
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the Caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the Field
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the Format
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the TextAlign
        /// </summary>
        public string TextAlign { get; set; }

        /// <summary>
        /// Gets or sets the Width
        /// </summary>
        public object Width { get; set; }

        /// <summary>
        /// Gets or sets the IsDate
        /// </summary>
        public bool IsDate { get; set; }

        /// <summary>
        /// Gets or sets the IsCustomFormat
        /// </summary>
        public bool IsCustomFormat { get; set; }

        /// <summary>
        /// Gets or sets the IsTime
        /// </summary>
        public bool IsTime { get; set; }

        /// <summary>
        /// Gets or sets the IsFilterColumn
        /// </summary>
        public bool IsFilterColumn { get; set; }

        /// <summary>
        ///  Gets or sets the IsBooleanColumn
        /// </summary>
        public bool IsBooleanColumn { get; set; }

        /// <summary>
        ///  Gets or sets the IsLinkTemplate
        /// </summary>
        public bool IsLinkTemplate { get; set; }

        /// <summary>
        ///  Gets or sets the IsColumnTypeUrl
        /// </summary>
        public bool IsColumnTypeUrl { get; set; }

        /// <summary>
        ///  Gets or sets the ColumnUrlLink
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Reviewed")]
        public string ColumnUrlLink { get; set; }
    }

    /// <summary>
    /// PivotGridUtility.
    /// </summary>
    public static class PivotGridUtility
    {
        /// <summary>
        /// This method compresses the given string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Compress data.</returns>
        public static string Compress(string data)
        {
            // Each char is cast to one byte, so only its low 8 bits are kept. Decompress gives
            // back the same text only when every char is in the range U+0000 to U+00FF. A null
            // data throws ArgumentNullException from Select.
            return CompressData(data.Select(d => (byte)d).ToArray());
        }

        /// <summary>
        /// Decompress the given string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The decompressed string.</returns>
        public static string Decompress(string data)
        {
            // This is the inverse of the cast in Compress: each byte becomes the char with the
            // same code, 0 to 255.
            return new string(DecompressData(data).Select(s => (char)s).ToArray());
        }

        /// <summary>
        /// Compress data.
        /// </summary>
        /// <param name="data">The data to compress.</param>
        /// <returns>Compressed string.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Reviewed")]
        public static string CompressData(byte[] data)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The gzip stream is created without leaveOpen, so closing it also disposes
                // memoryStream.
                GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress);
                gZipStream.Write(data, 0, data.Length);
                // The gzip footer and final compressed block are only written on Close, so the
                // buffer must be read after this call. Reading it earlier gives a truncated stream
                // that will not decompress. Close also disposes memoryStream, which the using
                // block disposes again; ToArray still works on a disposed MemoryStream.
                gZipStream.Close();
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// This method decompresses the passed compressDataValue.
        /// </summary>
        /// <param name="compressDataValue">The compressDataValue.</param>
        /// <returns>The decompress data.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Reviewed")]
        public static byte[] DecompressData(string compressDataValue)
        {
            // The input must be Base64 text produced by CompressData. Text that is not valid
            // Base64 throws FormatException here, and Base64 that is not gzip data throws
            // InvalidDataException once reading starts.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(compressDataValue)))
            {
                GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress);
                using (MemoryStream memory = new MemoryStream())
                {
                    // Bytes are copied one at a time until ReadByte returns -1 at the end of the
                    // decompressed data, so the output size need not be known in advance.
                    int byteValue = gZipStream.ReadByte();
                    while (byteValue != -1)
                    {
                        memory.WriteByte((byte)byteValue);
                        byteValue = gZipStream.ReadByte();
                    }

                    // Closing the gzip stream also disposes memoryStream, which the outer using
                    // disposes again. The memory stream is still open here, so ToArray below
                    // returns the full result.
                    gZipStream.Close();
                    return memory.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// PivotReport.
    /// </summary>
    [Serializable]
    public class PivotReport
    {
        #region Private Variables

        /// <summary>
        /// Private variable of pivot row list.
        /// </summary>
        private List<PivotItem> pivotRows;

        /// <summary>
        /// Private variable of pivot column list.
        /// </summary>
        private List<PivotItem> pivotColumns;

        /// <summary>
        /// Private variable of pivot calculation list.
        /// </summary>
        private List<PivotItem> pivotCalculations;

        /// <summary>
        /// Private variable of filter list.
        /// </summary>
        private List<FilterExpression> filters;

        /// <summary>
        /// Private variable of show single calculation header.
        /// </summary>
        private bool showSingleCalculationHeader = true;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether show single calculation header.
        /// </summary>
        /// <value>
        /// <c>true</c> if [show single calculation header]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSingleCalculationHeader { get { return this.showSingleCalculationHeader; } set { showSingleCalculationHeader = value; } }

        /// <summary>
        /// Gets the Pivot Rows.
        /// </summary>
        /// <value>
        /// The pivot rows.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<PivotItem> PivotRows
        {
            get
            {
                // The list is created on first read and kept, so this property never returns null.
                // There is no setter, so callers add items to the returned list in place. A report
                // whose list was never read serializes with a null field, and the getter still
                // supplies an empty list after deserialization.
                if (this.pivotRows == null)
                {
                    this.pivotRows = new List<PivotItem>();
                }

                return this.pivotRows;
            }
        }

        /// <summary>
        /// Gets the Pivot Columns.
        /// </summary>
        /// <value>
        /// The pivot columns.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<PivotItem> PivotColumns
        {
            get
            {
                // Same lazy creation as PivotRows: never null, filled in place.
                if (this.pivotColumns == null)
                {
                    this.pivotColumns = new List<PivotItem>();
                }

                return this.pivotColumns;
            }
        }

        /// <summary>
        /// Gets the Pivot Calculations.
        /// </summary>
        /// <value>
        /// The pivot calculations.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<PivotItem> PivotCalculations
        {
            get
            {
                // Same lazy creation as PivotRows: never null, filled in place.
                if (this.pivotCalculations == null)
                {
                    this.pivotCalculations = new List<PivotItem>();
                }

                return this.pivotCalculations;
            }
        }

        /// <summary>
        /// Gets the Filters.
        /// </summary>
        /// <value>
        /// The filters.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<FilterExpression> Filters
        {
            get
            {
                // Same lazy creation as PivotRows: never null, filled in place.
                if (this.filters == null)
                {
                    this.filters = new List<FilterExpression>();
                }

                return this.filters;
            }
        }
        #endregion
    }

    /// <summary>
    /// PivotItem.
    /// </summary>
    public class PivotItem
    {
        #region Private Members

        /// <summary>
        /// Private Variable of show sub total.
        /// </summary>
        private bool showSubtotal = true;

        /// <summary>
        /// Private Variable of allow sorting.
        /// </summary>
        private bool allowSort = true;

        /// <summary>
        /// Private Variable of allow filtering.
        /// </summary>
        private bool allowFilter = true;

        /// <summary>
        /// Private Variable of allow rumtime group by expansion or collapsible.
        /// </summary>
        private bool allowRuntimeGroupByField = false;

        /// <summary>
        /// Private Variable of enable hyperlinks.
        /// </summary>
        private bool enableHyperLinks = false;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the sorting.
        /// </summary>
        /// <value>
        /// The type of the sorting.
        /// </value>
        public string SortingOrder { get; set; }

        /// <summary>
        /// Gets or sets the type of the summary.
        /// </summary>
        /// <value>
        /// The type of the summary.
        /// </value>
        public SummaryType SummaryType { get; set; }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>
        /// The summary.
        /// </value>
        [XmlIgnore]
        public SummaryBase Summary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow sort].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow sort]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowSort
        {
            // Defaults to true from the field initializer, as do AllowFilter and ShowSubtotal.
            // EnableHyperlinks and AllowRuntimeGroupByField default to false.
            get
            {
                return this.allowSort;
            }
            
            set
            {
                this.allowSort = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow filter].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow filter]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowFilter
        {
            get
            {
                return this.allowFilter;
            }
            
            set
            {
                this.allowFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable hyperlinks].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable hyperlinks]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableHyperlinks
        {
            get
            {
                return this.enableHyperLinks;
            }

            set
            {
                this.enableHyperLinks = value;
            }
        }

        /// <summary>
        /// Gets or sets the field.
        /// </summary>
        /// <value>
        /// The field.
        /// </value>
        public string FieldMappingName { get; set; }

        /// <summary>
        /// Gets or sets the field header.
        /// </summary>
        /// <value>
        /// The field header.
        /// </value>
        public string FieldHeader { get; set; }

        /// <summary>
        /// Gets or sets the header of the total.
        /// </summary>
        /// <value>
        /// The header of the total.
        /// </value>
        public string TotalHeader { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow runtime group by field].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow runtime group by field]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowRuntimeGroupByField
        {
            get
            {
                return this.allowRuntimeGroupByField;
            }
            
            set
            {
                this.allowRuntimeGroupByField = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show sub total].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show sub total]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSubtotal
        {
            get
            {
                return this.showSubtotal;
            }
            set
            {
                this.showSubtotal = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// ReverseOrderComparer.
    /// </summary>
    public class ReverseOrderComparer : IComparer
    {
        /// <summary>
        /// The object.CompareTo() function will be called for descending value and string comparison.
        /// </summary>
        /// <param name="x">The first value given by the system.</param>
        /// <param name="y">The second value given by the system.</param>
        /// <returns>Descending order number based on y value.</returns>
        public int Compare(object x, object y)
        {
            // Parsing runs before the null checks. Convert.ToString turns null into an empty
            // string, which does not parse, so a null argument does not throw here.
            int integerX, integerY;
            bool validFirstNumber = int.TryParse(Convert.ToString(x), out integerX);
            bool validSecondNumber = int.TryParse(Convert.ToString(y), out integerY);
            // Two nulls are equal, and a null sorts before any non-null value.
            if (x == null && y == null)
            {
                return 0;
            }

            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            // When both values parse as Int32 they are compared as numbers, largest first. For
            // example, "10" comes before "9", though ordinal text order would put "9" first.
            // Values with decimals or outside the Int32 range fall through to the text comparison.
            if (validFirstNumber && validSecondNumber)
            {
                // Int32.CompareTo returns -1, 0 or 1, so negating it reverses the order without
                // overflow.
                return -integerX.CompareTo(integerY);
            }

            // Anything else, including a number paired with text, is compared by ordinal char
            // codes, largest first. So "b" comes before "a", and "a" comes before "B".
            return -string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal);
        }
    }

    /// <summary>
    /// PivotFilterElementComparer.
    /// </summary>
    public class PivotFilterElementComparer : IComparer<FilterItemElement>
    {
        /// <summary>
        /// Compare to be performed.
        /// </summary>
        private IComparer compare;

        /// <summary>
        /// Default Information.
        /// </summary>
        private string info = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotFilterElementComparer"/> class.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public PivotFilterElementComparer(IComparer comparer)
        {
            // info stays empty in this constructor, so this comparer never negates.
            this.Comparer = comparer;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotFilterElementComparer"/> class.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        /// <param name="info">The information.</param>
        public PivotFilterElementComparer(IComparer comparer, string info)
        {
            this.Comparer = comparer;
            // info is matched against "ASCENDING" exactly, with no case folding or trimming.
            this.info = info;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the comparer.
        /// </summary>
        /// <value>
        /// The comparer.
        /// </value>
        public IComparer Comparer
        {
            get
            {
                return this.compare;
            }

            set
            {
                this.compare = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The comparison will be happen to sort the elements for rendering.
        /// </summary>
        /// <param name="x">The first element.</param>
        /// <param name="y">The second element.</param>
        /// <returns>Descending order number based on y value.</returns> 
        public int Compare(FilterItemElement x, FilterItemElement y)
        {
            // Only the exact, case-sensitive string "ASCENDING" flips the order. Any other info,
            // including the empty default, returns the wrapped comparer's result unchanged. With
            // ReverseOrderComparer this sorts descending by default and ascending when flipped,
            // and nulls then move from first to last.
            if (this.info != "ASCENDING")
            {
                // Comparer must be set before sorting; a null comparer throws here.
                return this.Comparer.Compare(x.Key, y.Key);
            }

            return -this.Comparer.Compare(x.Key, y.Key);
        }
        #endregion
    }

    /// <summary>
    /// LinkParameterInfo.
    /// </summary>
    public class LinkParameterInfo
    {
        /// <summary>
        /// Gets or sets the matchtext.
        /// </summary>
        /// <value>
        /// The matchtext.
        /// </value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Matchtext", Justification = "Reviewed")]
        public string Matchtext { get; set; }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        /// <value>
        /// The name of the unique column.
        /// </value>
        public string UniqueColumnName { get; set; }
    }

    /// <summary>
    /// NullValueCustomTexts.
    /// </summary>
    public class NullValueCustomTexts
    {
        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        /// <value>
        /// The column name.
        /// </value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the custom text.
        /// </summary>
        /// <value>
        /// The custom text.
        /// </value>
        public string CustomText { get; set; }
    }

    /// <summary>
    /// AllowFilterSettings.
    /// </summary>
    public class AllowFilterSettings
    {
        /// <summary>
        /// Gets or sets the allow filter data.
        /// </summary>
        /// <value>
        /// The allow filter data.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public List<AllowFilterData> AllowFilterData { get; set; }

        /// <summary>
        /// Gets or sets the selected items.
        /// </summary>
        /// <value>
        /// The selected items.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public List<string> SelectedItems { get; set; }

        /// <summary>
        /// Gets or sets the sort data.
        /// </summary>
        /// <value>
        /// The sort data.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public List<GridSortData> SortData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has null.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has null; otherwise, <c>false</c>.
        /// </value>
        public bool HasNull { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has empty; otherwise, <c>false</c>.
        /// </value>
        public bool HasEmpty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from rearrange data.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is from rearrange data; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Re", Justification = "Reviewed")]
        public bool IsFromRearrangeData { get; set; }
    }

    /// <summary>
    /// Model for BI Client Group
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Gets or sets the Active directory group ID
        /// </summary>
        public Guid? ActiveDirectoryGroupId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the group can be deleted
        /// </summary>
        public bool CanDelete { get; set; }

        /// <summary>
        /// Gets or sets the group Color
        /// </summary>
        public string GroupColor { get; set; }

        /// <summary>
        /// Gets or sets the group Description
        /// </summary>
        public string GroupDescription { get; set; }

        /// <summary>
        /// Gets or sets the group Id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets the group Name
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the group is an active directory group
        /// </summary>
        public bool IsActiveDirectoryGroup { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the group is an Azure AD group
        /// </summary>
        public bool IsAzureADGroup { get; set; }

        /// <summary>
        /// Gets or sets collection of Users
        /// </summary>
        [SuppressMessage(
           "Microsoft.Design",
           "CA1002:DoNotExposeGenericLists",
           Justification = "Reviewed")]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Having Get reference")]
        public List<User> Users { get; set; }

        /// <summary>
        /// Gets or sets the total count of users in the group
        /// </summary>
        public int UsersCount { get; set; }

        /// <summary>
        /// Gets or sets the Ajax data
        /// </summary>
        public string AjaxData { get; set; }
        
        /// <summary>
        /// Gets or sets the UserId
        /// </summary>
        public int UserId { get; set; }
   }
}
