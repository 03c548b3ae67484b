/*
 * Holds four text values for one control (type, subtype, display name and report name) in a view
 * model. Each setter stores the new value first and then calls the base class's OnPropertyChanged
 * with the property's name. It raises that call even when the value is unchanged.
 */
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class ControlDissemination : ViewModelBase
    {
        #region Properties
        public string ControlSubtype
        {
            get
            {
                return this._controlSubtype;
            }
            set
            {
                this._controlSubtype = value;
                // The string passed here must match the property name exactly, so renaming a
                // property means updating its literal as well.
                this.OnPropertyChanged("ControlSubtype");
            }
        }

        public string ControlType
        {
            get
            {
                return this._controlType;
            }
            set
            {
                this._controlType = value;
                this.OnPropertyChanged("ControlType");
            }
        }

        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
                this.OnPropertyChanged("DisplayName");
            }
        }

        public string ReportName
        {
            get
            {
                return this._reportName;
            }
            set
            {
                this._reportName = value;
                this.OnPropertyChanged("ReportName");
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// All four backing fields start as null until their setters run.
        /// </summary>
        private string _controlSubtype;
        private string _controlType;
        private string _displayName;
        private string _reportName;
        #endregion
    }
}
