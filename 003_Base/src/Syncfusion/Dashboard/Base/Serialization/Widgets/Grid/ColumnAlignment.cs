namespace Syncfusion.Dashboard.Base.Serialization.Widgets.Grid
{
    /// <summary>
    /// How a grid column's header and cells are aligned.
    /// </summary>
    public class ColumnAlignment
    {
        /// <summary>The sides a text is aligned to.</summary>
        public enum Alignment
        {
            Left,
            Center,
            Right
        }

        public string UniqueColumnName { get; set; }

        public string Caption { get; set; }

        public Alignment HeaderAlign { get; set; }

        public Alignment TextAlign { get; set; }

        public ColumnAlignment Clone()
        {
            return (ColumnAlignment)this.MemberwiseClone();
        }
    }
}
