namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// How a database data source signs in (the number <see cref="ConnectionParameters.AuthenticationType"/> holds):
    /// 0 with the Windows account, 1 with a SQL Server login's user name and password.
    /// </summary>
    public enum AuthenticationType
    {
        Windows = 0,
        SqlServer = 1,
        SQLServer = SqlServer
    }
}
