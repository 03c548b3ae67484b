using System;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// A category of the dashboard server that an item is published into.
    /// </summary>
    public class PublishCategory
    {
        public Guid CategoryId { get; set; }

        public string CategoryName { get; set; }
    }
}
