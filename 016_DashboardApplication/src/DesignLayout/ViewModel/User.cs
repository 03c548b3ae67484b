/*
 * Data classes for a dashboard user's profile: identity, name and contact fields, avatar, last
 * modification time, and the list of applications tied to the user, each with a name and URL.
 */
using System;
using System.Collections.Generic;

namespace DashboardApplication.DesignLayout.ViewModel
{
    /// <summary>
    /// Implements Syncfusion Dashboard User class
    /// </summary>
    public class User
    {
        # region UserInformation

        public string UserName { get; set; }

        public int UserId { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string DisplayName { get; set; }

        public string ContactNumber { get; set; }

        public string Avatar { get; set; }

        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Each entry pairs an application name with its URL, as defined by ApplicationManager
        /// below.
        /// </summary>
        public List<ApplicationManager> Applications { get; set; }

        #endregion
    }

    /// <summary>
    /// Implements Application manager
    /// </summary>
    public class ApplicationManager
    {
        public string Name { get; set; }

        public string Url { get; set; }
    }
}
