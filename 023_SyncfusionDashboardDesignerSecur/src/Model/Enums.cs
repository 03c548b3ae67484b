using System.Runtime.Serialization;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    public enum CredentialRetrievalEnumerator
    {
        Prompt,
        Store,
        Integrated,
        None,
    }

    /// <summary>
    /// Defines the type of the item possible at server side
    /// </summary>
    [DataContract(Name = "Data5", Namespace = "http://schemas.datacontract.org/2004/07/Syncfusion.Server.Base.DataClasses")]
    public enum ItemType
    {
        /// <summary>
        /// Members keep explicit values and serialize under the data contract name Data5, so
        /// renaming or renumbering breaks exchange with the server.
        /// </summary>
        [EnumMember]
        [System.ComponentModel.Description("Category")]
        Category = 1,

        [EnumMember]
        [System.ComponentModel.Description("Dashboard")]
        Dashboard = 2,

        [EnumMember]
        [System.ComponentModel.Description("Report")]
        Report = 3,

        [EnumMember]
        [System.ComponentModel.Description("Datasource")]
        Datasource = 4,

        [EnumMember]
        [System.ComponentModel.Description("Dataset")]
        DataSet = 5,

        [EnumMember]
        [System.ComponentModel.Description("File")]
        File = 6,

        [EnumMember]
        [System.ComponentModel.Description("Schedule")]
        Schedule = 7,

        [EnumMember]
        [System.ComponentModel.Description("Widget")]
        Widget = 8,

        [EnumMember]
        [System.ComponentModel.Description("None")]
        None = 9,

        /// <summary>The spelling the designer switches on; not a member of the data contract.</summary>
        DataSource = Datasource,

        /// <summary>
        /// The designer's own sign-in that opens no item of the server; not a member of the data
        /// contract, it is only saved in the designer's login settings.
        /// </summary>
        SingleView = 10,
    }

    /// <summary>
    /// Server is zero, so an unset LoginProvider falls back to server login.
    /// </summary>
    public enum LoginProvider
    {
        Server = 0,
        AzureAdfs = 1,
        Ad = AzureAdfs,
        Azure = AzureAdfs,
    }

    /// <summary>
    /// These numbers differ from ItemType, so convert by name or mapping, never by casting the
    /// integer.
    /// </summary>
    public enum PublishType
    {
        Dashboard = 0,
        Datasource = 1,
        Widget = 2,
        File = 3,
        None = 4,
        Dashboards = Dashboard,
        DataSource = Datasource,
        DataSources = Datasource,
        Report = 5,
        Local = 6,
        Server = 7,
        Desktop = 8,
        Private = 9,
        Publish = 10,
        PublishDataSource = 11,
        PublishWidget = 12,
        Export = 13,
        SaveLocal = 14,
        ImportDashboard = 15,
        RepositoryView = 16,
        ManageAccounts = 17,
        ManualLogon = 18,
        QueryParamter = 19,
        DatabaseService = 20,
        EJServerCube = 21
    }
}
