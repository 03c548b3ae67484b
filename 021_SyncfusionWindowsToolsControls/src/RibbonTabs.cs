/*
 * Holds the state of one ribbon tab: its current and original caption and index, a checked flag
 * and its collection of RibbonBars. Caption and IsChecked raise PropertyChanged on every set, even
 * when the value is unchanged. The other flags are plain values that the caller sets.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Syncfusion.Windows.Tools.Controls
{
    public class RibbonTabs : INotifyPropertyChanged
    {
        private string _caption = null;
        private bool _isChecked;

        /// <summary>
        /// OriginalTabIndex starts at -1 rather than 0.
        /// </summary>
        public RibbonTabs()
        {
            OriginalTabIndex = -1;
        }

        public bool IsCheckChanged { get; set; }

        public string r_AutomationID { get; set; }

        public string r_Name { get; set; }

        public int OriginalTabIndex { get; set; }

        public string OriginalCaption { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public bool IsPositionChanged { get; set; }

        public bool IsRenamed { get; set; }

        /// <summary>
        /// Each set flips IsCheckChanged, whatever the value. So IsCheckChanged is true only after
        /// an odd number of assignments: false then true gives true, and a second set back to false
        /// gives false again.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                IsCheckChanged = !IsCheckChanged;
                OnPropertyChanged("IsChecked");
            }
        }

        public bool IsCustomTab { get; set; }

        /// <summary>
        /// Gets or sets the ribbon bars.
        /// </summary>
        /// <value>The ribbon bars.</value>
        public ObservableCollection<RibbonBars> RibbonBars { get; set; }

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the event once per call and invokes it only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
