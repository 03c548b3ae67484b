/*
 * Serializable holder for a list of AuthenticationData entries. The list is created once in the
 * constructor and exposed only by reference, so callers add and remove entries on it directly.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.DashboardService.Model
{
    [Serializable]
    public class AuthenticationSettings
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private readonly List<AuthenticationData> _authData;

        public AuthenticationSettings()
        {
            _authData = new List<AuthenticationData>();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<AuthenticationData> AuthData
        { 
            get
            {
                return _authData;
            }
        }
    }
}
