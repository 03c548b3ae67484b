using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// to hold the combobox data
    /// </summary>
    public class ComboBoxData
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private readonly List<object> _result;


        /// <summary>
        /// initialize the object with result
        /// </summary>
        /// <param name="count">count of the result</param>
        /// <param name="result">collection of result</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public ComboBoxData(object count, List<object> result)
        {
            // The list is stored by reference, so later changes by the caller appear in Result.
            // Count is typed object and serializes as whatever value is passed.
            this._result = result;
            Count = count;
        }

        /// <summary>
        /// count of the result
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public object Count { get; set; }

        /// <summary>
        /// collection of result
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [JsonProperty(PropertyName = "result")]
        public List<object> Result
        {
            get
            {
                return _result;
            }
        }

    }
}
