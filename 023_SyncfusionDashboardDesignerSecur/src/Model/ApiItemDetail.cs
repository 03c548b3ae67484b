using System;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// An item (dashboard, data source, file or category) listed by the dashboard server.
    /// </summary>
    public class ApiItemDetail : ItemDetail
    {
        public Guid CategoryId { get; set; }

        public string CategoryName { get; set; }

        public string Extension { get; set; }

        /// <summary>
        /// Set by the designer's lists, not by the server.
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
