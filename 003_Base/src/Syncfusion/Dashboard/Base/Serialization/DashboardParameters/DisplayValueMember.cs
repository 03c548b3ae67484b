namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The value types of dashboard parameters (named as DashboardParameters.ValueItem and so on).
    /// </summary>
    public static partial class DashboardParameters
    {
        /// <summary>
        /// One choice of a list parameter: the text shown and the value used.
        /// </summary>
        public class DisplayValueMember
        {
            public string DisplayMember { get; set; }

            public string ValueMember { get; set; }

            public DisplayValueMember Clone()
            {
                return (DisplayValueMember)this.MemberwiseClone();
            }
        }
    }
}
