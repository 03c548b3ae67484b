namespace Syncfusion.Dashboard.Base.Serialization.DashboardParameters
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
