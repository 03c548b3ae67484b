namespace Syncfusion.DashboardService.Model
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// The server item type.
    /// </summary>
    [DataContract(Name = "Data5", Namespace = "http://schemas.datacontract.org/2004/07/Syncfusion.Server.Base.DataClasses")]
    public enum ServerItemType
    {
        /// <summary>
        /// None item type.
        /// </summary>
        [EnumMember]
        [Description("None")]
        None = 0,

        /// <summary>
        /// Category item type.
        /// </summary>
        [EnumMember]
        [Description("Category")]
        Category,

        /// <summary>
        /// Dashboard item type.
        /// </summary>
        [EnumMember]
        [Description("Dashboard")]
        Dashboard,

        /// <summary>
        /// Report item type.
        /// </summary>
        [EnumMember]
        [Description("Report")]
        Report,

        /// <summary>
        /// Data source item type.
        /// </summary>
        [EnumMember]
        [Description("DataSource")]
        DataSource,

        /// <summary>
        /// DataSet item type.
        /// </summary>
        [EnumMember]
        [Description("DataSet")]
        DataSet,

        /// <summary>
        /// File item type.
        /// </summary>
        [EnumMember]
        [Description("File")]
        File,

        /// <summary>
        /// Schedule item type.
        /// </summary>
        [EnumMember]
        [Description("Schedule")]
        Schedule,

        /// <summary>
        /// Widget item type.
        /// </summary>
        [EnumMember]
        [Description("Widget")]
        Widget
    }
}
