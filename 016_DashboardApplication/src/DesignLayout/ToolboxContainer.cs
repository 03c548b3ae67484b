/*
 * Plain data for a grouped toolbox. Each GroupingCategory owns an observable list of ControlsName
 * entries, which its constructor creates empty so callers and bindings can add to it straight
 * away. ControlsName carries a display name, a type string, a tag, internal keywords and a Guid
 * key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DashboardApplication.Modules.Controls;
using System.Windows.Markup;

namespace DashboardApplication.DesignLayout
{
    public class GroupingCategory
    {
        public ObservableCollection<ControlsName> SubControls { get; internal set; }
        public string CategoryName { get; set; }

        public bool IsExpanded { get; set; }

        public GroupingCategory()
        {
            this.SubControls = new ObservableCollection<ControlsName>();
        }
    }
    public class ControlsName
    {
        public string Name { get; set; }
        public string ControlNameType { get; set; }
        public string Tag { get; set; }
        internal List<string> Keywords { get; set; }
        public Guid  ControlKey { get; set; }
    }
}
