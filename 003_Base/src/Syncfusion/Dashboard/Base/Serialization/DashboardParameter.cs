using System;
using System.Collections.Generic;
using static Syncfusion.Dashboard.Base.Serialization.DashboardParameters;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The type of a dashboard parameter's value: the parameters window's String, Double, Date,
    /// Boolean and Date Range types, in the order of its type box (whose index Open takes from the
    /// value). The other names of each are aliases, as the window, Save, Open and the list's steps
    /// call it (DateTime for Date in the list's entry check, Add and validation). DataTime and Time
    /// stay apart: switches tell DataTime from Date and Time from DateTime.
    /// </summary>
    public enum DashboardParameterDataType
    {
        String,
        Integer,
        Date,
        Boolean,
        DateRange,
        DataTime,
        Time,
        Text = String,
        StringData = String,
        StringDataType = String,
        Number = Integer,
        Int = Integer,
        Numeric = Integer,
        NumericData = Integer,
        NumericDataType = Integer,
        DateData = Date,
        OtherDataType = Date,
        DateTime = Date,
        BooleanData = Boolean,
        BooleanDataType = Boolean,
        Date_Range = DateRange,
        DateDataType = DateRange,
        RelativeDate = DateRange
    }

    /// <summary>
    /// Where a dashboard parameter's values come from: the parameters window's Literal, List and
    /// Data Column modes, in the order of its mode box (whose index Open takes from the value).
    /// The other names of each are aliases, as the window, Save, Open, the engine and the service
    /// call it.
    /// </summary>
    public enum ParameterMode
    {
        SingleValue,
        List,
        DataColumn,
        SelectAll,
        QueryParameter,
        LinkedParameter,
        ReportParameter,
        Multi,
        SearchMulti,
        MultiValueWithDefaultSelection,
        MultiValueWithoutDefaultSelection,
        Litral = SingleValue,
        StaticList = SingleValue,
        Single = SingleValue,
        SingleSelect = SingleValue,
        Default = SingleValue,
        QueryOrTable = List,
        CustomList = List,
        MultiSelect = List,
        MultiSelectValues = List,
        Multiple = List,
        DataSource = DataColumn,
        DropDown = DataColumn,
        Dynamic = DataColumn,
        MultiValue = DataColumn
    }

    /// <summary>The detail of the signed-in user a parameter takes.</summary>
    public enum CurrentUserType
    {
        None,
        UserName,
        FullName,
        Email,
        UserEmail,
        EmailAddress,
        UserID,
        AdUser,
        UserFullName,
        UserEmailId,
        EMail = Email
    }

    /// <summary>A parameter of a dashboard.</summary>
    public class DashboardParameter
    {
        public DashboardParameter()
        {
            this.ParameterID = Guid.NewGuid().ToString();
            this.DisplayValueMember = new List<DisplayValueMember>();
        }

        /// <summary>Gets or sets the id of the parameter (a Guid's text) that queries and expressions name it by.</summary>
        public string ParameterID { get; set; }

        public string ParameterName { get; set; }

        public DashboardParameterDataType DataType { get; set; }

        public ParameterMode Mode { get; set; }

        public List<DisplayValueMember> DisplayValueMember { get; set; }

        /// <summary>Gets or sets the values of a list parameter.</summary>
        public ValueItem Values { get; set; }

        /// <summary>Gets or sets the values and display texts of a parameter bound to a data source.</summary>
        public DataSourceValueItem DisplayAndValueMembers { get; set; }

        public CurrentUserType CurrentUserDetail { get; set; }

        public string DataSource { get; set; }

        public string DefaultValue { get; set; }

        public List<string> DefaultValueCollection { get; set; } = new List<string>();

        public string DisplayMember { get; set; }

        public Data.SortDirection DisplayMemberSorting { get; set; }

        public bool IsAllItemsSelected { get; set; }

        public bool IsCustomDateRange { get; set; }

        public bool IsEnableDateRange { get; set; }

        public bool IsFilterApplied { get; set; }

        public bool IsSelectedItemSerialized { get; set; }

        public bool IsShowPrompt { get; set; }

        public string ParameterListProvided { get; set; }

        public System.DateTime RangeEndDate { get; set; }

        public System.DateTime RangeStartDate { get; set; }

        public List<Filter.RelativeDateInfo> RelativeDateItems { get; set; } = new List<Filter.RelativeDateInfo>();

        public string SelectedRelativeDate { get; set; }

        public string ValueMember { get; set; }

        public Data.SortDirection ValueMemberSorting { get; set; }

        /// <summary>Returns a copy of the DashboardParameter.</summary>
        public DashboardParameter Clone()
        {
            return (DashboardParameter)this.MemberwiseClone();
        }
    }
}
