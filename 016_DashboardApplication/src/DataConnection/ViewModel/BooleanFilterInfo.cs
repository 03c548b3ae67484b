/*
 * Holds the three inclusion flags of a boolean column filter (null, true and false values) and
 * derives a three-state select-all value from them. Each flag setter stores its value, recomputes
 * IsSelectAll, then raises its own change notification, so a handler reacting to a flag already
 * sees the updated select-all state.
 */
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class BooleanFilterInfo : ViewModelBase
    {
        #region Declaration

        private bool _hasFalse;
        private bool _hasNull;
        private bool _hasTrue;
        /// <summary>
        /// Null when the flags are mixed; it is read-only from outside and only
        /// SetIsSelectAllProperty writes it.
        /// </summary>
        private bool? _isSelectAll;
        private bool _isTopEnabledBoolean;

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Setting the flags one at a time moves IsSelectAll through null, null, then true once the
        /// last flag is set, so a new instance starts fully selected.
        /// </summary>
        public BooleanFilterInfo()
        {
            HasNull = true;
            HasTrue = true;
            HasFalse = true;
        }

        #endregion Constructor

        #region Public Properties

        public bool HasFalse
        {
            get
            {
                return _hasFalse;
            }

            set
            {
                _hasFalse = value;
                SetIsSelectAllProperty();
                OnPropertyChanged("HasFalse");
            }
        }

        public bool HasNull
        {
            get
            {
                return _hasNull;
            }

            set
            {
                _hasNull = value;
                SetIsSelectAllProperty();
                OnPropertyChanged("HasNull");
            }
        }

        public bool HasTrue
        {
            get
            {
                return _hasTrue;
            }

            set
            {
                _hasTrue = value;
                SetIsSelectAllProperty();
                OnPropertyChanged("HasTrue");
            }
        }

        public bool? IsSelectAll
        {
            get { return _isSelectAll; }
        }

        public bool IsTopEnabledBoolean
        {
            get
            {
                return _isTopEnabledBoolean;
            }

            set
            {
                _isTopEnabledBoolean = value;
                OnPropertyChanged("IsTopEnabledBoolean");
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// True when all three flags are set, false when none are, and null otherwise. For example,
        /// null and true included with false excluded gives null.
        /// </summary>
        private void SetIsSelectAllProperty()
        {
            _isSelectAll = _hasNull && _hasTrue && _hasFalse ? true : !_hasNull && !_hasTrue && !_hasFalse ? false : default(bool?);
        }

        #endregion Private Methods
    }
}
