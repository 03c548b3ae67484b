namespace Syncfusion.DashboardService.Model
{
	#region Namespace

	using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Web.Script.Serialization;
    using static Syncfusion.DashboardService.DashboardWidgets.DatePickerWidget;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using DisplayValueMember = Syncfusion.Dashboard.Base.Serialization.DashboardParameters.DisplayValueMember;

    #endregion

    /// <summary>
	/// Contains Dashboard parameters.
	/// </summary>
	[DataContract]
    public class DashboardParametersModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to show icon in parameters.
        /// </summary>
        [DataMember(Name = "showIcon")]
        public bool ShowIcon { get; set; }

        /// <summary>
        /// Gets or sets the dashboard parameters data.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [DataMember(Name = "data")]
        public List<DashboardParameterModel> Data { get; set; }

        #endregion
    }

    /// <summary>
    /// Contains Dashboard parameter.
    /// </summary>
    [DataContract]
    public class DashboardParameterModel
    {
        /// <summary>
        /// Gets or sets the Id of the parameter.
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        [DataMember(Name = "parameterName")]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the data type of the parameter.
        /// </summary>
        [DataMember(Name = "dataType")]
        public DashboardParameterDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the mode of parameter.
        /// </summary>
        [DataMember(Name = "mode")]
        public ParameterMode Mode { get; set; }
        
        /// <summary>
        /// Gets or sets the data of the parameter.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [DataMember(Name = "data")]
        public List<DisplayValueMember> Data { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the parameter label.
        /// </summary>
        [DataMember(Name = "showInParameterDialog")]
        public bool ShowInParameterDialog { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the parameter in the prompt toolbar.
        /// </summary>
        [DataMember(Name = "showInPromptDialog")]
        public bool ShowInPromptDialog { get; set; }

        /// <summary>
        /// Gets or sets the default value of the parameter.
        /// </summary>
        [DataMember(Name = "value")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the default value of the parameter.
        /// </summary>
        [DataMember(Name = "defaultValue")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the default value of the parameter to get current user value.
        /// </summary>
        [DataMember(Name = "currentUserDetail")]
        public CurrentUserType CurrentUserDetail { get; set; }

        /// <summary>
        ///  Gets or sets pick single range enabled.
        /// </summary>
        [DataMember(Name = "isDateRange")]
        public bool IsDateRange { get; set; }
        
        /// <summary>
        /// Gets or sets start date of date range picker.
        /// </summary>
        [DataMember(Name = "startDate")]
        public string StartDate { get; set; }
        
        /// <summary>
        /// Gets or sets end date of date range picker.
        /// </summary>
        [DataMember(Name = "endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// Gets or sets relative date items.
        /// </summary>
        [DataMember(Name = "relativeDateItems")]
        public string RelativeDateItems { get; set; }
		
		/// <summary>
        ///  Gets or sets default selected relative date.
        /// </summary>
        [DataMember(Name = "selectedRelativeDate")]
        public string SelectedRelativeDate { get; set; }
              
        /// <summary>
        /// Specifies the custom date range.
        /// </summary>
        [DataMember(Name = "isCustomDateRange")]
        public bool IsCustomDateRange { get; set; }

        /// <summary>
        ///  Gets or sets default date type.
        /// </summary>
        [DataMember(Name = "isCustomDateRangeDefaultValue")]
        public bool IsCustomDateRangeDefaultValue { get; set; }

        /// <summary>
        /// Gets or sets dateTime range.
        /// </summary>
        [DataMember(Name = "defaultRange")]
        public List<string> DefaultRange { get; set; }

        /// <summary>
        ///  Gets or sets default selected relative date.
        /// </summary>
        [DataMember(Name = "defaultSelectedRelativeDate")]
        public string DefaultSelectedRelativeDate { get; set; }

        /// <summary>
        /// Gets or sets the default selected values for multiple list view support.
        /// </summary>
        [DataMember(Name = "valueCollection")]
        public List<string> DefaultValueCollection { get; set; }

        /// <summary>
        /// Gets or sets the current selected values for multiple list view support.
        /// </summary>
        [DataMember(Name = "defaultValueCollection")]
        public List<string> ValueCollection { get; set; }
       
        /// <summary>
        /// Gets or sets a value indicating whether multi selection in a list view should be enabled.
        /// </summary>
        [DataMember(Name = "isMultiSelectionListMode")]
        public bool IsMultiSelectionListMode { get; set; }

        #region Methods

        /// <summary>
        /// Clone the dashboard parameters yml(url param support).
        /// </summary>
        /// <returns>DashboardParameterModel.</returns>
        public DashboardParameterModel Clone()
        {
            // Both ends start as empty strings rather than null, so the "??" fallbacks to
            // this.StartDate and this.EndDate below always keep these values. When no range is
            // found, the clone gets empty StartDate, EndDate and DefaultRange entries.
            string startDate = string.Empty;
            string endDate = string.Empty;

            // DefaultValue is parsed here as a JSON object into a RelativeDateRange. The value,
            // range and selection fields of the clone come from that object, not from this
            // instance's own fields. DefaultValue must hold such an object, because a JSON null
            // gives a null result and the member access below would throw.
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            var userDefaultDateValue = jsSerializer.Deserialize<RelativeDateRange>(this.DefaultValue);

            RelativeDateRange<string, List<string>> relativeDateRangeList = null;

            // A relative date takes priority over explicit start and end. The explicit pair is
            // used only when both ends are present. Otherwise both dates stay empty.
            if (userDefaultDateValue.RelativeDate != null)
            {
                var relativeDateFormat = DashboardService.FormatRelativeDateFromApi(userDefaultDateValue.RelativeDate);
                relativeDateRangeList = DashboardService.GetRelativeDateRangeForDashboardParameters(DashboardService.GetRelativeDateItemsFromApi(userDefaultDateValue.RelativeDate, relativeDateFormat));

                // An unknown relative date leaves both ends empty. SelectedRelativeDate,
                // DefaultSelectedRelativeDate and IsDateRange still take the requested relative
                // date.
                if (relativeDateRangeList.ContainsKey(userDefaultDateValue.RelativeDate))
                {
                    // Each entry is read as a list with the start at index 0 and the end at index
                    // 1, so it needs at least two items.
                    startDate = relativeDateRangeList[userDefaultDateValue.RelativeDate][0];
                    endDate = relativeDateRangeList[userDefaultDateValue.RelativeDate][1];
                }
            }
            else if (userDefaultDateValue.Start != null && userDefaultDateValue.End != null)
            {
                // The explicit pair is copied exactly as given, with no parsing or ordering check.
                startDate = userDefaultDateValue.Start;
                endDate = userDefaultDateValue.End;
            }

            // Only Id, name, type, mode, the dialog flags and Data (cloned item by item) come from
            // this instance. DefaultValue and Value both get the URL value, so the current and
            // default selections start out equal. IsDateRange is true when the URL gives a
            // relative date or both ends; otherwise it keeps this instance's flag.
            // IsCustomDateRange is true whenever no relative date is given, including for plain
            // value parameters. RelativeDateItems is replaced only when a relative date was
            // resolved. If "values" is absent, the single value is wrapped in a list. For example,
            // {"value":"A"} gives ["A"] with multi-selection off, and {"values":["A","B"]} gives
            // ["A","B"] with it on. With neither member present, both collections hold one null
            // item.
            return new DashboardParameterModel
                       {
                           Id = this.Id,
                           ParameterName = this.ParameterName,
                           DataType = this.DataType,
                           Mode = this.Mode,
                           Data = this.Data == null ? null : this.Data.Select(i => i.Clone()).ToList() ?? this.Data,
                           ShowInParameterDialog = this.ShowInParameterDialog,
                           ShowInPromptDialog = this.ShowInPromptDialog,
                           DefaultValue = userDefaultDateValue.Value,
                           Value = userDefaultDateValue.Value,
                           IsDateRange = userDefaultDateValue.RelativeDate != null || (userDefaultDateValue.Start != null && userDefaultDateValue.End != null) || this.IsDateRange,
                           StartDate = startDate ?? this.StartDate,
                           EndDate = endDate ?? this.EndDate,
                           RelativeDateItems = relativeDateRangeList != null ? JsonConvert.SerializeObject(relativeDateRangeList) : this.RelativeDateItems,
                           SelectedRelativeDate = userDefaultDateValue.RelativeDate ?? this.SelectedRelativeDate,
                           IsCustomDateRange = userDefaultDateValue.RelativeDate == null,
                           IsCustomDateRangeDefaultValue = userDefaultDateValue.RelativeDate == null,
                           DefaultRange = new List<string> { startDate, endDate },
                           DefaultSelectedRelativeDate = userDefaultDateValue.RelativeDate ?? this.SelectedRelativeDate,
                           DefaultValueCollection = userDefaultDateValue.Values ?? new List<string> { userDefaultDateValue.Value },
                           ValueCollection = userDefaultDateValue.Values ?? new List<string> { userDefaultDateValue.Value }, // value and default value have to set
                           IsMultiSelectionListMode = userDefaultDateValue.Values != null
                       };
        }
        #endregion
    }

    /// <summary>
    /// Contains properties about relative date range(Url).
    /// </summary>
    [DataContract]
    public class RelativeDateRange
    {
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        [DataMember(Name = "start")]
        public string Start { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        [DataMember(Name = "end")]
        public string End { get; set; }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the selected values.
        /// </summary>
        [DataMember(Name = "values")]
        public List<string> Values { get; set; }

        /// <summary>
        /// Gets or sets the selected relative date.
        /// </summary>
        [DataMember(Name = "relativeDate")]
        public string RelativeDate { get; set; }
    }
}
