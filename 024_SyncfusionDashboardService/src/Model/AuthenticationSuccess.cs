/*
 * Result type that carries a single token string.
 */
namespace Syncfusion.DashboardService.Model
{
    public class AuthenticationSuccess
    {
        public string Token { get; set; }
    }

}
