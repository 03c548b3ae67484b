namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// A map shape of the designer: the shape file's name (without ".json") and the name shown.
    /// </summary>
    public class ShapeDataItem
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public override string ToString()
        {
            return this.DisplayName ?? this.Name;
        }
    }
}
