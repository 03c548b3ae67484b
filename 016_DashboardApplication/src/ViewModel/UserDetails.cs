using System;
using System.Collections.Generic;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// The column values a user or group of a user filter may see.
    /// </summary>
    public class UserDetails : ICloneable
    {
        public string UserName { get; set; }

        public bool IsGroup { get; set; }

        public List<string> ColumnValues { get; set; } = new List<string>();

        public object Clone()
        {
            return new UserDetails { UserName = UserName, IsGroup = IsGroup, ColumnValues = new List<string>(ColumnValues) };
        }
    }
}
