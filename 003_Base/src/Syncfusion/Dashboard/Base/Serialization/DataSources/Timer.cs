using System.Collections.ObjectModel;
using System.Collections.Generic;
namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// The refresh interval of a dashboard or widget, as the viewer sends it in its auto refresh
    /// settings; the service only passes it on.
    /// </summary>
    public class Timer
    {

        public System.Guid Id { get; set; }

        public string Mode { get; set; }

        public string Name { get; set; }

        public RefreshType Type { get; set; }
    }

    /// <summary>
    /// The refresh settings of one dashboard of a package: whether and when its data is reloaded.
    /// </summary>
    public class Dashboards
    {

        public bool AutoRefresh { get; set; }

        public bool ClientCatching { get; set; }

        public System.Guid ID { get; set; }

        public string Name { get; set; }

        public List<Timer> TimerSettings { get; set; } = new List<Timer>();

        public bool TraceData { get; set; }

        public ObservableCollection<string> Widgets { get; set; }

        public RefreshType RefreshType { get; set; }
    }

    /// <summary>Whether a refresh reloads a whole dashboard or one widget.</summary>
    public enum RefreshType
    {
        Dashboard,
        Widget
    }
}
