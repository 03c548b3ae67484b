namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// One condition of a join: a column of the left table compared with a column of the right one.
    /// </summary>
    public class RelationshipCondtion
    {
        public string Condition { get; set; }

        public string ConditionRelationShip { get; set; }

        public bool IsValueChecked { get; set; }

        public string LeftUniqueColumnName { get; set; }

        public string RightUniqueColumnName { get; set; }

        public string SelectedRightColumnValue { get; set; }
    }
}
