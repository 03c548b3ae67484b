#region using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Web;
using Prism.Modularity;
using Prism.Events;
using Prism.Regions;
using Prism.Ioc;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Controls;
using Syncfusion.Dashboard.Edit.Menus;
using Syncfusion.Dashboard.Edit.Diagram;
using Syncfusion.Dashboard.Tools.MessageBox;
using Syncfusion.Dashboard.Shared.Wpf;
using System.Windows.Media.Effects;
using Syncfusion.Dashboard.Data.Wpf;
using Syncfusion.Dashboard.Base;
using DashboardDataEngine;
using DashboardApplication.EventBroker;
using DashboardApplication.Events;
using DashboardApplication.Utility;
using DashboardApplication.Views;
using DashboardApplication.ViewModels;
using Syncfusion.Dashboard.Tools;
using Syncfusion.Dashboard.Json.Base;
using DashboardViewer.Converter.Common;
#endregion

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCard : DashboardDataControl
    {
    }

    /// <summary>
    /// Settings for the card read from the embedded web view. The property names match the keys
    /// that view sends, so renaming one leaves it at its default: false for ShowIndicator, null for
    /// ActualValuePosition.
    /// </summary>
    public class CardPropertiesFromJS
    {
        public bool ShowIndicator { get; set; }

        /// <summary>
        /// Kept as free text, so any value the view sends passes through unchecked.
        /// </summary>
        public string ActualValuePosition { get; set; }
    }
}
