/*
 * Plain property bag for a user's contact details, active flag, password fields and activation and
 * reset codes; it has no behavior of its own.
 */
using System;

namespace Syncfusion.DashboardService.Model
{
    public class User
    {
        #region Properties

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UserName { get; set; }

        public string ContactNumber { get; set; }

        public bool IsActive { get; set; }

        public string Password { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }

        public string ActivationCode { get; set; }

        public string ResetPasswordCode { get; set; }
        /// <summary>
        /// Nullable, so a user without this id holds null.
        /// </summary>
        public Guid? AzureADUserId { get; set; }
        #endregion
    }
}
