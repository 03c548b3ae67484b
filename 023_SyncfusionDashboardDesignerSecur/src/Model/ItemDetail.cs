using System;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// An item (widget or category) of the dashboard server.
    /// </summary>
    public class ItemDetail
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool CanDownload { get; set; }

        public bool IsFavorite { get; set; }

        public bool IsPublic { get; set; }

        public bool IsUnlisted { get; set; }

        /// <summary>Gets or sets whether the user chose the item in the designer's import list.</summary>
        public bool IsChecked { get; set; }
    }
}
