/*
 * Holds the stored-procedure query parameters edited in a parameter window and prepares them for
 * execution. AddParameterCommand walks every parameter, copies its entered value into Value where
 * that applies, may ask for a log-on when a parameter needs current-user details, and then raises
 * ParameterAdded. ValidateDashboardParameter binds a parameter to a dashboard parameter only when
 * that dashboard parameter's sample value parses as the parameter's managed type; otherwise it
 * clears the binding and shows an alert. CancelCommand only raises the IsClose change.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// ViewModel for the execute parameter window
    /// </summary>
    public class ExecuteParameterViewModel : ViewModelBase
    {
        #region Constructor
        public ExecuteParameterViewModel()
        {
            // The current user is read once, here, and is not re-read elsewhere in this class, so
            // a null at this point is what makes ChangeValueForCurentUserDetailPresent show its
            // log-on dialog.
            Currentuser = Mainwindow.UserManager.CurrentUser;
            // Parameters starts empty; the setter is internal, so code in the same assembly can
            // swap in a whole collection and bound views are notified.
            Parameters = new ObservableCollection<QueryParameters>();
            /*Commands*/
            this.AddParameterCommand = new RelayCommand(AddParameter);
            this.CancelCommand = new RelayCommand(Cancel);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so Mainwindow is already set when
        /// the constructor reads UserManager; this needs the application's main window to be a
        /// MainWindow.
        /// </summary>
        MainWindow Mainwindow = Application.Current.MainWindow as MainWindow;

        UserInformation Currentuser;

        #endregion
        #region private member

        bool _isClose;
        #endregion

        #region public member

        /// <summary>
        /// This Property is used for add the another parameter
        /// </summary>
        /// <value>The new parameter.</value>
        public RelayCommand AddParameterCommand { get; set; }

        /// <summary>
        /// This Command will call when click on edit parameter button
        /// </summary>
        /// <remarks>This Will replace the existing parameters</remarks> 
        public RelayCommand EditParameterCommand { get; set; }
        /// <summary>
        /// This Command will call when Click on cancel button
        /// </summary>
        /// <value>The cancel command.</value>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Property for IsClose
        /// </summary>
        /// <value><c>true</c> if this instance is close; otherwise, <c>false</c>.</value>
        public bool IsClose
        {
            get { return _isClose; }
            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        ObservableCollection<QueryParameters> _parameters;

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public ObservableCollection<QueryParameters> Parameters
        {
            get
            {
                return _parameters;
            }
            internal set
            {
                _parameters = value;
                OnPropertyChanged("Parameters");
            }
        }

        #endregion

        #region delegates

        internal delegate void ParameterAddedEventHandler(object sender, EventArgs e);

        #endregion

        #region Event

        /// <summary>
        /// Raised once at the end of AddParameter, after every parameter's values are updated.
        /// </summary>
        internal event ParameterAddedEventHandler ParameterAdded;

        /// <summary>
        /// Called when [parameter added].
        /// </summary>
        public void OnParameterAdded()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            ParameterAddedEventHandler handler = ParameterAdded;
            if (null != handler) handler(this, new EventArgs());
        }

        #endregion

        #region Private method

        private void AddParameter(object commandParameter)
        {
            // The MainWindow flag is true only while the parameter values are written, and is set
            // back to false after ParameterAdded has been raised.
            Mainwindow.IsSpWindowCommandPresent = true;
            foreach (QueryParameters parameter in Parameters)
            {
                ChangedTheParametersValues(parameter);
            }
            OnParameterAdded();
            Mainwindow.IsSpWindowCommandPresent = false;
        }
        #endregion

        #region internal
        private void ChangedTheParametersValues(QueryParameters parameter)
        {
            // IsDashboardParameter is worked out again on every add from SelectedValueType, so it
            // follows the latest choice in the window.
            parameter.IsDashboardParameter = parameter.SelectedValueType.Equals(ResourceWrapper.StoredProcedureParameterTypeValue);
            // A parameter whose type maps to DateTime or DateTimeOffset, or one bound to a
            // dashboard parameter, keeps its existing Value; only the others take ParameterValue.
            if (SqlDataType.GetManagedType(Convert.ToString(parameter.DataType, CultureInfo.InvariantCulture)) != typeof(DateTime) && (SqlDataType.GetManagedType(Convert.ToString(parameter.DataType, CultureInfo.InvariantCulture)) != typeof(DateTimeOffset)) && !parameter.IsDashboardParameter)
            {
                parameter.Value = parameter.ParameterValue;



            }
            // Runs for every parameter, whether or not Value was copied.
            ChangeValueForCurentUserDetailPresent(parameter);
        }
        #endregion
        #region public

        public void ChangeValueForCurentUserDetailPresent(QueryParameters parameter)
        {
            // The log-on window is built on each call, even when it is never shown.
            LogOn WindowForEmail = new LogOn(LogOnType.UserLogOn, PublishType.QueryParamter);
            // Only the UserName, AdUser and Email current-user kinds need a signed-in user; other
            // kinds return without a prompt.
            if (parameter.CurrentUserValue == CurrentUserType.UserName || parameter.CurrentUserValue == CurrentUserType.AdUser || parameter.CurrentUserValue == CurrentUserType.Email)
            {
                if (Currentuser == null)
                {
                    WindowForEmail.ShowDialog();
                    // If a log-on name was entered, the dialog's view model IsClose is set back to
                    // false after the dialog returns.
                    if (WindowForEmail.LogOnViewModel.LogOnName != null)
                        WindowForEmail.LogOnViewModel.IsClose = false;
                }
            }
        }



        /// <summary>
        /// Only parameters whose SelectedParameter equals SelectedItem are checked. A dashboard
        /// parameter matches by its plain name or by its name plus "." and the MaxDate or MinDate
        /// mode, so a date-range parameter named Period matches both of its bound halves.
        /// </summary>
        public void ValidateDashboardParameter(string SelectedItem)
        {
            foreach (QueryParameters para in Parameters)
            {

                if (!string.IsNullOrEmpty(para.SelectedParameter))
                    if (para.SelectedParameter == SelectedItem)
                    {
                        foreach (DashboardParameter parameters in Mainwindow.ViewModel.DynamicQueryParameters)
                        {
                            if (parameters.ParameterName == para.SelectedParameter || parameters.ParameterName + "." + CustomDateMode.MaxDate.ToString() == para.SelectedParameter || parameters.ParameterName + "." + CustomDateMode.MinDate.ToString() == para.SelectedParameter)
                            {
                                string data = string.Empty;
                                // Sample value used for the type test: the range end date when a
                                // date range is on; otherwise the first default for Multi or
                                // SearchMulti modes with a non-empty default collection; otherwise
                                // DefaultValue.
                                if (parameters.IsEnableDateRange)
                                    data = parameters.RangeEndDate.ToString(CultureInfo.InvariantCulture);
                                else
                                    data = ((parameters.Mode == ParameterMode.Multi || parameters.Mode == ParameterMode.SearchMulti) && parameters.DefaultValueCollection != null && (parameters.DefaultValueCollection.Count > 0)) ? parameters.DefaultValueCollection.First() : parameters.DefaultValue;

                                double d;
                                DateTime date;
                                bool value;
                                // All three parses run up front with the invariant culture,
                                // whatever the parameter's type; only the one that fits the type
                                // is used below.
                                bool isValidDouble = double.TryParse(data, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d);
                                bool IsDateTime = DateTime.TryParse(data, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out date);
                                bool IsBoolean = Boolean.TryParse(data, out value);

                                // A string parameter takes any value. For a long parameter whose
                                // sample is "12.5", double parsing succeeds, so it is accepted by
                                // the next branch.
                                if (SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(string))
                                {
                                    para.ParameterValue = SelectedItem;
                                    para.DashboardParameter = GetDashboardParameterID(parameters, para);
                                }
                                else if (isValidDouble && (SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(long) ||
                                    SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(double)))
                                {
                                    para.ParameterValue = SelectedItem;
                                    para.DashboardParameter = GetDashboardParameterID(parameters, para);
                                }
                                else if (IsDateTime && (SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(DateTime) ||
                                        SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(DateTimeOffset)))
                                {
                                    para.ParameterValue = SelectedItem;
                                    para.DashboardParameter = GetDashboardParameterID(parameters, para);
                                }
                                else if (IsBoolean && SqlDataType.GetManagedType(Convert.ToString(para.DataType, CultureInfo.InvariantCulture)) == typeof(bool))
                                {
                                    para.ParameterValue = SelectedItem;
                                    para.DashboardParameter = GetDashboardParameterID(parameters, para);
                                }

                                else
                                {
                                    // On a type mismatch all four binding fields are cleared
                                    // before the alert. Because SelectedParameter becomes null,
                                    // later dashboard parameters in the inner loop no longer match
                                    // this parameter.
                                    para.Value = string.Empty;
                                    para.SelectedParameter = null;
                                    para.DashboardParameter = string.Empty;
                                    para.ParameterValue = string.Empty;
                                    AlertBox.Show(ResourceWrapper.DashboardParameterInfoInStoredProcedure, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }

                    }

            }

        }
        #endregion

        #region "Helpers"
        /// <summary>
        /// Writes param.DashboardParameter as well as returning it. For a date range,
        /// ParameterValue must end in .MaxDate or .MinDate: Period.MaxDate gives the ID plus
        /// "-MaxDate". A value with neither suffix leaves the field as it was. Without a range, the
        /// plain ParameterID is used.
        /// </summary>
        static string GetDashboardParameterID(DashboardParameter parameters, QueryParameters param)
        {
            if (parameters.IsEnableDateRange)
            {
                if (param.ParameterValue.Equals(parameters.ParameterName + "." + CustomDateMode.MaxDate.ToString()))
                    param.DashboardParameter = parameters.ParameterID + "-" + CustomDateMode.MaxDate.ToString();
                else if (param.ParameterValue.Equals(parameters.ParameterName + "." + CustomDateMode.MinDate.ToString()))
                    param.DashboardParameter = parameters.ParameterID + "-" + CustomDateMode.MinDate.ToString();
            }
            else
                param.DashboardParameter = parameters.ParameterID;
            return param.DashboardParameter;
        }
        #endregion


        /// <summary>
        /// Only sets IsClose; parameter values are left as they are.
        /// </summary>
        private void Cancel(object commandParameter)
        {
            IsClose = true;
        }
    }
}
