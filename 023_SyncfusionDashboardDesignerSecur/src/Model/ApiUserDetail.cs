/*
 * Carries one user account's fields as plain settable properties, with no checks or behaviour.
 */
namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// A user account of the dashboard server.
    /// </summary>
    public class ApiUserDetail
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The suppressed analysis rule warns about array properties; the getter returns the stored
        /// array itself, so a caller that edits its bytes changes this account's avatar.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] Avatar { get; set; }

        public bool IsActiveDirectoryUser { get; set; }

        public bool IsAzureAdUser { get; set; }
    }
}
