using System;
using System.Collections;
using System.Collections.Generic;
using Syncfusion.PivotAnalysis.Base;

namespace Syncfusion.Dashboard.JavaScript
{
    [Serializable]
    public class PivotReport
    {        
        /// <summary>
        /// Specifies the show Single Calculation Header option
        /// </summary>
        public bool ShowSingleCalculationHeader
        {
            get { return showSingleCalculationHeader; }
            set { showSingleCalculationHeader = value; }
        }
        /// <summary>
        /// Defaults to true when the report is created.
        /// </summary>
        private bool showSingleCalculationHeader = true;

        /// <summary>
        /// Stores the field tags which arranged in the row position
        /// </summary>
        private List<PivotItem> pivotRows;

        /// <summary>
        /// Gets or sets the pivot rows
        /// </summary>
        public List<PivotItem> PivotRows
        {
            get
            {
                // The list is created on first read, so callers can add to it directly. The setter
                // stores the given list itself, and a null assignment is replaced by an empty list
                // on the next read.
                if (pivotRows == null)
                {
                    pivotRows = new List<PivotItem>();
                }
                return pivotRows;
            }
            set
            {
                pivotRows = value;
            }
        }

        /// <summary>
        /// Stores the field tags which arranged in the column position
        /// </summary>
        private List<PivotItem> pivotColumns;

        /// <summary>
        /// Gets the pivot columns
        /// </summary>
        public List<PivotItem> PivotColumns
        {
            get
            {
                if (pivotColumns == null)
                {
                    pivotColumns = new List<PivotItem>();
                }
                return pivotColumns;
            }
            set
            {
                pivotColumns = value;
            }
        }

        /// <summary>
        /// Stores the field tags which arranged in the calculation position
        /// </summary>
        private List<PivotComputationInfo> pivotCalculations;

        /// <summary>
        /// Gets the pivot calculations
        /// </summary>
        public List<PivotComputationInfo> PivotCalculations
        {
            get
            {
                if (pivotCalculations == null)
                {
                    pivotCalculations = new List<PivotComputationInfo>();
                }
                return pivotCalculations;
            }
            set
            {
                pivotCalculations = value;
            }
        }

        /// <summary>
        /// Stores the list of pivot filters
        /// </summary>
        private List<FilterExpression> filters;

        /// <summary>
        /// Gets the filter expressions
        /// </summary>
        public List<FilterExpression> Filters
        {
            get
            {
                if (filters == null)
                {
                    filters = new List<FilterExpression>();
                }
                return filters;
            }
            set
            {
                // Assigning null stores an empty list, so Filters never returns null.
                if (value == null)
                {
                    filters = new List<FilterExpression>();
                }
                else
                {
                    filters = value;
                }
            }
        }

        /// <summary>
        /// Created with the report, so it starts out non-null. As a public field it can still be
        /// replaced, including with null.
        /// </summary>
        public ValueFilterCollection valueFilters = new ValueFilterCollection();
    }

    /// <summary>
    /// Used to store value filter informations
    /// </summary>
    public class ValueFilterCollection
    {
        public List<string> FilterCase { get; set; }
        public List<string> FirstFilterValue { get; set; }
        public List<string> SecondFilterValue { get; set; }
        public List<string> PivotCalculationSelection { get; set; }
        public List<string> PivotItemName { get; set; }

        /// <summary>
        /// Only the three filter lists get an entry here. PivotCalculationSelection and
        /// PivotItemName stay empty, so the lists need not have equal lengths.
        /// </summary>
        public ValueFilterCollection(string filterCase, string filterValue1, string filterValue2)
            : this()
        {
            FilterCase.Add(filterCase);
            FirstFilterValue.Add(filterValue1);
            SecondFilterValue.Add(filterValue2);
        }

        public ValueFilterCollection()
        {
            FilterCase = new List<string>();
            FirstFilterValue = new List<string>();
            SecondFilterValue = new List<string>();
            PivotCalculationSelection = new List<string>();
            PivotItemName = new List<string>();
        }

    }

    /// <summary>
    /// Handle the custom sorting for pivot values
    /// </summary>
    public class ReverseCustomComparer : IComparer
    {
        /// <summary>
        /// Gets the custom comparer
        /// </summary>
        public IComparer CustomComparer
        {
            get { return comparer; }
        }

        /// <summary>
        /// Store the custom comparer
        /// </summary>
        IComparer comparer;

        /// <summary>
        /// Initializes a new instance of the comparer class
        /// </summary>
        public ReverseCustomComparer(IComparer comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Compare two values in reverse order
        /// </summary>
        /// <param name="x">X comparer value</param>
        /// <param name="y">Y comparer value</param>
        /// <returns>Returns the compared value</returns>
        public int Compare(Object x, Object y)
        {
            // Negating the wrapped result flips the order without touching the wrapped comparer,
            // which must not be null.
            return -comparer.Compare(x, y);
        }
    }

    /// <summary>
    /// Compare the field members
    /// </summary>
    public class ReverseOrderComparer : IComparer
    {
        /// <summary>
        /// Compare the members
        /// </summary>
        /// <param name="x">First filter item</param>
        /// <param name="y">Second filter item</param>
        /// <returns>Returns the compared value</returns>
        public int Compare(Object x, Object y)
        {
            int m, n;
            bool isNumericX = Int32.TryParse(Convert.ToString(x), out m);
            bool isNumericY = Int32.TryParse(Convert.ToString(y), out n);

            // The null checks come after parsing because Convert.ToString(null) returns an empty
            // string and TryParse then returns false, so a null member never throws. A null member
            // compares greater than any non-null one, so nulls sort first.
            if (x == null && y == null)
            {
                return 0;
            }
            else if (y == null)
            {
                return 1;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (isNumericX && isNumericY)
            {
                // Numeric strings are compared as integers so that, in this descending order, "10"
                // comes before "9"; compared as text, "9" would come first.
                return -m.CompareTo(n);
            }
            else
            {
                // Reached when at least one side is not an Int32, so a number next to text is
                // compared as text, with the culture-sensitive string comparison, and then
                // reversed.
                return -x.ToString().CompareTo(y.ToString());
            }
        }
    }

    /// <summary>
    /// Compares the filter element
    /// </summary>
    class PivotFilterElementComparer : IComparer<FilterItemElement>
    {
        /// <summary>
        /// Store the comparer value
        /// </summary>
        private IComparer comparer;

        /// <summary>
        /// Store the status value about Reverse sorting
        /// </summary>
        string info = "";

        /// <summary>
        /// Create a new instance of filter element comparer
        /// </summary>
        /// <param name="comparer">Required comparer value</param>
        public PivotFilterElementComparer(IComparer comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Create a new instance of filter element comparer
        /// </summary>
        /// <param name="comparer">Required comparer value</param>
        /// <param name="info">Sorting status</param>
        public PivotFilterElementComparer(IComparer comparer, string info)
        {
            this.comparer = comparer;
            this.info = info;
        }
        /// <summary>
        /// compare the filter element
        /// </summary>
        /// <param name="x">Left side member</param>
        /// <param name="y">Right side member</param>
        /// <returns>Returns the compared value</returns>
        public int Compare(FilterItemElement x, FilterItemElement y)
        {
            // Only the exact, case-sensitive value "ASCENDING" reverses the wrapped comparer. The
            // default empty info and any other value keep its order.
            if (info == "ASCENDING")
                return -comparer.Compare(x.Key, y.Key);
            else
                return comparer.Compare(x.Key, y.Key);
        }
    }
}
