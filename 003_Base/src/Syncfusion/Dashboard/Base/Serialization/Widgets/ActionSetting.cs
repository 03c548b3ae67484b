using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets
{
    /// <summary>What a click on a widget does.</summary>
    public enum Action
    {
        Default,
        MasterFilter,
        LinkedtoParent,
        Drilldown,
        Add,
        Count,
        None,
        ApplyFilter,
        OpenURL,
        FirstOrDefault,
        Clear,
        DrillDown = Drilldown
    }

    /// <summary>Which part of a widget an action setting is for.</summary>
    public enum ActionSettingType
    {
        Default,
        Item,
        Series,
        OnClick,
        OnHover,
        OnDoubleClick,
        SingleClick,
        DoubleClick,
        MouseOver
    }

    /// <summary>The actions a part of a widget runs when clicked, and whether it shows a menu.</summary>
    public class ActionSetting
    {
        public ActionSetting()
        {
            this.Action = new List<Action>();
        }

        public ActionSettingType ActionType { get; set; }

        public List<Action> Action { get; set; }

        public bool ShowMenu { get; set; }
    }
}
