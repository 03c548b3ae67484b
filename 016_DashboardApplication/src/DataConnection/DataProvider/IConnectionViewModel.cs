namespace DashboardApplication.DataConnection.DataProvider
{
    /// <summary>
    /// Marks the view models of the data source wizard that edit one provider's connection.
    /// </summary>
    public interface IConnectionViewModel
    {
    }
}
