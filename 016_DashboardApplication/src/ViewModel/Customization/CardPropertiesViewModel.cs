using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// ViewModel for Card properties
    /// </summary>  
    public class CardPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// For holding DashboardControlsContainer object
        /// </summary>
        private DashboardControlsContainer _controlsContainer;

        /// <summary>
        /// For holding DashboardEjCard control object
        /// </summary>
        private DashboardEjCard _ejCard;

        /// <summary>
        /// command for opening the custom range settings
        /// </summary>
        public RelayCommand AddCustomRangeCommand { get; set; }

        /// <summary>
        /// Provides the access DashboardControlContainer object
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }

        /// <summary>
        /// Provides the access DashboardEjCard control object
        /// </summary>
        public DashboardEjCard EjCard
        {
            get { return _ejCard; }
            set
            {
                _ejCard = value;
                OnPropertyChanged("EjCard");
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public CardPropertiesViewModel()
        {
            AddCustomRangeCommand = new RelayCommand(AddCustomRange);
        }
        
        /// <summary>
        /// Shows the custom range settings window for the card
        /// </summary>
        /// <param name="parameter"></param>
        private void AddCustomRange(object parameter)
        {
                // EjCard is used unguarded below, so it must be set before this command runs.
                CustomRangeSettings rangeSettings = new CustomRangeSettings(this.EjCard);
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // Entries are added to a shared dictionary, so this depends on LogEvent
                    // clearing it; otherwise a second opening would throw on a duplicate key.
                    EventLogger.ParameterDictionary.Add("Card Title", EjCard.ContainerHeader);
                    // The range count is logged only when ranges exist, so an empty or null
                    // collection adds no entry.
                    if (EjCard.CardRangeSettings != null && EjCard.CardRangeSettings.Count > 0)
                    {
                        EventLogger.ParameterDictionary.Add("Saved Card Range Settings Count", EjCard.CardRangeSettings.Count.ToString());
                    }
                    EventLogger.LogEvent("Card Custom Range Settings Window opened", DesignerLogManager.EventLogger.Module.WidgetProperty);
                }
                // Modal; execution resumes only after the settings window closes, so disposing it
                // next cannot cut the dialog short.
                rangeSettings.ShowDialog();
                rangeSettings.Dispose();
        }
    }
}
