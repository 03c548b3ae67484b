namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// To get crednetails from httpcontext
    /// </summary>
    public class CurrentUserData
    {
        /// <summary>
        /// for current user id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// for current user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// to get email of current user
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// to get the user fullname
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// to get the is Group who is the current user
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// to get the access token of the current user
        /// </summary>
        public string AccessToken { get; set; }
    }
}
