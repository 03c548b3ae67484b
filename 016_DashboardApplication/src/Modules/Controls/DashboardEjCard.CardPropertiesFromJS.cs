/*
 * Leaves the card control's partial class empty here and declares a small holder with one flag and
 * one string.
 */
#region using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Web;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Media.Effects;
using Syncfusion.Dashboard.Base;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Json.Base;
#endregion

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCard : DashboardDataControl
    {
    }

    /// <summary>
    /// Plain property bag with public get and set and no checks.
    /// </summary>
    public class CardPropertiesFromJS
    {
        /// <summary>
        /// False unless set.
        /// </summary>
        public bool ShowIndicator { get; set; }

        /// <summary>
        /// Null unless set, and any string value is accepted.
        /// </summary>
        public string ActualValuePosition { get; set; }
    }
}
