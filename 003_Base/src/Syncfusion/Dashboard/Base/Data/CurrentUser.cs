namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The user signed in to the designer: the values that user filters and current-user
    /// dashboard parameters take.
    /// </summary>
    public class CurrentUser
    {
        public string UserName { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }
    }
}
