using Prism.Events;
using System.Windows;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using System.Data.SqlClient;
using DashboardApplication.CustomControls;
using DashboardApplication.ChildWindows;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Model.Common;
using DashboardApplication.Modules;

namespace DashboardApplication.Model.Common
{
    /// <summary>
    /// Prism Event invoking Class
    /// </summary>
    public sealed class PrismEvent
    {
        /// <summary>
        /// The Event Instance
        /// </summary>
        private static readonly PrismEvent eventInstance = new PrismEvent();

        /// <summary>
        /// The event aggregator
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Gets the single instance of the <see cref="PrismEvent"/> class.
        /// </summary>
        public static PrismEvent EventInstance
        {
            // The one shared instance is created when the type is initialized.
            get
            {
                return PrismEvent.eventInstance;
            }
        }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        /// <value>
        /// The event aggregator.
        /// </value>
        public IEventAggregator EventAggregator
        {
            get
            {
                // The aggregator is created on first use and is not locked. Every subscriber and
                // publisher shares it through this singleton.
                if (this.eventAggregator == null)
                {
                    this.eventAggregator = new EventAggregator();
                }

                return this.eventAggregator;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrismEvent" /> class.
        /// </summary>
        private PrismEvent()
        {
        }
    }
}
