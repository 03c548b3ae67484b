namespace DashboardApplication
{
    /// <summary>
    /// A field whose unique name and key changed when its data source was saved, kept so that
    /// widgets can be pointed at the new names.
    /// </summary>
    public class ModifiedColumns
    {
        public string OldUniqueName { get; set; }

        public string NewUniqueName { get; set; }

        public string OldKey { get; set; }

        public string NewKey { get; set; }
    }
}
