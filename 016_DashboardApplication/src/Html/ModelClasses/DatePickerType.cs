using System;
using System.Runtime.Serialization;

namespace DashboardApplication.Html.ModelClasses
{
  /// <summary>
  /// Enum of different DatePickerTypes
  /// </summary>
  [DataContract]
  public enum DatePickerType
  {
    /// <summary>
    /// Single DatePicker
    /// </summary>
    [EnumMember(Value = "single")]Single,
    /// <summary>
    /// Range DatePicker
    /// </summary>
    [EnumMember(Value = "range")]Range
  }
}
