using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show these settings as nested fields under
    /// the owning control. NotifyParentProperty on each member reports edits back to that parent.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotClientDisplayOptions
    {
        /// <summary>
        /// Without an initializer this holds the enum's zero value. That value is what the browser
        /// receives when ControlPlacement is never set.
        /// </summary>
        private PivotClientControlPlacement controlPlacement;
        /// <summary>
        /// The initializers must match the DefaultValue attributes below. A serializer that leaves
        /// out values equal to their default would otherwise emit or drop the wrong settings.
        /// </summary>
        private PivotClientDisplayMode mode = PivotClientDisplayMode.Table;
        /// <summary>
        /// This stays GridView to match the DefaultValue on DefaultView.
        /// </summary>
        private PivotClientDefaultView defaultView = PivotClientDefaultView.GridView;
        private bool enableTogglePanel;
        private bool enableFullScreen;

        /// <summary>
        /// Gets or sets the visiblity and default mode of the control. 
        /// The available values are GridChart, Table, Chart and Close.
        /// </summary>
        [JsonProperty("mode")]
        [DefaultValue(PivotClientDisplayMode.Table)]
        [JsonConverter(typeof(Shared.Serializer.StringEnumConverter))]
        [Browsable(true), NotifyParentProperty(true)]
        public PivotClientDisplayMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Gets or sets the position of the pivot grid and pivot chart.
        /// The available values are Right, Left, Up and Down.
        /// </summary>
        [JsonProperty("controlPlacement")]
        [DefaultValue(PivotClientControlPlacement.Left)]
        [JsonConverter(typeof(Shared.Serializer.StringEnumConverter))]
        [Browsable(true), NotifyParentProperty(true)]
        public PivotClientControlPlacement ControlPlacement
        {
            get { return controlPlacement; }
            set { controlPlacement = value; }
        }

        /// <summary>
        /// Gets or sets the intial view of the control.
        /// The available values are ChartView and GridView.
        /// </summary>
        [JsonProperty("defaultView")]
        [DefaultValue(PivotClientDefaultView.GridView)]
        [JsonConverter(typeof(Shared.Serializer.StringEnumConverter))]
        [Browsable(true), NotifyParentProperty(true)]
        public PivotClientDefaultView DefaultView
        {
            get { return defaultView; }
            set { defaultView = value; }
        }

        /// <summary>
        /// Gets or sets the boolean value that decides whether to enable/disable the
        /// toggle panel buttons in the PivotClient's top right corner.
        /// </summary>
        [JsonProperty("enableTogglePanel")]
        [DefaultValue(false)]
        [Browsable(true), NotifyParentProperty(true)]
        public bool EnableTogglePanel
        {
            get { return enableTogglePanel; }
            set { enableTogglePanel = value; }
        }

        /// <summary>
        /// Gets or sets the boolean value that decides whether to enable/disable the
        /// fullscreen button in the PivotClient's top right corner.
        /// </summary>
        [JsonProperty("enableFullScreen")]
        [DefaultValue(false)]
        [Browsable(true), NotifyParentProperty(true)]
        public bool EnableFullScreen
        {
            get { return enableFullScreen; }
            set { enableFullScreen = value; }
        }
    }

    /// <summary>
    /// This is a fluent wrapper: every call writes straight into the options object it was given
    /// and returns itself, so calls can be chained.
    /// </summary>
    public class PivotClientDisplayOptionsBuilder
    {
        /// <summary>
        /// The constructor always replaces this initial instance with the caller's object, so the
        /// two end up sharing one object.
        /// </summary>
        private PivotClientDisplayOptions displaySettings = new PivotClientDisplayOptions();

        /// <summary>
        /// Initializes a new instance of the DisplayOptions
        /// class which is used to configure the PivotClient design display options
        /// </summary>
        /// <param name="displaySettings">The Pivot Client design display option object.</param>
        public PivotClientDisplayOptionsBuilder(PivotClientDisplayOptions displaySettings)
        {

            // The builder keeps a reference, not a copy, so later calls change the options the
            // caller holds. A null argument is stored as is, and the first setter call then
            // throws.
            this.displaySettings = displaySettings;
        }
        /// <summary>
        /// Mode -  Gets or sets the visiblity and default mode of the control.
        /// The available values are GridChart, Table, Chart and Close.
        /// </summary>
        /// <param name="mode">The visiblity and default mode of the control.</param>
        public PivotClientDisplayOptionsBuilder Mode(PivotClientDisplayMode mode)
        {
            displaySettings.Mode = mode;
            return this;
        }

        /// <summary>
        /// DefaultView - Gets or sets the intial view of the control.
        /// The available values are ChartView and GridView.
        /// </summary>
        /// <param name="defaultView">The intial view of the control.</param>
        public PivotClientDisplayOptionsBuilder DefaultView(PivotClientDefaultView defaultView)
        {
            displaySettings.DefaultView = defaultView;
            return this;
        }

        /// <summary>
        /// Gets or sets the position of the pivot grid and pivot chart.
        /// The available values are Right, Left, Up and Down.
        /// </summary>
        /// <param name="controlPlacement">The position of the pivot grid and pivot chart.</param>
        public PivotClientDisplayOptionsBuilder ControlPlacement(PivotClientControlPlacement controlPlacement)
        {
            displaySettings.ControlPlacement = controlPlacement;
            return this;
        }

        /// <summary>
        /// Gets or sets the boolean value that decides whether to enable/disable the
        /// toggle panel buttons in the PivotClient's top right corner.
        /// </summary>
        /// <param name="enableTogglePanel">A boolean value enables or disables toggle panel option.</param>
        public PivotClientDisplayOptionsBuilder EnableTogglePanel(bool enableTogglePanel)
        {
            displaySettings.EnableTogglePanel = enableTogglePanel;
            return this;
        }

        /// <summary>
        /// Gets or sets the boolean value that decides whether to enable/disable the
        /// fullscreen button in the PivotClient's top right corner.
        /// </summary>
        /// <param name="enableFullScreen">A boolean value enables or disables fullscreen option.</param>
        public PivotClientDisplayOptionsBuilder EnableFullScreen(bool enableFullScreen)
        {
            displaySettings.EnableFullScreen = enableFullScreen;
            return this;
        }
    }
}
