/*
 * View model for the delete confirmation dialog. It holds the checkbox states, the warning text
 * and whether the user chose to delete. Executing DeleteControlCommand records the choice and sets
 * IsWindowClosed, which the dialog's binding turns into a Close call. The file also defines
 * SortingCustomizationEventArgs, a plain event argument carrying one IsCreated flag.
 */
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using Prism.Commands;
using System;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// This view model is used for deleting dashboard and widget.
    /// </summary>
    public class CustomDeleteBoxViewModel : ViewModelBase
    {
        #region variables
        private bool _isWindowClosed;
        private string _wariningText;
        /// <summary>
        /// Canvas starts checked and dashboard unchecked.
        /// </summary>
        private bool _isCanvasChecked = true;
        private bool _isDashboardChecked;
        /// <summary>
        /// Stays false unless the delete command runs with a non-null parameter.
        /// </summary>
        private bool _isDelete;
        #endregion
        #region public constructor
        /// <summary>
        /// This constructor is used to create the <see cref="CustomDeleteBoxViewModel"/>.
        /// </summary>
        public CustomDeleteBoxViewModel()
        {
           
            // The command handler takes an object parameter, and that parameter decides whether
            // the action counts as a delete.
            DeleteControlCommand = new RelayCommand(DeleteControl);
        }
        #endregion
        #region public properties
        public bool IsCanvasChecked
        {
            get { return _isCanvasChecked; }
            // Like the other setters here, this raises PropertyChanged even when the value is
            // unchanged.
            set { _isCanvasChecked = value;
            this.OnPropertyChanged("IsCanvasChecked");
            }
        }

        public bool IsDashboardChecked
        {
            get { return _isDashboardChecked; }
            set
            {
                _isDashboardChecked = value;
                this.OnPropertyChanged("IsDashboardChecked");
            }
        }
        public RelayCommand DeleteControlCommand { get; set; }
        public bool IsDelete
        {
            get { return _isDelete; }
            set { _isDelete = value; 
            this.OnPropertyChanged("IsDelete");}
        }

        /// <summary>
        /// The window's IsWindowClose binding observes this property, so setting it to true closes
        /// the dialog.
        /// </summary>
        public bool IsWindowClosed
        {
            get
            {
                return this._isWindowClosed;
            }
            set
            {
                this._isWindowClosed = value;
                this.OnPropertyChanged("IsWindowClosed");
            }
        }
        

        public string WarningText
        {
            get
            {
                return _wariningText;
            }
            set
            {
                _wariningText = value;
                this.OnPropertyChanged("WarningText");
            }
        }
   
      
        #endregion
        #region public methods
        /// <summary>
        /// A null parameter closes the dialog without setting IsDelete, and a non-null parameter
        /// sets IsDelete and then closes. IsDelete is set first, so it is already true by the time
        /// the window closes.
        /// </summary>
        private void DeleteControl(object param)
        {
            if (param != null)
            {
                IsDelete = true;
            }
            IsWindowClosed = true;
        }
        #endregion
    }
    /// <summary>
    /// This class holds the EventArgs of SortingCustomization
    /// </summary>
    public class SortingCustomizationEventArgs : EventArgs
    {
        /// <summary>
        /// The only data this event argument carries, settable by whoever raises the event.
        /// </summary>
        public bool IsCreated { get; set; }
    }
}
