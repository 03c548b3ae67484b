using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// One group of commands within a tab, keeping its original index and header so a reset can
    /// restore them.
    /// </summary>
    public class RibbonBars : INotifyPropertyChanged
    {
        private string _header = null;

        public RibbonBars()
        {
            // -1 means no original position has been recorded for this bar yet.
            OriginalBarIndex = -1;
        }

        public int OriginalBarIndex { get; set; }

        /// <summary>
        /// automationid
        /// </summary>
        public string r_AutomationID { get; set; }

        public string r_Name { get; set; }

        /// <summary>
        /// Gets or sets the original header.
        /// </summary>
        /// <value>The original header.</value>
        public string OriginalHeader { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                // Raised on every set, including when the value is unchanged.
                OnPropertyChanged("Header");
            }
        }

        public bool IsPositionChanged { get; set; }

        public bool IsRenamed { get; set; }

        public bool IsCustomBar { get; set; }

        /// <summary>
        /// Gets or sets the ribbon control.
        /// </summary>
        /// <value>The ribbon control.</value>
        public ObservableCollection<IRibbonControl> RibbonControl { get; set; }

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
